/*
 * Loads the currency rate rows through XmlHelper into a static dictionary keyed by currency type
 * id, which GetCurrencyRateInfo reads once Read has finished. ReRead does nothing, so a language
 * reload leaves these rates as first read.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The diamond rates from Data/currencyRate: how much of a currency one diamond stands for.
/// </summary>
public class CurrencyPool : IDatabase
{
    static Dictionary<byte, CurrencyRateInfo> rateTable = new Dictionary<byte, CurrencyRateInfo>();

    public override IEnumerator Read()
    {
        rateTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new CurrencyRateInfo(), "Data/currencyRate"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            CurrencyRateInfo info = (CurrencyRateInfo)obj;
            // Add throws on a repeated currencyTypeId, so each type must have only one row.
            rateTable.Add(info.currencyTypeId, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static CurrencyRateInfo GetCurrencyRateInfo(byte currencyTypeId)
    {
        CurrencyRateInfo info;
        // A type with no row leaves info at its default value.
        rateTable.TryGetValue(currencyTypeId, out info);
        return info;
    }
}

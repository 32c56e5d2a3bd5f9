/*
 * Pairs a currency type id byte with a float rate.
 */
using UnityEngine;

public class CurrencyRateInfo {

    public byte currencyTypeId;
    public float rate;

}

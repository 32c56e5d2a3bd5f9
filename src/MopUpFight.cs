using System.Collections.Generic;

/// <summary>
/// What one run of a sweep brought: exp, currencies and goods.
/// </summary>
public class MopUpFight
{
    public int fightNum;
    public int exp;
    public List<Currency> currencyList = new List<Currency>();
    private List<MopUpGoodsInfo> goodsInfoList = new List<MopUpGoodsInfo>();

    public List<MopUpGoodsInfo> GetMopUpGoodsInfoList()
    {
        return goodsInfoList;
    }
}

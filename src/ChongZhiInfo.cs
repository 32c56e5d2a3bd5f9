/*
 * Holds one recharge offer's data and derives display values from it. It derives the icon sprite
 * name from rechargeType, whether the offer is a monthly card from type, and a product name from
 * rechargeType or the diamond count. Offers compare by the sort field through CompareTo, so a
 * sorted list follows that field in ascending order.
 */
using System;

using UnityEngine;

/// <summary>
/// 充值信息
/// </summary>
public class ChongZhiInfo : IComparable
{
    public int rechargeType; // 充值类型
    public RechargePlatform platform; // 渠道平台
    public float money; // 价格 人民币或美元
    public int diamond; // 钻石数
    public byte type; // 对应Recharge.xml type字段
    public int dayDiamond; // 对应Recharge.xml dayDiamond字段
    public int sort; // 对应Recharge.xml sort字段
    public int extraDim; // 对应Recharge.xml extraDim字段
    public byte buyLimit; //对应Recharge.xml buyLimit字段
    public string fuhao;
    public string label;
    public byte isDisplay;

    /// <summary>
    /// Checks run top to bottom and the first match wins, so a monthly card (type 2) gets
    /// chongzuanshi7 even when rechargeType is also 100. Types with no branch fall through to the
    /// last line, so rechargeType 3 gives chongzuanshi4, while 7 is sent to chongzuanshi2 instead
    /// of chongzuanshi8.
    /// </summary>
    public string icon
    {
        get
        {
            if (this.isYueKa)
            {
                return "chongzuanshi7";
            }
            else if (this.rechargeType == 100)
            {
                return "chongzuanshi8";
            }
            else if (this.rechargeType == 10 || this.rechargeType == 16 || this.rechargeType == 20)
            {
                return "chongzuanshi1";
            }
            else if (this.rechargeType == 11 || this.rechargeType == 17 || this.rechargeType == 21)
            {
                return "chongzuanshi2";
            }
            else if (this.rechargeType == 12 || this.rechargeType == 18 || this.rechargeType == 22)
            {
                return "chongzuanshi3";
            }
            else if (this.rechargeType == 13 || this.rechargeType == 19 || this.rechargeType == 23)
            {
                return "chongzuanshi4";
            }
            else if (this.rechargeType == 14)
            {
                return "chongzuanshi5";
            }
            else if (this.rechargeType == 15)
            {
                return "chongzuanshi6";
            }
            else if (this.rechargeType == 7)
            {
                return "chongzuanshi2";
            }
            return "chongzuanshi" + (this.rechargeType + 1);
        }
    }

    /// <summary>
    /// 是否是月卡
    /// </summary>
    public bool isYueKa
    {
        get
        {
            if (this.type == 2)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 比较对象
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // Because of the cast, an argument that is not a ChongZhiInfo throws InvalidCastException,
        // and null throws NullReferenceException on the next line.
        ChongZhiInfo info = (ChongZhiInfo)obj;
        return this.sort.CompareTo(info.sort);
    }

    /// <summary>
    /// 商品名称
    /// </summary>
    public string productName
    {
        get
        {
            string name = string.Empty;
            // Types 6, 8 and 9 take a fixed configured name. Any other type shows its diamond
            // count followed by the configured suffix, so 300 diamonds reads 300 plus
            // ConfigString[628].
            if (this.rechargeType == 6)
            {
                name = Config.ConfigString[1621];
            }
            else if (this.rechargeType == 8)
            {
                name = Config.ConfigString[3611];
            }
            else if (this.rechargeType == 9)
            {
                name = Config.ConfigString[3625];
            }
            else
            {
                name = this.diamond + Config.ConfigString[628];
            }
            return name;
        }
    }
}

/*
 * Holds one currency kind with an amount and maps each kind to the names the UI needs: a small
 * sprite, a large texture, an item-style icon and a display name taken from Config.ConfigString.
 * Each mapping is its own switch with its own fallback, so a kind added to CURRENCY_TYPE needs a
 * case in each of them. GetCurrencyListByString builds lists of these objects from paired
 * $-separated strings by parsing each type token as a byte, which matches the byte-backed enum.
 * ToChineseK turns raw amounts into short labels for the widgets that show them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏中的一种货币及其数量
/// </summary>
public class Currency
{
    /// <summary>
    /// The kind of currency; its byte value is what GetCurrencyListByString parses and what
    /// CurrencyController casts to byte when looking up rates.
    /// </summary>
    public Currency.CURRENCY_TYPE type;
    /// <summary>
    /// The amount; callers use it for a holding, a required cost or a shortfall, as
    /// CurrencyController does when it builds lists of lacking currencies.
    /// </summary>
    public int restAmount;
    /// <summary>
    /// Free text carried with the amount; nothing in this class reads it, and CopyTo does not copy
    /// it.
    /// </summary>
    public string context;

    /// <summary>
    /// 把类型和数量复制到另一个货币
    /// </summary>
    /// <param name="currency"></param>
    public void CopyTo(Currency currency)
    {
        // Only type and amount are written, so the target keeps its own context; a null target
        // throws here.
        currency.type = type;
        currency.restAmount = restAmount;
    }

    /// <summary>
    /// 货币的小图标
    /// </summary>
    public string spriteName
    {
        get
        {
            // Kinds with no case here, such as ENERGY, fall back to the gold sprite; FEAT is
            // mapped to string.Empty.
            switch (type)
            {
                case Currency.CURRENCY_TYPE.SailorSoul:
                    return "TY_TB_bh";
                case Currency.CURRENCY_TYPE.DIAMOND:
                    return "z_zuanshi0";
                case Currency.CURRENCY_TYPE.GOLD:
                    return "z_jinbi0";
                case Currency.CURRENCY_TYPE.STEEL:
                    return "z_gangtie0";
                case Currency.CURRENCY_TYPE.OIL:
                    return "z_shiyou0";
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    return "z_yousejinshu0";
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    return "z_jingmibujian0";
                case Currency.CURRENCY_TYPE.EXP:
                    return "z_exp0";
                case Currency.CURRENCY_TYPE.PRESTIGE:
                    return "TY_TB_SW";
                case Currency.CURRENCY_TYPE.SCORE:
                    return "TY_TB_lj";
                case Currency.CURRENCY_TYPE.PVP_POINT:
                    return "jingjichang_sw";
                case Currency.CURRENCY_TYPE.GUILD_POINT:
                    return "TY_TB_lmsdb";
                case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                    return "TY_TB_JH";
                case Currency.CURRENCY_TYPE.FRIENDPOINT:
                    return "TY_TB_yqds";
                case Currency.CURRENCY_TYPE.FEAT:
                    return string.Empty;
                case Currency.CURRENCY_TYPE.UNION_OIL:
                    return "TY_TB_shiyou";
                default:
                    return "z_jinbi0";
            }
        }
    }

    /// <summary>
    /// 根据货币类型得到小图标
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetspriteName(Currency.CURRENCY_TYPE type)
    {
        // Same mapping as the spriteName property with one difference: FEAT has no case here, so
        // it gets the gold sprite name from the default instead of string.Empty.
        switch (type)
        {
            case Currency.CURRENCY_TYPE.SailorSoul:
                return "TY_TB_bh";
            case Currency.CURRENCY_TYPE.DIAMOND:
                return "z_zuanshi0";
            case Currency.CURRENCY_TYPE.GOLD:
                return "z_jinbi0";
            case Currency.CURRENCY_TYPE.STEEL:
                return "z_gangtie0";
            case Currency.CURRENCY_TYPE.OIL:
                return "z_shiyou0";
            case Currency.CURRENCY_TYPE.COLORMETAL:
                return "z_yousejinshu0";
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                return "z_jingmibujian0";
            case Currency.CURRENCY_TYPE.EXP:
                return "z_exp0";
            case Currency.CURRENCY_TYPE.PVP_POINT:
                return "jingjichang_sw";
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                return "TY_TB_lmsdb";
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                return "TY_TB_JH";
            case Currency.CURRENCY_TYPE.PRESTIGE:
                return "TY_TB_SW";
            case Currency.CURRENCY_TYPE.SCORE:
                return "TY_TB_lj";
            case Currency.CURRENCY_TYPE.FRIENDPOINT:
                return "TY_TB_yqds";
            case Currency.CURRENCY_TYPE.UNION_OIL:
                return "TY_TB_shiyou";
            default:
                return "z_jinbi0";
        }
    }

    /// <summary>
    /// 货币的大图标
    /// </summary>
    public string iconTexture
    {
        get
        {
            // Large-texture names differ from the small sprites for most kinds; EXP, FRIENDPOINT,
            // FEAT and ENERGY have no case and fall back to the gold texture.
            switch (type)
            {
                case Currency.CURRENCY_TYPE.SailorSoul:
                    return "z_binghun";
                case Currency.CURRENCY_TYPE.DIAMOND:
                    return "z_zuanshi";
                case Currency.CURRENCY_TYPE.GOLD:
                    return "z_jinbi";
                case Currency.CURRENCY_TYPE.STEEL:
                    return "z_gangtie";
                case Currency.CURRENCY_TYPE.OIL:
                    return "z_shiyou";
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    return "z_yousejinshu";
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    return "z_jingmibujian";
                case Currency.CURRENCY_TYPE.PVP_POINT:
                    return "jingjichang_sw";
                case Currency.CURRENCY_TYPE.GUILD_POINT:
                    return "TY_TB_lmsdb";
                case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                    return "z_jianghun";
                case Currency.CURRENCY_TYPE.PRESTIGE:
                    return "z_shengwang";
                case Currency.CURRENCY_TYPE.SCORE:
                    return "z_lijuan";
                case Currency.CURRENCY_TYPE.UNION_OIL:
                    return "z_shiyoutong";
                default:
                    return "z_jinbi";
            }
        }
    }

    /// <summary>
    /// 货币的物品图标
    /// </summary>
    /// <returns></returns>
    public string GetIconName()
    {
        // Item-style icon names; EXP has its own entry here, while FRIENDPOINT, FEAT and ENERGY
        // fall back to the same default as iconTexture.
        switch (type)
        {
            case Currency.CURRENCY_TYPE.SailorSoul:
                return "z_binghun";
            case Currency.CURRENCY_TYPE.DIAMOND:
                return "P_zuanshi";
            case Currency.CURRENCY_TYPE.GOLD:
                return "P_xiaojinbibao";
            case Currency.CURRENCY_TYPE.STEEL:
                return "P_xiaoduitiekuang";
            case Currency.CURRENCY_TYPE.OIL:
                return "P_xiaotongshiyou";
            case Currency.CURRENCY_TYPE.COLORMETAL:
                return "P_xiaoduiyousejinshu";
            case Currency.CURRENCY_TYPE.PRECISIONPART:
                return "P_xiaojingmiyiqibao";
            case Currency.CURRENCY_TYPE.PVP_POINT:
                return "jingjichang_sw";
            case Currency.CURRENCY_TYPE.GUILD_POINT:
                return "z_lianmengbi";
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                return "z_jianghun";
            case Currency.CURRENCY_TYPE.EXP:
                return "P_exp";
            case Currency.CURRENCY_TYPE.PRESTIGE:
                return "z_shengwang";
            case Currency.CURRENCY_TYPE.SCORE:
                return "z_lijuan";
            case Currency.CURRENCY_TYPE.UNION_OIL:
                return "TY_TB_shiyou";
            default:
                return "z_jinbi";
        }
    }

    /// <summary>
    /// 货币的显示名称
    /// </summary>
    public string ChineseName
    {
        get
        {
            // Each listed kind reads a localized string from Config.ConfigString by a fixed index;
            // ENERGY and any byte value outside the enum reach the hard-coded fallback text
            // instead.
            switch (type)
            {
                case Currency.CURRENCY_TYPE.SailorSoul:
                    return Config.ConfigString[2705];
                case Currency.CURRENCY_TYPE.DIAMOND:
                    return Config.ConfigString[628];
                case Currency.CURRENCY_TYPE.GOLD:
                    return Config.ConfigString[188];
                case Currency.CURRENCY_TYPE.STEEL:
                    return Config.ConfigString[2506];
                case Currency.CURRENCY_TYPE.OIL:
                    return Config.ConfigString[2507];
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    return Config.ConfigString[2508];
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    return Config.ConfigString[2509];
                case Currency.CURRENCY_TYPE.PRESTIGE:
                    return Config.ConfigString[167];
                case Currency.CURRENCY_TYPE.SCORE:
                    return Config.ConfigString[2681];
                case Currency.CURRENCY_TYPE.FEAT:
                    return Config.ConfigString[2510];
                case Currency.CURRENCY_TYPE.PVP_POINT:
                    return Config.ConfigString[865];
                case Currency.CURRENCY_TYPE.GUILD_POINT:
                    return Config.ConfigString[2502];
                case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                    return Config.ConfigString[2503];
                case Currency.CURRENCY_TYPE.FRIENDPOINT:
                    return Config.ConfigString[2691];
                case Currency.CURRENCY_TYPE.UNION_OIL:
                    return Config.ConfigString[3661];
                default:
                    return "未定义的货币";
            }
        }
    }

    /// <summary>
    /// 由以 $ 分隔的类型串和数量串生成货币列表
    /// </summary>
    /// <param name="typeStr"></param>
    /// <param name="numStr"></param>
    /// <returns></returns>
    public static List<Currency> GetCurrencyListByString(string typeStr, string numStr)
    {
        // Parsing walks the type tokens and takes the amount at the same position, so "1$2" with
        // "100$50" yields DIAMOND 100 followed by GOLD 50.
        List<Currency> list = new List<Currency>();
        // An empty typeStr still splits into one empty token, and byte.Parse throws on it; any
        // non-numeric token or one above 255 throws as well.
        string[] types = typeStr.Split(new char[] { '$' });
        string[] nums = numStr.Split(new char[] { '$' });
        for (int index = 0; index < types.Length; index++)
        {
            Currency currency = new Currency();
            // A number that parses as a byte but has no enum member is still cast, giving a
            // Currency whose type matches no case in the switches above.
            currency.type = (Currency.CURRENCY_TYPE)byte.Parse(types[index]);
            // numStr needs at least as many tokens as typeStr or the index throws; extra amount
            // tokens are ignored.
            currency.restAmount = int.Parse(nums[index]);
            list.Add(currency);
        }
        return list;
    }

    /// <summary>
    /// 把数量转换成带万（或 K、M）的简写
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static string ToChineseK(float param)
    {
        // Chinese and Korean use a ten-thousand unit with a suffix from Config.ConfigString; every
        // other language uses K for thousands and M for millions.
        float value = 0f;
        if (GameManager.GetInstance().language == GameLanguage.Chinese || GameManager.GetInstance().language == GameLanguage.Korean)
        {
            value = param / 10000f;
            // Whole hundreds below a million print the exact quotient: 25000 gives "2.5" plus the
            // suffix, while anything under 10000, such as 5000, prints unchanged because its
            // quotient is below 1.
            if (param < 10000f || param % 100f == 0f && param < 1e+06f)
            {
                return value >= 1f ? value.ToString() + Config.ConfigString[40] : param.ToString();
            }
            // A million or more drops the fraction: 3,450,000 becomes 345 plus the suffix.
            if (param >= 1e+06f)
            {
                return value >= 1f ? ((int)value).ToString() + Config.ConfigString[40] : ((int)param).ToString();
            }
            // Remaining values keep two decimals by cutting the string, not by rounding: 12345
            // gives quotient 1.2345, the dot sits at index 1, and the first four characters "1.23"
            // are kept before the suffix.
            int decimals = 2;
            string padded = value.ToString() + "0";
            int dotIndex = padded.IndexOf('.');
            return value.ToString().Substring(0, dotIndex + 1 + decimals) + Config.ConfigString[40];
        }

        value = param / 1000f;
        // Same rule with a thousand unit: 1500 gives "1.5K" and 999 stays "999".
        if (param < 1000f || param % 100f == 0f && param < 1e+06f)
        {
            return value >= 1f ? value.ToString() + "K" : param.ToString();
        }
        if (param >= 1e+06f)
        {
            // Exact millions print as a whole count, so 2,000,000 gives "2M"; other values of a
            // million or more use two rounded decimals, so 2,500,000 gives "2.50M".
            if (param % 1e+06f == 0f)
            {
                value = param / 1e+06f;
                return value >= 1f ? ((int)value).ToString() + "M" : ((int)value).ToString();
            }
            value = param / 1e+06f;
            return value >= 1f ? value.ToString("F2") + "M" : param.ToString("F2");
        }
        // Between 1000 and a million, with a remainder below a hundred, the text is cut to two
        // decimals: 12345 becomes 12.345, and the first five characters give "12.34K".
        int decimalCount = 2;
        string paddedText = value.ToString() + "0";
        int pointIndex = paddedText.IndexOf('.');
        return value.ToString().Substring(0, pointIndex + 1 + decimalCount) + "K";
    }

    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CURRENCY_TYPE : byte
    {
        /// <summary>
        /// Values are stored and parsed as bytes, so a token in a parsed string selects a kind by
        /// number; 14 has no member, and UNION_OIL is 12 though it is listed later.
        /// </summary>
        DIAMOND = 1,
        GOLD = 2,
        STEEL = 3,
        OIL = 4,
        COLORMETAL = 5,
        PRECISIONPART = 6,
        EXP = 7,
        FRIENDPOINT = 8,
        FEAT = 9,
        SCORE = 10,
        ENERGY = 11,
        PRESTIGE = 13,
        PVP_POINT = 15,
        GUILD_POINT = 16,
        CAPTAIN_POINT = 17,
        UNION_OIL = 12,
        SailorSoul = 18,
    }
}

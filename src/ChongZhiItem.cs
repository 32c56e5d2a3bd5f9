/*
 * Binds one recharge offer to a list entry. SetItem fills the icon, price, diamond and bonus
 * labels and the tag from a ChongZhiInfo, and the ChongZhi handler starts a purchase with that
 * offer's rechargeType. Layout and text differ by channel and by rechargeType. Every branch writes
 * both diamond labels because entries are reused from pools for different offers.
 */
using System;

using UnityEngine;

/// <summary>
/// 充值Item条目
/// </summary>
public class ChongZhiItem : MonoBehaviour
{
    /// <summary>
    /// 充值信息
    /// </summary>
    public ChongZhiInfo chongZhiInfo;

    /// <summary>
    /// 钱数
    /// </summary>
    public UILabel moneyLabel;

    /// <summary>
    /// 钻石数
    /// </summary>
    public UILabel dimLabel;

    /// <summary>
    /// 额外赠送钻石数
    /// </summary>
    public UILabel extraDimLabel;

    public UIIcon icon;

    public UILabel tag;

    /// <summary>
    /// tag控件的父物体
    /// </summary>
    public GameObject tagObj;
    private Vector3 dimLabelPos;

    /// <summary>
    /// 购买该商品的方法
    /// </summary>
    public void ChongZhi()
    {
        ChongZhiController.InitiatePurchase(this.chongZhiInfo.rechargeType, string.Empty);
    }

    public void Start()
    {
        // Records the label's position as laid out before SetItem moves it for the two channels
        // below.
        this.dimLabelPos = this.dimLabel.transform.localPosition;
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="info"></param>
    public void SetItem(ChongZhiInfo info)
    {
        this.chongZhiInfo = info;
        this.icon.SetIcon((Config.ChongZhiIconPath + info.icon));
        var price = info.money;
        // The currency symbol is joined directly in front of the price, with no space between
        // them.
        this.moneyLabel.text = this.chongZhiInfo.fuhao + price;

        #region 月卡、犇币商城的设置
        // On these two channels the diamond label moves to a fixed position and the bonus line is
        // built as in the general case. A rechargeType of 100 then overwrites the icon, text,
        // position and bonus line, so its branch must stay after the general part.
        if (AccountControl.Channel == ChannelType.Android_DraviTra ||
        AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            this.dimLabel.text = info.diamond + Config.ConfigString[628];
            this.dimLabel.transform.localPosition = new Vector3(-16, 45, 0);

            if (info.extraDim > 0)
            {
                // The bonus text is the configured bonus phrase with {Num} set to extraDim, plus
                // the buy-limit phrase when buyLimit is nonzero. For extraDim 50 and buyLimit 0,
                // only the first part appears. With no bonus, the label is cleared even if a buy
                // limit exists.
                this.extraDimLabel.text = (
                        (info.extraDim == 0)
                        ? string.Empty
                        : Config.ConfigString[2052].Replace("{Num}", info.extraDim.ToString())
                    ) + (
                        (info.buyLimit == 0)
                        ? string.Empty
                        : Config.ConfigString[2053].Replace("{Num}", info.buyLimit.ToString())
                    );
            }
            else
            {
                this.extraDimLabel.text = string.Empty;
            }

            if (this.chongZhiInfo.rechargeType == 100)
            {
                this.icon.SetIcon((Config.ChongZhiIconPath + "chongzuanshi8"));
                this.dimLabel.text = Config.ConfigString[6710];
                this.dimLabel.transform.localPosition = new Vector3(-50, 45, 0);
                var info1 = Config.ConfigString[2686].Replace("{A}", this.chongZhiInfo.diamond.ToString());
                info1 = info1.Replace("{B}", this.chongZhiInfo.dayDiamond.ToString());
                this.extraDimLabel.text = info1;
            }
        }
        else if (this.chongZhiInfo.rechargeType == 6)
        {
            // Outside those channels, type 6 shows the monthly card title with total and daily
            // diamonds in {A} and {B}. Type 7 shows a fixed title with its diamond count in {A}.
            this.dimLabel.text = Config.ConfigString[1621];
            var info1 = Config.ConfigString[2686].Replace("{A}", this.chongZhiInfo.diamond.ToString());
            info1 = info1.Replace("{B}", this.chongZhiInfo.dayDiamond.ToString());
            this.extraDimLabel.text = info1;
        }
        else if (chongZhiInfo.rechargeType == 7)
        {
            dimLabel.text = Config.ConfigString[514];
            extraDimLabel.text = Config.ConfigString[515].Replace("{A}", chongZhiInfo.diamond.ToString());
        }
        else
        #endregion
        {
            this.dimLabel.text = info.diamond + Config.ConfigString[628];

            if (info.extraDim > 0)
            {
                this.extraDimLabel.text = (
                        (info.extraDim == 0)
                        ? string.Empty
                        : Config.ConfigString[2052].Replace("{Num}", info.extraDim.ToString())
                    ) + (
                        (info.buyLimit == 0)
                        ? string.Empty
                        : Config.ConfigString[2053].Replace("{Num}", info.buyLimit.ToString())
                    );
            }
            else
            {
                this.extraDimLabel.text = string.Empty;
            }
        }

        // The tag is hidden when the offer has no label, so a reused entry does not keep an
        // earlier offer's tag.
        if (!string.IsNullOrEmpty(this.chongZhiInfo.label))
        {
            this.tagObj.SetActive(true);
            this.tag.text = this.chongZhiInfo.label;
        }
        else
        {
            this.tagObj.SetActive(false);
        }
    }
}

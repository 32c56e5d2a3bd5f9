/*
 * Shows the local recharge list picked by the shared controller's currPanel: 1 for ATM, 2 for
 * Telkomsel, 3 for StarOne. ChongZhiPanel sets that value and activates this object before calling
 * Refresh. CloseLocalPanel hides the object and resets the value to 0.
 */
using UnityEngine;


/// <summary>
/// 充值界面
/// </summary>
public class NewChongZhiPanel : MonoBehaviour
{
    public UITexture texture;
    public UIGrid localization;

    /// <summary>
    /// 充值列表
    /// </summary>
    private UIItemListPool chongZhiItemPool = new UIItemListPool();
    /// <summary>
    /// 奖励列表
    /// </summary>
    private UIItemListPool rewardDataItemPool = new UIItemListPool();

    public void Awake()
    {
        // Awake runs on first activation, so the pool is ready before the first Refresh that
        // follows SetActive(true).
        this.chongZhiItemPool.Init(Config.ChongZhiItem, 6, this.localization.gameObject);
    }

    public void Refresh()
    {
        // Each case sizes the pool to its list, then binds each entry in order; any other value,
        // including 0, changes nothing.
        switch(chongZhiController.currPanel)
        {
            case 1://ATM
                //充值条目刷新
                var list1 = this.chongZhiItemPool.Refresh(
                                this.chongZhiController.GetATMList().Count);
                for (var i = 0; i < this.chongZhiController.GetATMList().Count; i++)
                {
                    var item = list1[i].GetComponent<ChongZhiItem>();
                    item.SetItem(this.chongZhiController.GetATMList()[i]);
                }
                break;
            case 2://Telkomsel
                //充值条目刷新
                var list2 = this.chongZhiItemPool.Refresh(
                                this.chongZhiController.GetTelkList().Count);
                for (var i = 0; i < this.chongZhiController.GetTelkList().Count; i++)
                {
                    var item = list2[i].GetComponent<ChongZhiItem>();
                    item.SetItem(this.chongZhiController.GetTelkList()[i]);
                }
                break;
            case 3://StarOne
                //充值条目刷新
                var list3 = this.chongZhiItemPool.Refresh(
                                this.chongZhiController.GetStarList().Count);
                for (var i = 0; i < this.chongZhiController.GetStarList().Count; i++)
                {
                    var item = list3[i].GetComponent<ChongZhiItem>();
                    item.SetItem(this.chongZhiController.GetStarList()[i]);
                }
                break;
        }
    }

    #region 控制器
    /// <summary>
    /// 充值控制器
    /// </summary>
    public ChongZhiController chongZhiController
    {
        // The controller is fetched from the player on each access, so every case reads the same
        // handler that ChongZhiPanel writes currPanel to.
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }
    #endregion

    /// <summary>
    /// 关闭本地充值界面
    /// </summary>
    public void CloseLocalPanel()
    {
        this.gameObject.SetActive(false);
        // After the reset to 0, a Refresh called before another opener sets the value leaves the
        // list as it was.
        chongZhiController.currPanel = 0;
    }

}

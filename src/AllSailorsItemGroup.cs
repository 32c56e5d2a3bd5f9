/*
 * Shows the sailors that fit a chosen sailor type and post as a paged list of four per page,
 * filtered by whether each sailor is on a ship or free. CheckFit rebuilds tmpSailorList from the
 * sailor controller, recounts the pages and keeps viewIndex in range. Refresh then sorts that
 * list, cuts out the current page and hands it to a UIItemListPool, which fills pooled rows
 * through "SetItemValue". After that it updates the page label and the detail views. PageUp and
 * PageDown change viewIndex first and then run a coroutine that plays an out animation, calls
 * Refresh and plays an in animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AllSailorsItemGroup : MonoBehaviour
{
    /// <summary>
    /// Page size used by the totalPage formulas in CheckFit and OnCheckToggle; Refresh slices with
    /// the literal 4 and a local variable of the same name.
    /// </summary>
    private const int pageCellNum = 4;
    public UIGrid grid;
    public UIToggle toggleS;
    public UIToggle toggleA;
    public UIToggle toggleB;
    public UIToggle toggleC;
    public UIToggle toggleD;
    public UILabel  labPage;
    public Animation   pageAni;

    public SailorDetailItem sailorDetailItem;
    public GameObject filterObj;
    public SailorDetailItem sailorDetail;
    public UIToggle toggleInOffice;
    public UIToggle toggleFree;
    /// <summary>
    /// Both filters are set together by SetChooseSailorPostType; the type starts as GUNNER.
    /// </summary>
    private SailorPostType chooseSailorPostType;
    private SailorType chooseSailorType = SailorType.GUNNER;

    /// <summary>
    /// Zero-based current page; CheckFit keeps it between 0 and totalPage - 1, and at 0 when there
    /// are no pages.
    /// </summary>
    private int viewIndex;
    private int totalPage;

    private UIItemListPool sailorItemListPool = new UIItemListPool();
    private List<SailorData> tmpSailorList = new List<SailorData>();
    /// <summary>
    /// Builds a new list on every access by taking the ShiphouseSailorItem component of each pooled
    /// object, in pool order.
    /// </summary>
    public List<ShiphouseSailorItem> sailorItemList
    {
        get
        {
            List<ShiphouseSailorItem> list = new List<ShiphouseSailorItem>();
            for (int i = 0; i < sailorItemListPool.GetItemList().Count; i++)
            {
                list.Add(sailorItemListPool.GetItemList()[i].GetComponent<ShiphouseSailorItem>());
            }
            return list;
        }
    }
	/// <summary>
	/// The first Refresh fills the pool through a coroutine; later ones fill it synchronously.
	/// </summary>
	private bool isFirstRefresh = true;
	
    GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }


    /// <summary>
    /// Must run before Refresh, because it sets up the pool of Config.ShiphouseSailorItem objects
    /// under the grid that Refresh and sailorItemList use.
    /// </summary>
    public void Init()
    {
        sailorItemListPool.Init(Config.ShiphouseSailorItem, 1, grid.gameObject);
    }


    public void Refresh()
    {
        if (tmpSailorList == null)
        {
            CheckFit();
        }
        // 调用CheckFit方法检查是否符合条件
        CheckFit();
        // The sort state is SHIP_HOUSE only around the Sort call and is left as SCHOOL afterwards,
        // whatever it was before.
        sailorController.sailorSortState = SailorSortState.SHIP_HOUSE;
        // 这行代码根据水手控制器的排序状态对水手列表进行排序。
        tmpSailorList.Sort();
        sailorController.sailorSortState = SailorSortState.SCHOOL;

        // 这行代码设置pageCellNum，它将用于确定要处理的水手数量。
        int pageCellNum = 4;
        // 这行代码检查当前视图索引乘以pageCellNum加上pageCellNum是否小于水手列表的总数。
        // 如果是，那么pageCellNum保持不变，这表示有足够的水手可以处理
        if (viewIndex * 4 + pageCellNum < tmpSailorList.Count)
        {
            // nothing to do
        }
        else
        {
            // 如果不是，那么pageCellNum被设置为水手列表的总数减去当前视图索引乘以pageCellNum。
            // 这表示已经接近或达到了水手列表的末尾。
            pageCellNum = tmpSailorList.Count - viewIndex * 4;
        }
        // 这行代码创建一个新的列表recordSailorList，它包含了从当前视图索引开始的pageCellNum个水手。
        // 这表示接下来的操作将只处理这个子集的水手。
        var recordSailorList = tmpSailorList.GetRange(viewIndex * 4, pageCellNum);

        // 条件判断是否为第一次刷新
        if (isFirstRefresh)
        {
            // 如果是第一次刷新，设置为false，防止下次再触发
            isFirstRefresh = false;
            // The page handed to the pool comes from the slice above; for example, with 10 sailors
            // on viewIndex 2, 2*4+4=12 is not below 10, so the count becomes 10-8=2 and
            // GetRange(8,2) takes the last two.
            StartCoroutine(sailorItemListPool.RefreshAsyn(recordSailorList, "SetItemValue", string.Empty));
        }
        else
        {
            // 否则直接调用Refresh方法刷新水手项对象池中的水手项
            sailorItemListPool.Refresh(recordSailorList, "SetItemValue", string.Empty);
        }
        
        // Stores the first pooled row's buttonShangRen in a fixed slot of the ship house panel's
        // GuideBtn_list.
        ShipHousePanel.instance.GuideBtn_list[23] = sailorItemList[0].GetComponent<ShiphouseSailorItem>().buttonShangRen;
        // Shows "0 / 0" when there are no pages, otherwise the one-based page, e.g. viewIndex 1 of
        // 3 pages reads "2 / 3".
        labPage.text = (totalPage == 0 ? 0 : viewIndex + 1) + " / " + totalPage;
        grid.Reposition();
        sailorDetailItem.Refresh();
        // sailorDetailItem is refreshed every time, sailorDetail only while it is open.
        if (sailorDetail.gameObject.activeSelf)
        {
            sailorDetail.Refresh();
        }
    }


    /// <summary>
    /// Refresh runs CheckFit, so the new filters take effect immediately.
    /// </summary>
    public void SetChooseSailorPostType(SailorType sailorType, SailorPostType sailorPostType)
    {
        chooseSailorType = sailorType;
        chooseSailorPostType = sailorPostType;
        this.Refresh();
    }


    public void OnCheckToggle()
    {
        CheckFit();
        // Rounds up, e.g. 9 sailors: 9 % 4 = 1 > 0, so 9 / 4 + 1 = 3 pages.
        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;
        this.Refresh();
    }


    /// <summary>
    /// Keeps the controller's order for the fitting sailors until Refresh sorts them.
    /// </summary>
    public void CheckFit()
    {
        tmpSailorList.Clear();

        // 含有对应职位的列表， 海魔，海妖，女水手也在里面
        List<SailorData> postFitSailorList = sailorController.GetFitSailorList(chooseSailorType, chooseSailorPostType);
        for (int i = 0; i < postFitSailorList.Count; i++)
        {
            if (IsCheckState(postFitSailorList[i]))
            {
                tmpSailorList.Add(postFitSailorList[i]);
            }
        }

        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;

        // When a filter shrinks the list, e.g. from 3 pages to 1 while on viewIndex 2, viewIndex
        // drops to 0; with no sailors totalPage is 0, so the first check sets -1 and the second
        // raises it back to 0.
        if (viewIndex >= totalPage)
        {
            viewIndex = totalPage - 1;
        }
        if (viewIndex < 0)
        {
            viewIndex = 0;
        }
    }


    /// <summary>
    /// With both toggles off no sailor passes, and with both on every sailor passes, since each
    /// shipId is either zero or not.
    /// </summary>
    public bool IsCheckState(SailorData data)
    {
        if (toggleInOffice.value && data.shipId != 0)
        {
            return true;
        }
        if (toggleFree.value && data.shipId == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// viewIndex changes before the coroutine starts, so the Refresh inside it already shows the
    /// new page; the coroutine runs on the GameManager instance rather than on this component.
    /// </summary>
    public void PageUp()
    {
        if (viewIndex != 0)
        {
            viewIndex--;
            GameManager.GetInstance().StartCoroutine(PageUpE());
        }
    }

    /// <summary>
    /// If this object goes inactive, the first wait ends early and Refresh still runs, but the end
    /// clip is skipped; the reset steps are skipped if pageAni no longer exists.
    /// </summary>
    public IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        Refresh();
        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageUpEnd");
        }
        while (pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni == null)
        {
            yield break;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }


    /// <summary>
    /// Mirrors PageUp with the Down clips, moving forward unless viewIndex is already the last
    /// page.
    /// </summary>
    public void PageDown()
    {
        if (viewIndex != totalPage - 1)
        {
            viewIndex++;
            GameManager.GetInstance().StartCoroutine(PageDownE());
        }
    }

    public IEnumerator PageDownE()
    {
        pageAni.Play("PageDownStart");
        while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        Refresh();
        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni == null)
        {
            yield break;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }


    public void FinishShowSailorAni()
    {
        GetComponent<UIPanel>().Refresh();
    }


    public void OnClose()
    {
        gameObject.SetActive(false);
    }


    public void OnFilter()
    {
        filterObj.SetActive(!filterObj.activeSelf);
    }


    /// <summary>
    /// Opens and refreshes the detail view, then passes the controller's currentSelectSailor to
    /// ApplyRemoveSailorReward.
    /// </summary>
    public void ShowSailorDetail()
    {
        sailorDetail.gameObject.SetActive(true);
        sailorDetail.Refresh();
        sailorController.ApplyRemoveSailorReward(sailorController.currentSelectSailor);
    }

    /// <summary>
    /// Looked up on each access; the as cast gives null if the player's handler is of another type.
    /// </summary>
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    public void RecruitNewSailor()
    {
        GameManager.GetInstance().StartCoroutine(shipHouseController.ShowRecruitSailor());
    }

    ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}

/*
 * Lists every sailor twelve per page, filtered by gunner and seaman toggles, and offers a mode for
 * dismissing many sailors at once. CheckList rebuilds tmpSailorList from the controller's full
 * list and keeps viewIndex in range. Refresh sets up the recruit and dismissal widgets from
 * IsNeedFireAll, sorts the list, slices the current page into the pool and updates the labels. In
 * dismissal mode the B, C and D toggles add or remove every sailor of that quality in the
 * controller's checked list, and FireAllSailors asks the controller to dismiss them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManageSailorsGroup : BasePanel
{
  

    private const int pageCellNum = 12;
    public UIGrid   grid;
    public UIToggle toggleS;
    public UIToggle toggleA;
    public UIToggle toggleB;
    public UIToggle toggleC;
    public UIToggle toggleD;
    public UIToggle toggleGunner;
    public UIToggle toggleSeaman;
    public UILabel  labTotalSailors;
    public UILabel  labPage;
    public Animation   pageAni;
 
    public UILabel fireLabel;
    /// <summary>
    /// When true the panel is in dismissal mode: Refresh shows fireObj and SelectWin, hides
    /// ButtonRecruit and uses the other label string.
    /// </summary>
    public bool IsNeedFireAll = false;
    
    public GameObject fireObj;
    public GameObject ButtonRecruit;
    public GameObject SelectWin;


    /// <summary>
    /// One-shot flag: OnChecked has already run CheckList before it calls Refresh, so that Refresh
    /// skips CheckList once and clears the flag.
    /// </summary>
    private bool isChecked;
    private int viewIndex;
    private int totalPage;

    private UIItemListPool sailorItemListPool = new UIItemListPool();
    private List<SailorData> tmpSailorList = new List<SailorData>();
    public List<SailorItem> sailorItemList
    {
        get
        {
            List<SailorItem> list = new List<SailorItem>();
            for (int i = 0; i < sailorItemListPool.GetItemList().Count; i++)
            {
                list.Add(sailorItemListPool.GetItemList()[i].GetComponent<SailorItem>());
            }
            return list;
        }
    }

    private bool isFirstRefresh = true;


    /// <summary>
    /// The pool of Config.SailorItem objects under the grid is set up before the base enumerator is
    /// returned.
    /// </summary>
    public override IEnumerator Init()
    {
        sailorItemListPool.Init(Config.SailorItem, 1, grid.gameObject);
        return base.Init();
    }


    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }


    public override void Refresh()
    {
        base.Refresh();

        // Every other caller, such as paging, the select toggles and FireAll, gets a fresh
        // CheckList here.
        if (isChecked)
        {
            isChecked = false;
        }
        else
        {
            CheckList();
        }
        if (IsNeedFireAll)
        {
            fireLabel.text = Config.ConfigString[221];
            ButtonRecruit.SetActive(false);
            fireObj.SetActive(true);
            SelectWin.SetActive(true);
        }
        else
        {
            fireLabel.text = Config.ConfigString[220];
            ButtonRecruit.SetActive(true);
            fireObj.SetActive(false);
            SelectWin.SetActive(false);
        }
        tmpSailorList.Sort();

        int itemCount = pageCellNum;

		// For example, with 30 sailors on viewIndex 2, 24+12=36 is not below 30, so itemCount
		// becomes 30-24=6 and GetRange(24,6) takes the last six.
		if (viewIndex * pageCellNum + itemCount < tmpSailorList.Count)
        {
            // nothing to do
        }
        else
        {
			itemCount = tmpSailorList.Count - viewIndex * pageCellNum;
        }
		var recordSailorList = tmpSailorList.GetRange(viewIndex * pageCellNum, itemCount);

		// The first fill runs as a coroutine on the GameManager instance; later fills are
		// synchronous.
		if (isFirstRefresh)
		{
			isFirstRefresh = false;
			GameManager.GetInstance().StartCoroutine(sailorItemListPool.RefreshAsyn(recordSailorList, "SetItemValue", string.Empty));
		}
		else
		{
			sailorItemListPool.Refresh(recordSailorList, "SetItemValue", string.Empty);
		}

        labPage.text = (totalPage == 0 ? 0 : viewIndex + 1) + " / " + totalPage;
        // Counts only the sailors that pass the current gunner and seaman toggles.
        labTotalSailors.text = tmpSailorList.Count.ToString();
        grid.Reposition();
    }


    /// <summary>
    /// A filter change always returns to the first page.
    /// </summary>
    public void OnChecked()
    {
        isChecked = true;
        CheckList();
        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;
        viewIndex = 0;
        Refresh();
    }


    /// <summary>
    /// Sailors whose hugeTypeId is neither GUNNER nor SEAMAN are never listed; with both toggles
    /// off the list is empty, totalPage is 0 and viewIndex ends at 0.
    /// </summary>
    public void CheckList()
    {
        List<SailorData> sailorList = sailorController.GetAllSailorsList();
        tmpSailorList.Clear();

        if (sailorList.Count <= 0)
        {
        }
        else
        {
            foreach (SailorData data in sailorList)
            {
                // 职业ID1就是神炮手
                if (data.sailorInfo.hugeTypeId == (byte)SailorType.GUNNER)
                {
                    if (toggleGunner.value)
                    {
						tmpSailorList.Add(data);
                    }
                }
                else if (data.sailorInfo.hugeTypeId == (byte)SailorType.SEAMAN)
                {
                    if (toggleSeaman.value)
                    {
						tmpSailorList.Add(data);
                    }
                }
            }
        }
        
        // Rounds up, e.g. 25 sailors give 25 / 12 + 1 = 3 pages.
        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;

        if (viewIndex >= totalPage)
        {
            viewIndex = totalPage - 1;
        }
        if (viewIndex < 0)
        {
            viewIndex = 0;
        }
    }

    public void OnDismissal()
    {
        sailorController.ApplyDismissalSailor();
    }


    /// <summary>
    /// Leaving dismissal mode clears the checked list and unticks B, C and D. The Refresh at the
    /// end then sets ButtonRecruit and fireObj again from IsNeedFireAll.
    /// </summary>
    public void FireAll()
    {
        IsNeedFireAll = !IsNeedFireAll;
        if (!IsNeedFireAll)
        {
            sailorController.GetCheckedSailorDataList().Clear();
            toggleB.value = false;
            toggleC.value = false;
            toggleD.value = false;
            ButtonRecruit.SetActive(false);
            fireObj.SetActive(true);
        }
            
        var list = sailorItemListPool.GetItemList();
        for (int i = 0; i < list.Count; i++)
        {
            // Only pooled items are flagged, so the flag is pushed again on the next FireAll.
            list[i].GetComponent<SailorItem>().isNeedFire = IsNeedFireAll;
        }

        Refresh();
    }
    /// <summary>
    /// Hides the whole panel.
    /// </summary>
    void OnClick()
    {
        gameObject.SetActive(false);
    }
    
    public void PageUp()
    {
        if (viewIndex != 0)
        {
            viewIndex--;
            GameManager.GetInstance().StartCoroutine(this.PageUpE());
        }
    }

    /// <summary>
    /// Same sequence as in the ship-house list: the out clip plays, then Refresh for the page
    /// already chosen by PageUp, then the in clip.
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
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y,
                pageAni.transform.localPosition.z);
        }

        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves forward unless viewIndex is already the last page.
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
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }



    /// <summary>
    /// With nothing checked it only shows tip 2001; OnDismissal calls the same dismissal without
    /// this check.
    /// </summary>
    public void FireAllSailors()
    {
        if (sailorController.GetCheckedSailorDataList().Count <= 0)
        {
            TipManager.GetInstance().ShowTip(2001);
            return;
        }
        sailorController.ApplyDismissalSailor();
    }
    
    /// <summary>
    /// Reads the toggle after it has changed, so ticking adds that quality and unticking removes
    /// it; the Refresh redraws the page afterwards.
    /// </summary>
    public void SelectB()
    {
        if(toggleB.value)
        {
            AddSelectSailorByLv(SailorQualityType.B);
        }
        else
        {
            RemoveSelectSailorByLv(SailorQualityType.B);
        }
        Refresh(); 
    }
    public void SelectC()
    {
        if (toggleC.value)
        {
            AddSelectSailorByLv(SailorQualityType.C);
        }
        else
        {
            RemoveSelectSailorByLv(SailorQualityType.C);
        }
        Refresh(); 
    }
    public void SelectD()
    {
        if (toggleD.value)
        {
            AddSelectSailorByLv(SailorQualityType.D);
        }
        else
        {
            RemoveSelectSailorByLv(SailorQualityType.D);
        }
        Refresh(); 
    }
    
    /// <summary>
    /// Only sailors with shipId 0 are added, so sailors on a ship are never selected by quality,
    /// and duplicates are skipped through Contains.
    /// </summary>
    public void AddSelectSailorByLv(SailorQualityType quality)
    {

        var sailors = sailorController.GetAllSailorsList();

        for (int i = 0; i < sailors.Count; i++)
        {
            if (sailors[i].sailorInfo.quality == (byte)quality && 
                !sailorController.GetCheckedSailorDataList().Contains(sailors[i]) && sailors[i].shipId == 0)
            {
                sailorController.AddCheckedSailorData(sailors[i]);
            }
        }
    }

    /// <summary>
    /// Removes every checked sailor of that quality, whatever its shipId, including ones that were
    /// checked one by one.
    /// </summary>
    public void RemoveSelectSailorByLv(SailorQualityType quality)
    {
        var sailors = sailorController.GetAllSailorsList();
        for (int i = 0; i < sailors.Count; i++)
        {
            if (sailors[i].sailorInfo.quality == (byte)quality &&
                sailorController.GetCheckedSailorDataList().Contains(sailors[i]))
            {
                sailorController.GetCheckedSailorDataList().Remove(sailors[i]);
            }
        }
    }


    /// <summary>
    /// Looked up on each access; the as cast gives null if the handler is of another type.
    /// </summary>
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of items made from one prefab under a parent; items are reused and hidden when there
/// are more than the data needs.
/// </summary>
public class UIItemListPool
{
    private Object prefab;

    private GameObject parent;

    private List<GameObject> itemList = new List<GameObject>();

    public void Init(string prefabPath, int count, GameObject parent)
    {
        this.prefab = ResManager.LoadExist(prefabPath);
        this.parent = parent;
        for (int i = itemList.Count; i < count; i++)
        {
            NGUITools.SetActive(NewItem(), false);
        }
    }

    public List<GameObject> GetItemList()
    {
        return itemList;
    }

    /// <summary>
    /// Shows the first count items, making more if needed, and hides the rest.
    /// </summary>
    public List<GameObject> Refresh(int count)
    {
        while (itemList.Count < count)
        {
            NewItem();
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i], i < count);
        }
        return itemList.GetRange(0, count);
    }

    /// <summary>
    /// Shows one item for each datum and sends it setMethod with the datum, then extraMethod if any.
    /// </summary>
    public List<GameObject> Refresh<T>(List<T> data, string setMethod, string extraMethod)
    {
        List<GameObject> items = Refresh(data.Count);
        for (int i = 0; i < data.Count; i++)
        {
            Set(items[i], data[i], setMethod, extraMethod);
        }
        return items;
    }

    public List<GameObject> Refresh(ArrayList data, string setMethod, string extraMethod)
    {
        return Refresh(new List<object>(data.ToArray()), setMethod, extraMethod);
    }

    /// <summary>
    /// As Refresh, one new item a frame.
    /// </summary>
    public IEnumerator RefreshAsyn<T>(List<T> data, string setMethod, string extraMethod)
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (i >= itemList.Count)
            {
                NewItem();
                yield return null;
            }
            NGUITools.SetActive(itemList[i], true);
            Set(itemList[i], data[i], setMethod, extraMethod);
        }
        for (int i = data.Count; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i], false);
        }
    }

    private void Set(GameObject item, object datum, string setMethod, string extraMethod)
    {
        item.SendMessage(setMethod, datum, SendMessageOptions.DontRequireReceiver);
        if (!string.IsNullOrEmpty(extraMethod))
        {
            item.SendMessage(extraMethod, SendMessageOptions.DontRequireReceiver);
        }
    }

    private GameObject NewItem()
    {
        GameObject item = Object.Instantiate(prefab) as GameObject;
        item.transform.parent = parent.transform;
        itemList.Add(item);
        return item;
    }
}

/*
 * Loads the share table from Data/share into a static dictionary keyed by ShareInfo.type and
 * serves ShareManager's lookups from it. Read must finish before GetInfo can return any entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SharePool : IDatabase
{
    static Dictionary<int, ShareInfo> infoTable = new Dictionary<int, ShareInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        ShareInfo info = new ShareInfo();
        // Waits for XmlHelper to finish loading, then reads the rows from its shared alList.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(info, "Data/share"));

        List<object> rows = XmlHelper.GetInstance().alList;
        foreach (object row in rows)
        {
            info = (ShareInfo)row;
            // Dictionary.Add throws on a repeated type, so each type may appear only once in the
            // file.
            infoTable.Add(info.type, info);
        }
    }

    /// <summary>
    /// Does nothing, so the table keeps what Read loaded.
    /// </summary>
    public override IEnumerator ReRead()
    {
		yield break;
	}

    /// <summary>
    /// 获取一个消息
    /// </summary>
    /// <param name="type">消息类型</param>
    /// <returns></returns>
    public static ShareInfo GetInfo(ShareType type)
    {
        // An unknown type returns null rather than throwing.
        if (infoTable.ContainsKey((int)type))
        {
            return infoTable[(int)type];
        }

        return null;
    }
}

/*
 * Holds one row of the share table: its type key and description text, loaded by SharePool.
 */
using UnityEngine;

public class ShareInfo
{
    public int type; // 分享类型
    public string describe; // 描述信息
}

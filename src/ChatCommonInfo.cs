/*
 * Plain data pairing a ushort id with a dialogue string.
 */
using UnityEngine;

public class ChatCommonInfo
{
    public ushort id;
    public string dialogue;
}

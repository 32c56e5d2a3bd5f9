using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen: shown while any loading step started by id has not ended.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    public const int LoginMode = 1;

    private static LoadingControl instance;

    private List<int> steps = new List<int>();

    public static LoadingControl GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void StartLoading(int type = 0, bool showMask = true, float delay = 0f)
    {
        if (!steps.Contains(type))
        {
            steps.Add(type);
        }
    }

    public void EndLoading(int type = 0)
    {
        steps.Remove(type);
    }
}

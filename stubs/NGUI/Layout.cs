// Stand-in for NGUI's layout: grids, tables, clipping panels, bounds and helpers.
using System.Linq;
using UnityEngine;

/// <summary>Places its active children in rows of maxPerLine cells, in child order.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
            i++;
        }
    }
}

/// <summary>Stacks its active children downwards by their widget bounds.</summary>
public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(0, y, 0);
            y -= NGUIMath.CalculateRelativeWidgetBounds(t).size.y;
        }
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public void Refresh() { }
}

public static class NGUIMath
{
    /// <summary>The box around the active widgets under t, in t's space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        var widgets = t.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 origin = t.position;
        float minX = widgets.Min(w => w.transform.position.x - origin.x), maxX = widgets.Max(w => w.transform.position.x - origin.x + w.width);
        float maxY = widgets.Max(w => w.transform.position.y - origin.y), minY = widgets.Min(w => w.transform.position.y - origin.y - w.height);
        return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, 0), new Vector3(maxX - minX, maxY - minY, 0));
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }

    /// <summary>Takes the object out of its parent at once and destroys it at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go) go.transform.parent = null;
        if (obj) Object.Destroy(obj);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ships of a battle; only there during a battle.
/// </summary>
public class ShipController : MonoBehaviour
{
    public static ShipController Instance;

    public List<GameObject> bloods = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Removes the ships' health bars.
    /// </summary>
    public void DestroyAllBlood()
    {
        foreach (GameObject blood in bloods)
        {
            Destroy(blood);
        }
        bloods.Clear();
    }
}

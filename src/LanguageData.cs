/*
 * Plain record for one selectable language: id, stored name, display name and icon file.
 */
using UnityEngine;

public class LanguageData {
    public int id = 0;
    public string name;
    public string visName;
    public string icon;
}

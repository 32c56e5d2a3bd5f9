/*
 * Plain data holder with no behaviour: an id, string fields for skill level, added combat and ten
 * level entries, plus three lists created empty so callers can add to them without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class CaptainForGuankaInfo {

	public int id;
	public string SkillLevel;
	public string addCombat;
	public string level10;
	public string level9;
	public string level8;
	public string level7;
	public string level6;
	public string level5;
	public string level4;
	public string level3;
	public string level2;
	public string level1;
	public List<Officer> CaptainIds = new List<Officer>();
	public List<int> Combat_List = new List<int>();
	public List<int> Skill_Level_list = new List<int>();
}

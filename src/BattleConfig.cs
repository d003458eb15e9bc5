/*
 * Holds shared static settings: event ids, gold costs per level, unlock levels and per-quality
 * sprite names and colors.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;
using System.Net.Sockets;


public class BattleConfig
{
    public static float DieCardScaleEffectTime = 0.2f;
	/// <summary>
	/// Each event id is a distinct integer from 10001 to 10005.
	/// </summary>
	public static int GoldChange_event = 10001;
	public static int Equip_change_event = 10002;
	public static int Event_ExpChange_event = 10003;
	public static int Event_LevelChange_event = 10004;
	public static int Event_heroUpdateState = 10005;

	//Config
	public static int[] heroLevelUpGold = new int[] { 100,1000,2000,3000, 4000, 5000, 6000, 7000, 8000, 9000,10000, 15000, 20000, 25000, 30000,30000, 30000, 30000, 30000, 30000, 30000, 30000, 30000, 30000 };//每升级一级升1级消耗的金币
	/// <summary>
	/// Skill costs have sixteen entries, while the hero level table above has twenty-four.
	/// </summary>
	public static int[] SkillLevelUpGold = new int[] { 100, 1000, 2000,4000, 6000,8000, 10000, 20000, 30000, 30000, 30000, 30000, 30000, 30000, 30000, 30000 };//每升级一次技能等级

	public static int[] RoleCardOpenLevel = new int[] { 0,5,10,15,20 };
	public static String[] QualitySpriteStr = new string[] { "lan", "lan", "huang", "hong","lv" };
	/// <summary>
	/// Both quality sprite tables have five entries, while the two color tables have four.
	/// </summary>
	public static String[] QualitybgSpriteStr = new string[] { "lanpai", "lanpai", "huangpai", "hongpai", "lvpai" };
	public static int[] HeroStarNeedNum = new int[] { 1,1,1,1,1,2,3 };
	public static String[] QualityColorStr = new string[] { "[ffffff]","[00f300]", "[27b1ea]", "[6f3da1]" };
	public static int[] EquipPosAtt = new int[] { 1, 2, 0, 3,4,5};
	/// <summary>
	/// Colors 3 and 4 are the hex colors in QualityColorStr divided by 255, e.g. 0x27 is 39, and
	/// 39/255 ≈ 0.1529.
	/// </summary>
	public static Color[] QualityColor = new Color[] { Color.white, new Color(0f, 0.9f, 0), new Color(0.1529412f, 0.694117647f, 0.917647059f), new Color(0.435294118f, 0.239215686f, 0.631372549f) };
}

/*
 * Shared delegate types, enums and one struct used across the game for ad requests, asset loading
 * callbacks, damage results, asset categories, character attributes and battle, ball and
 * buff-check states. It holds no logic. Enum members without explicit values take their number
 * from their position, so inserting or reordering members changes the numbers of every later
 * member.
 */
using System;
using UnityEngine;

public delegate void ActionBoolBack(bool b);
public delegate void ActionIntBack(int id);
/// <summary>
/// Null is the first member, so it is the zero value and the default of any uninitialized AdType
/// field.
/// </summary>
public enum AdType
{
    Null,
    ShowBanner,
    CloseBanner,
    ShowNativeBanner,
    CloseNativeBanner,
    ShowInterstitialAd,
    ShowReward,
    ShowFullScreenVideo,
    ShowNativeInterstitialAd,
    ShowSplashAd,
}
/// <summary>
/// Load callbacks carry the resource id plus an untyped param, which receivers must cast back to
/// whatever type the caller passed in.
/// </summary>
public delegate void AssetLoadFinish(int resid,object param);
public delegate void AssetLoadProgress(int resid, object param, float progress);
public delegate void BoolDelegate(GameObject go, bool state);
public delegate void CallBackObjPool();
public delegate void CommonResLoadFinish();
/// <summary>
/// The default value of this struct has Damage 0 and Type set to EDamageType's zero value.
/// </summary>
public struct DamageResult
{
    public EDamageType Type;

    public int Damage;
}
public enum EAssetCode
{
    Scuess,
    Error
}
/// <summary>
/// Values are sequential from Txt = 0; for example AssetDataEnd is 10, Other is 15, Atlas 16 and
/// Max 17.
/// </summary>
public enum EAssetType
{
    Txt = 0,
    Lua,
    UI,
    Music,
    Sound,
    Effect,
    Model,
    Animation,
    Scene,
    Icon,
    AssetDataEnd,
    Version,
    Texture,
    Movie,
    Font,
    Other,
    Atlas,
    Max
}
/// <summary>
/// Numbering starts at 1, so no member has the value 0 and default(EAttType) is not a named member;
/// the last member, EAttType_fali_xiaohao, is 49.
/// </summary>
public enum EAttType
{
    EAttType_MaxHP = 1,
    EAttType_HP,
    EAttType_MAXMP,
    EAttType_MP,
    EAttType_jiankang,
    EAttType_jie,
    EAttType_kouke,
    EAttType_xintai,
    EAttType_jibing,
    EAttType_Liliang,
    EAttType_Minjie,
    EAttType_Tizhi,
    EAttType_Zhili,
    EAttType_Ganzhi,
    EAttType_Meili,
    EAttType_Attack,
    EAttType_Liliang_baoguo,
    EAttType_gong_shecheng,
    EAttType_mingzhong,
    EAttType_Minjie_Crit,
    EAttType_Miss,
    EAttType_Tizhi_recoveryHP,
    EAttType_Tizhi_gedang,
    EAttType_Tizhi_kangxing,
    EAttType_Zhili_fashuDamage,
    EAttType_Zhili_recoveryMP,
    EAttType_Zhili_recoveryXintai,
    EAttType_Ganzhi_distance,
    EAttType_Ganzhi_xunbao,
    EAttType_Ganzhi_xianjing,
    EAttType_Meili_shopdec,
    EAttType_Meili_inbuffAdd,
    EAttType_Meili_debuffDec,
    EAttType_Defence,
    EAttType_ChuanTou,
    EAttType_jiyunPct,
    EAttType_jiTuiPct,
    EAttType_XiXue,
    EAttType_zhaojiaPct,
    EAttType_CritDamage,
    EAttType_Fanji,
    EAttType_shengxiang,
    EAttType_AddExp,
    EAttType_fashu_damage_mu,
    EAttType_fashu_damage_shui,
    EAttType_fashu_damage_huo,
    EAttType_fashu_damage_guang,
    EAttType_fashu_damage_an,
    EAttType_fali_xiaohao
}
/// <summary>
/// Like EAttType, numbering starts at 1 (ready = 1, idle = 2, go = 3), leaving 0 unnamed.
/// </summary>
public enum EBallState
{
    ready = 1,
    idle,
    go
}
public enum EBattleState
{
    EBattle_null,
    EBattle_choice,
    EBattle_move,
    EBattle_idle,
    Ebattle_monsterMove,
    EBattle_PlaySkill,
    EBattle_MonsterPlaySKill,
    EBattle_RoundEnd
}
public enum EBuffCheckType
{
    EBCT_Null,
    EBCT_Attack,
    EBCT_Defense
}

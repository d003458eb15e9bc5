/// <summary>
/// Shared game-wide callback signatures, one damage record struct and enums for units, damage,
/// equipment, map items, skills, buffs, items, life and game states and config tables. None of
/// these types holds logic; they only fix names and numeric values. Most enums take implicit values
/// in declaration order, so inserting a member in the middle renumbers every later one. Enums with
/// explicit numbers keep their gaps and starting points, which decides what an unset field, whose
/// value is 0, reads as.
/// </summary>
public delegate void EffectLoadFinish(UnityEngine.GameObject effect,int objeffectid);
public delegate void ModelLoadFinish(UnityEngine.GameObject model,int objmodelid,string name);
public delegate void SceneLoadFinish();
public delegate void ObjectLoadProgress(float progress);
public delegate void ResourceLoadProgress(object param, float progress);
public delegate void ResourceLoadFinish(object param);
public delegate void StringGetBack(string info);
public delegate void HandlerEvent(object param);
/// <summary>
/// Max is 13, one past GoldMonster = 12, so it equals the number of unit kinds declared before it.
/// </summary>
public enum EUnitType
{
	Hero,			//英雄
	Monster,		//怪
    Obstance,       //障碍物
    Bomb,           //兵营炸弹
    Torwer,         //箭塔
    House,          //总部
    Door,           //大门
    Player,         //玩家头像

    Npc,
    Box,
    LandMine,         //双眼地雷
    Mine,         //矿山

    GoldMonster,
	Max	
};

/// <summary>
/// Implicit values run from Normal = 0 to buff = 4, so fashu is 3.
/// </summary>
public enum EDamageType
{
    Normal,//普通
    Miss,//Miss
    Crit,//暴击
    fashu,//法术    
    buff,
}

/// <summary>
/// Assigning or passing this struct copies every field, so changing a copy leaves the original
/// untouched. The default value has IsHeroAtt false, addtime 0, addhp 0 and damagetype Normal.
/// </summary>
public struct StructDamageInfo
{
    public bool IsHeroAtt;//英雄主动攻击
    public float addtime;//延迟
    public BaseUnit fromunit;
    public BaseUnit tounit;
    public EDamageType damagetype;
    public int addhp;
}

/// <summary>
/// Values run from 0 to 6, seven slots in all, so each one fits as an index into a seven-element
/// array.
/// </summary>
public enum EEquipType
{
    EEquipType_weapon = 0,
    EEquipType_helmet,
    EEquipType_body,
    EEquipType_pifeng,
    EEquipType_xuezi,
    EEquipType_xianglian,
    EEquipType_jiezhi,
}

public enum EEquipWeaponType
{
    EEquipWeaponType_normal=0,
    EEquipWeaponType_shuangshou =1,
    EEquipWeaponType_left=2,
    EEquipWeaponType_right=3
}

/// <summary>
/// Values are explicit and sparse (4–7, 10, 11, 30, 40–47). Casting an unlisted number such as 8
/// still compiles but matches no member; Enum.IsDefined tells the two cases apart.
/// </summary>
public enum EMapItemType
{
    //门口固定配置
    EMapItem_rukou = 4,
    EMapItem_chukou = 5,
    EMapItem_men = 6,
    EMapItem_xianjing = 7,
    EMapItem_loot = 10,
	EMapItem_Obstacle = 11,
    
    //道具
	EMapItem_zhuangshi = 30,
    EMapItem_bed = 40,
	EMapItem_businessman = 41,
    EMapItem_changku = 42,
    EMapItem_npc = 43,
    EMapItem_npc_zhiyin = 44,
    EMapItem_chushixiangzi = 45,
    EMapItem_chuansongmen = 46,
    EMapItem_jitan = 47,
};
/// <summary>
/// ELootType_null = 0 is what an unset field reads as. Values 7 to 9 are unused, and the shop kinds
/// run from 10 to 14.
/// </summary>
public enum ELootType
{
    ELootType_null=0,
    ELootType_yigui=1,
    ELootType_wuqijia=2,
    ELootType_baoxiangmin = 3,
    ELootType_baoxiangmax = 4,
    ELootType_shujia=5,
    ELootType_broken_mutong=6,
    
    ELootType_shop_tiejiang = 10,
    ELootType_shop_pijiang = 11,
    ELootType_shop_bujiang = 12,
    ELootType_shop_zahuo = 13,
    ELootType_shop_shiwu = 14,

    ELootType_box1 = 15,
};

public enum ESkillType
{
	ESkillType_Null,
	ESkillType_TriggerSkill,//出发其它技能
    ESkillType_TriggerBuff,
	ESkillType_Damage,//伤害
	ESkillType_Heal,//治疗
    ESkillType_SummonBuffer,
    ESkillType_SummonMonster, //召唤怪
   
};
public enum ECastTargetType
{
    ECTT_Null,//没有目标
    ECTT_Self,//自己
    ECTT_SingleEnemy,//单体伤害
    ECTT_SingleFriend,//友军
};
/// <summary>
/// EBRT_Null is -1, so default(ESkillRangeType), which is 0, is EBRT_Single rather than EBRT_Null.
/// </summary>
public enum ESkillRangeType
{
    EBRT_Null = -1,
    EBRT_Single=0,//单体
    EBRT_All,//全体
};
public enum ESkillRangeTarget
{
    ESkillRangeTarget_Self = 0,//需要找自己
    ESkillRangeTarget_Target, //需要找攻击目标
};

public enum EBufferTargetType
{
    EBTT_Null = 0,
    EBTT_Self,
    EBTT_Enemy,
    
};

/// <summary>
/// HP is written as the bit value 0x00000001. The enum has no [Flags] attribute and holds only this
/// member.
/// </summary>
public enum EHeroHeadTextLevel
{
    HP=0x00000001,
};

public enum HeadTextColorType
{
    AddHp = 1,  
    AdMp = 2,
    DecHp =  3,
    DecHpCrit =  4,
    SkillDecHp = 5,
    Miss = 6
}

/// <summary>
/// Abnormal follows Born = 7, so it is 8, and Max is 9. None = 0 is the default.
/// </summary>
public enum ELifeState
{
    None = 0,
    Idle = 1,
    Move = 2,
    Attack = 3,
    Attacked=4,
    Die = 5,
    Disapper=6,
    Born = 7,
    Abnormal,
    Max
}
public enum ShakeCameraType
{
    WorldXYZ,
    RoleFront,//角色面朝方向
    RoleUpDown,
    RoleRandom,
    FaceToRole,//面向自己
}
/// <summary>
/// Ids 1 to 7 are in order, then ranshao = 75 comes before xuanyun1 = 76. An array indexed directly
/// by these ids needs at least 77 entries.
/// </summary>
public enum EBuffID
{
    liuxue = 1,
    zhongdu = 2,
    zhibu = 3,
    xuanyun2 = 4,
    bingdong1 = 5,
    bingdong2 = 6,
    wudi2 = 7,
    xuanyun1 = 76,
    ranshao = 75,
}
/// <summary>
/// Implicit values start at EBuffType_Null = 0 and do not match EBuffID. For example,
/// BuffType_zhongdu is 3 while EBuffID.zhongdu is 2, so the two must not be cast into each other.
/// </summary>
public enum EBuffType
{
    EBuffType_Null,
    BuffType_Attribute,//属性的
    BuffType_liuxue,
    BuffType_zhongdu,  //中毒
    BuffType_zhibu,  //治不
    BuffType_xuanyun,
    BuffType_bingdong,
    BuffType_bingdun,
    BuffType_bingdun2,
    BuffType_wudi,
    BuffType_lianci1,
    BuffType_zhuangtaixiahua,  
    BuffType_pugongliuxue,
    BuffType_lengque1,
    BuffType_lianci2,
    BuffType_duyaojiashen,
    BuffType_dingshao,
    BuffType_guoduan,
    BuffType_gongcuidu,
    BuffType_lianshe,
    BuffType_bingdian,
    BuffType_bingqiangkuochong,
    BuffType_zhanshucheli,
    BuffType_jiyun,

    BuffType_kuodayoushi,//扩大优势
    BuffType_dunqiangnengliang,
    BuffType_jiebei, // 被反击触发
    BuffType_chuchuxiaoxin, // 初初小心技能
    BuffType_mianyiliuxue, // 被夺药加身
    BuffType_mianyizuzhou_mofashanghaijianshao, // 免疫_减少_法术伤害减少
    BuffType_mianyisiwangmofa,

    BuffType_zuzhou,//阻碍
    BuffType_bingdunSkill,//冰盾
    BuffType_yuezhanyueyong,

    BuffType_xianjing,
    BuffType_jinghuajiaqiang,
    BuffType_jingji,
    BuffType_zhiliaojiaqiang,
    BuffType_gedangdunpai,
    BuffType_shuangshouwuqi,
    BuffType_xiejiaozhanzi,
    BuffType_yanti,

    BuffType_tongyongcdjian1,
   BuffType_jingjipanduan ,
   BuffType_ExpDouble,
   BuffType_SkillCDjian1,
   BuffType_jiekouke,//接扣
	BuffType_ranshao,//燃烧
}

public enum EHeroSkillType
{
    EHSkill_null = 0,
    EHSkill_jianci,			//刺
    EHSkill_penghuo,		//点火
    EHSkill_Cike,			//刺客
    EHSkill_GoldDouble,     //金币翻倍
    EHSkill_baozha_jianshe, //炸建设
    EHSkill_TieJiang,		//铁匠
    EHSkill_Daozei,			//盗贼
    EHSkill_xixuegui,		// 吸血鬼
    EHSkill_fangshi,
}
public enum EQualityType
{
    EQuality_None = 0,  //无颜色,无底图
    EQuality_Green = 1, //绿色
    EQuality_Blue = 2,  //蓝色
    EQuality_Purple = 3,//紫色
    EQuality_Orange = 4,//橙色
    EQuality_Red = 5,   //红色
    EQuality_Max = 6    //保留
};

/// <summary>
/// Numbering starts at 1, so a default value of 0 matches no item type.
/// </summary>
public enum EItemType
{
    EItemType_weapon=1,//武器
    EItemType_food=2,//食物
    EItemType_skillbook=3,//技能书：  主动技能和技能书为死号，用技能书兑换。读书得技能
    EItemType_normalbook=4,//被动技能：被动技能是先得话术，话术从图书馆产出。话术可以得到技能
    EItemType_sellgold_nomal=5,//-售卖代币（普通）
    EItemType_sellgold_high=6,//-售卖代币（高级）
    EItemType_qumo=7,      //- 对付恶魔
    EItemType_fumo=8,      //-护身符
    EItemType_yiliao=9  ,  //-医疗品
    EItemType_Gold = 10,     //-金币 是一种道具     
    EItemType_xianjing_chaichu = 11,     //-拆除线精子
    EItemType_duihuanjuan = 12,     //-兑换卷

};
public enum ELoigc_Event
{
    Camera_HitClick	,
	Camera_HitTarget,
	Camera_HitTrigger,
	Camera_HitMove,
	Camera_Double,
}
/// <summary>
/// Logic_Null is -1, so an unset field reads as Logic_Login = 0. Logic_Max is 3, the count of the
/// steps from Login to Battle.
/// </summary>
public enum eLogicStep
{
    Logic_Null=-1,
    Logic_Login,
    Logic_Main ,
    Logic_Battle,
    Logic_Max
}

public enum ELoadStatus
{
    Start,
    Finish,
    Delete,
    Error,
    Max
}

public enum EUnitAi
{
    EUnitAi_idle,
    EUnitAi_Think,
    EUnitAi_walk,
    EUnitAi_Die,
    EUnitAi_Disappear,
    EUnitAi_Remove,
    EUnitAi_Shouji,
    EUnitAi_PlaySkill,
}

public enum EUseAssetType
{
    File,       // 加载的是文件
    Memory,     // 加载的是内存对象
    WWW,        // 加载的是WWW对象
    Max,
}

/// <summary>
/// Max follows TaskConfig = 12 and is 13, the number of config entries declared before it.
/// </summary>
public enum ETXT_NAME
{

    ItemConfig = 0,
    HeroConfig=1,
    SkillConfig=2,
    BuffConfig=3,
    LevelConfig=4,
	WeaponSuitConfig=5,
    LanguageConfig = 6,
    SceneConfig = 7,
    NameConfig = 8,
    ChengjiuConfig = 9,
    MapItemConfig = 10,
    CreateRoleConfig = 11,
    TaskConfig = 12,
	Max
}

public enum ECardType
{
	ECard_null,
}
/// <summary>
/// EGameState_ready is 1 and EGameState_null is 5, so a default of 0 is neither of them and matches
/// no member.
/// </summary>
public enum EGameState
{
	EGameState_ready=1,
	EGameState_go,
	EGameState_goal,
	EGameState_end,
	EGameState_null,
}

public enum EPlayerState
{
	snull,	//空
	ready,
	go,
	fantan,
	think,	//思考
	idle,	//闲置
}

public enum ECastType
{
	ECast_Normal,
	ECast_Active,
	ECast_Passive
};

public enum EMonsterType
{
	EMType_normal,
}
public enum EFaceType
{
	EFace_right,
	EFace_left,
	EFace_down,
	EFace_up,
}

public enum EUnlockType
{
	EUnlockType_normal=1,
	EUnlockType_chengjiu,
};
public enum EChengjiuType
{
	Echengjiu_level=1,//等级升级
	Echengjiu_killmonster=2,//杀小怪
	Echengjiu_killboss=3,//杀boss
	Echengjiu_openbox=4,//开箱子
	Echengjiu_usekey=5,//使用钥匙
};
/// <summary>
/// Values run from AivsAi = 1 to BAIvs2Ai = 4, so 0 matches no play model.
/// </summary>
public enum EPlayModel
{
    /// <summary>
    /// 玩家 打 AI 
    /// </summary>
    AivsAi=1,
    /// <summary>
    ///  玩家打 小怪
    /// </summary>
    BvsAi,
    
    BvsRed,
    BAIvs2Ai

};
/// <summary>
/// Thirteen implicit values from 0 to 12; these numbers are unrelated to EEquipWeaponType.
/// </summary>
public enum EWeaponType
{
    shuangshoujian,
    danshoujian,
    bishou,
    shuangshoufu,
    danshoufu,
    shuangshouchui,
    danshouchui,
    fazhang,
    wugun,
    dunpai,
    changmao,
    gongjian,
    jian,
};

/*
 * Loads every config table listed in TXT_NAME_ARRAY through ResourceManager and hands each file's
 * bytes to the matching parser in m_TxtDic, then serves typed lookups from those parsers.
 * LoadAllData sends all the requests at once. Each completion arrives in LoadTxtCallBack, which
 * maps the file name back to an ETXT_NAME by its array index. Once the count of parsed files
 * reaches the array length, the caller's callback runs with null. The getters cast each stored
 * parser back to its concrete type.
 */
using System;
using System.Collections;using System.Collections.Generic;using com.nucleus.h1; 
using System.Linq;
using UnityEngine;

//管理所有csv 表格加载
public class DataManager : Singleton<DataManager>
{

    /// <summary>
    /// One parser per table, keyed by enum. Each getter below casts its entry back to the concrete
    /// type stored here, so changing a type here means changing the matching getter too.
    /// </summary>
    private Dictionary<ETXT_NAME, AbstractDataBase> m_TxtDic = new Dictionary<ETXT_NAME, AbstractDataBase>() { 
        { ETXT_NAME.HeroConfig, new HeroDataBase() },
         { ETXT_NAME.ItemConfig, new ItemDataBase() },
        { ETXT_NAME.BuffConfig, new BuffDataBase() },
        { ETXT_NAME.LevelConfig, new LevelDataBase() },
        { ETXT_NAME.SkillConfig, new SkillDataBase() },
        { ETXT_NAME.WeaponSuitConfig, new WeaponSuitDataBase() },
        { ETXT_NAME.LanguageConfig, new LanguageDataBase() },
        {ETXT_NAME.SceneConfig, new SceneDataBase() },
        { ETXT_NAME.NameConfig, new NameDataBase() },
        { ETXT_NAME.ChengjiuConfig, new ChengjiuDataBase() },
        { ETXT_NAME.MapItemConfig, new MapItemDataBase() },
         {ETXT_NAME.CreateRoleConfig,new CreateRoleDataBase() },
         {ETXT_NAME.TaskConfig,new TaskDataBase() }
    }; 

    /// <summary>
    /// FindEnum turns a position in this array into an ETXT_NAME, so the order here must follow the
    /// enum values rather than the dictionary order above; for example SkillConfig_txtpkg at index
    /// 2 becomes (ETXT_NAME)2.
    /// </summary>
    public static string[] TXT_NAME_ARRAY =
   {  "ItemConfig_txtpkg", "HeroConfig_txtpkg","SkillConfig_txtpkg","BuffConfig_txtpkg","LevelConfig_txtpkg",
      "WeaponSuitConfig_txtpkg","LanguageConfig_txtpkg",
      "SceneConfig_txtpkg","NameConfig_txtpkg","ChengjiuConfig_txtpkg","MapItemConfig_txtpkg","CreateRoleConfig_txtpkg","TaskConfig_txtpkg"
  };
    /// <summary>
    /// Files parsed since the last LoadAllData; compared with the array length to detect
    /// completion.
    /// </summary>
    private int m_iLoadCount = 0;
    private ResourceLoadFinish m_LoadAllDataCallBack;
    public DataManager()
    {
      

    }
    public void LoadAllData(ResourceLoadFinish callBack)
    {
        // Makes sure the data folder exists before any file is requested.
        FileUtils.ensureFolder(FilePath.GetDataFilePath(""));
        //1 Load File

        m_iLoadCount = 0;
        m_LoadAllDataCallBack = callBack;

        // The file name doubles as the callback parameter, so LoadTxtCallBack knows which file
        // arrived.
        foreach (string TxtName in TXT_NAME_ARRAY)
        {
            ResourceManager.Instance.CreateResource(TxtName, new AssetLoadFinish(LoadTxtCallBack), TxtName);
        }
    }

    /// <summary>
    /// Linear search. A name not in the array returns ETXT_NAME.Max, which has no entry in
    /// m_TxtDic, so the lookup in LoadTxtCallBack throws and the exception is caught there.
    /// </summary>
    private ETXT_NAME FindEnum(string szTxtName)
    {
        for (int i = 0; i < TXT_NAME_ARRAY.Length; ++i)
        {

            if (TXT_NAME_ARRAY[i] == szTxtName)
            {
                return (ETXT_NAME)i;
            }

        }
        return ETXT_NAME.Max;
    }

    private void LoadTxtCallBack(int resid, object param)
    {
        string szTxtName = (string)param;

        if (string.IsNullOrEmpty(szTxtName))
        {
            Debug.LogError("Load txtname is null!");

            return;
        }

        // Any exception from reading, lookup or parsing is logged and skips the counter increment,
        // so completion fires only after every file has parsed without error.
        try
        {
            byte[] pBytes = ResourceManager.Instance.GetBytesResource(szTxtName);

            ETXT_NAME eConfigName = FindEnum(szTxtName);

            m_TxtDic[eConfigName].ParseData(pBytes);

            // With 13 names in the array, the 13th successful parse runs the completion callback
            // with a null argument.
            if (++m_iLoadCount >= TXT_NAME_ARRAY.Length)
            {
                if (m_LoadAllDataCallBack != null)
                    m_LoadAllDataCallBack(null);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Each getter passes the id to its parser's GetData; what a missing id yields depends on that
    /// parser.
    /// </summary>
    public TaskConfig GetTaskConfig(int iID)
    {
        return ((TaskDataBase)m_TxtDic[ETXT_NAME.TaskConfig]).GetData(iID);
    }
    public CreateRoleConfig GetCreateRoleConfig(int iID)
    {
        return ((CreateRoleDataBase)m_TxtDic[ETXT_NAME.CreateRoleConfig]).GetData(iID);
    }
    public BuffConfig GetBuffData(int iID)
    {
        return ((BuffDataBase)m_TxtDic[ETXT_NAME.BuffConfig]).GetData(iID);
    }
    public HeroConfig GetHeroConfig(int iID)
    {
        return ((HeroDataBase)m_TxtDic[ETXT_NAME.HeroConfig]).GetData(iID);
    }
    /// <summary>
    /// only get team 
    /// </summary>
    /// <returns></returns>
    public List<HeroConfig> GetHeroConfigList()
    {
        // HeroConfig rows are grouped by Id range: below 100 here, 100 to 199 in
        // GetSkillConfigList and 300 to 399 in GetStageConfigList. An Id of 250 appears only in
        // GetAllConfigList.
        List<HeroConfig> list = new List<HeroConfig>();
        List<HeroConfig> datalist= ((HeroDataBase)m_TxtDic[ETXT_NAME.HeroConfig]).GetData().Data;
        for(int i=0;i<datalist.Count;i++)
        {
            if(datalist.ElementAt(i).Id<100)
            {
                list.Add(datalist.ElementAt(i));
            }
        }
        return list;
    }
    /// <summary>
    /// Returns the table's Data list without filtering.
    /// </summary>
    public List<HeroConfig> GetAllConfigList()
    {
        return ((HeroDataBase)m_TxtDic[ETXT_NAME.HeroConfig]).GetData().Data;
    }
    public List<HeroConfig> GetSkillConfigList()
    {
        List<HeroConfig> list = new List<HeroConfig>();
        List<HeroConfig> datalist = ((HeroDataBase)m_TxtDic[ETXT_NAME.HeroConfig]).GetData().Data;
        for (int i = 0; i < datalist.Count; i++)
        {
            if (datalist.ElementAt(i).Id>=100&&datalist.ElementAt(i).Id<200)
            {
                list.Add(datalist.ElementAt(i));
            }
        }
        return list;
    }

    public List<HeroConfig> GetStageConfigList()
    {
        List<HeroConfig> list = new List<HeroConfig>();
        List<HeroConfig> datalist = ((HeroDataBase)m_TxtDic[ETXT_NAME.HeroConfig]).GetData().Data;
        for (int i = 0; i < datalist.Count; i++)
        {
            if (datalist.ElementAt(i).Id >= 300 && datalist.ElementAt(i).Id < 400)
            {
                list.Add(datalist.ElementAt(i));
            }
        }
        return list;
    }
    public LevelConfig GetLevelConfig(int iID)
    {
        return ((LevelDataBase)m_TxtDic[ETXT_NAME.LevelConfig]).GetData(iID);
    }
    public ItemConfig GetItemConfig(int iID)
    {
        return ((ItemDataBase)m_TxtDic[ETXT_NAME.ItemConfig]).GetData(iID);
    }
    /// <summary>
    /// Returns the whole item table object, while GetItemList returns only its Data list.
    /// </summary>
    public ItemConfigTable GetItemTable()
    {
        return ((ItemDataBase)m_TxtDic[ETXT_NAME.ItemConfig]).GetData();
    }
    public List<ItemConfig> GetItemList()
    {
        return ((ItemDataBase)m_TxtDic[ETXT_NAME.ItemConfig]).GetData().Data;
    }
    public SkillConfig GetSkillConfig(int iID)
    {
        return ((SkillDataBase)m_TxtDic[ETXT_NAME.SkillConfig]).GetData(iID);
    }
    public WeaponSuitConfig GetWeaponSuitConfig(int iID)
    {
        return ((WeaponSuitDataBase)m_TxtDic[ETXT_NAME.WeaponSuitConfig]).GetData(iID);
    }
    //multiLanguage 
    public LanguageConfig GetLanguageConfig(int iID)
    {
        return ((LanguageDataBase)m_TxtDic[ETXT_NAME.LanguageConfig]).GetData(iID);
    }
    public LanguageConfigTable GetLanguageTable()
    {
        return ((LanguageDataBase)m_TxtDic[ETXT_NAME.LanguageConfig]).GetData();
    }
    public SceneConfig GetSceneConfig(int iID)
    {
        return ((SceneDataBase)m_TxtDic[ETXT_NAME.SceneConfig]).GetData(iID);
    }
    public ChengjiuConfig GetChengjiuConfig(int iID)
    {
        return ((ChengjiuDataBase)m_TxtDic[ETXT_NAME.ChengjiuConfig]).GetData(iID);
    }
    public MapItemConfig GetMapitemConfig(int iID)
    {
        return ((MapItemDataBase)m_TxtDic[ETXT_NAME.MapItemConfig]).GetData(iID);
    }
    public NameConfig GetNameConfig(int iID)
    {
        return ((NameDataBase)m_TxtDic[ETXT_NAME.NameConfig]).GetData(iID);
    }
   
}

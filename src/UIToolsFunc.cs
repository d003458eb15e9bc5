/*
 * Static helpers that build icon and sprite resource paths from an item's config, load them with
 * Unity's Resources API and apply them to UITexture widgets. Paths are chosen by Type and
 * Func_type. SetItemIcon also sizes the texture from the item's grid width and height.
 */
using System;
using UnityEngine;
using XLua;
using GameLogic.Logic;
using System.Collections.Generic;
using System.Linq;



public  class UIToolsFunc
{
    public static void SetEquipIcon(UITexture texture, int id)
    {
        // Resolves the id to an icon path, loads it and assigns it straight to the given texture.
        texture.mainTexture = GetSprite(GetEquipIcon(id));
    }
    public static void SetEquipIcon(GameObject obj, int id)
    {
        // GetComponent returns null when the object has no UITexture, and the next line would then
        // throw.
        UITexture image = obj.GetComponent<UITexture>();
        image.mainTexture = GetSprite(GetEquipIcon(id));
    }
    public static Texture GetSprite(string str)
    {
        // Resources.Load takes a path relative to a Resources folder without an extension, and
        // returns null when nothing matches.
        return Resources.Load<Texture>(str);
    }

    //装备三级目录(大类,相关类型，名字)
    public static string GetEquipIcon(int id)
    {
        // Only Type 1 with Func_type 0 to 5 picks a subfolder; for example, Func_type 2 gives
        // "huanzhuang/yifu/icon/" plus the config's Icon. Any other item returns an empty string.
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        string src = string.Empty;
        if (itemconfig.Type == 1)
        {
            if (itemconfig.Func_type == 0)
            {
                src ="huanzhuang/wuqi/icon/" + itemconfig.Icon;
            }
            else if (itemconfig.Func_type == 1)
            {
                src = "huanzhuang/toukui/icon/"+ itemconfig.Icon;
            }
            else if (itemconfig.Func_type == 2)
            {
                src ="huanzhuang/yifu/icon/" +  itemconfig.Icon;
            }
            else if (itemconfig.Func_type == 3)
            {
                src = "huanzhuang/xianglian/icon/" + itemconfig.Icon;
            }
            else if (itemconfig.Func_type == 4)
            {
                src = "huanzhuang/jiezhi/icon/" + itemconfig.Icon;
            }
            else if (itemconfig.Func_type == 5)
            {
                src = "huanzhuang/pifeng/icon/" + itemconfig.Icon;
            }
        }
        return src;
    }
    //装备三级目录(大类,相关类型，名字)
    public static string GetEquipSprite(int id)
    {
        // Uses the same Type and Func_type mapping as GetEquipIcon but the sprite subfolders, so a
        // change to one mapping needs the same change in the other.
        var itemconfig = Singleton<DataManager>.Instance.GetItemConfig(id);
        string src = string.Empty;
        if (itemconfig.Type == 1 && itemconfig.Func_type == 0)
        {
            src ="huanzhuang/wuqi/sprite/"+ itemconfig.Icon;
        }
        else if (itemconfig.Type == 1 && itemconfig.Func_type == 1)
        {
            src = "huanzhuang/toukui/sprite/" +itemconfig.Icon;
        }
        else if (itemconfig.Type == 1 && itemconfig.Func_type == 2)
        {
            src = "huanzhuang/yifu/sprite/" +  itemconfig.Icon;
        }
        else if (itemconfig.Type == 1 && itemconfig.Func_type == 3)
        {
            src = "huanzhuang/xianglian/sprite/" + itemconfig.Icon;
        }
        else if (itemconfig.Type == 1 && itemconfig.Func_type == 4)
        {
            src =  "huanzhuang/jiezhi/sprite/" + itemconfig.Icon;
        }
        else if (itemconfig.Type == 1 && itemconfig.Func_type == 5)
        {
            src = "huanzhuang/pifeng/sprite/" + itemconfig.Icon;
        }
        return src;
    }
    public static void SetItemIcon(UIMonoBehaviourBase mono, UITexture texture, int id)
    {
        // This overload looks up the config by id and defers to the ItemConfig version.
        SetItemIcon(mono, texture, Singleton<DataManager>.Instance.GetItemConfig(id));
    }
    public static void SetItemIcon(UIMonoBehaviourBase mono, UITexture texture, ItemConfig iconfig)
    {
        string src = iconfig.Icon;
        texture.width = iconfig.Width * 90;
        texture.height = iconfig.Height * 90;
        // Type 1 items are sized per grid cell: 80 pixels for Func_type 2 or 3, 60 for Func_type 4
        // and 70 otherwise. For example, a 2 by 3 item with Func_type 4 becomes 120 by 180.
        if (iconfig.Type == 1)
        {
            if (iconfig.Func_type == 2 || iconfig.Func_type == 3)
            {
                texture.width = 80 * (iconfig.Width);
                texture.height = 80 * (iconfig.Height);
            }
            else if (iconfig.Func_type == 4) 
            {
                texture.width = 60 * (iconfig.Width);
                texture.height = 60 * (iconfig.Height);
            }
            else
            {
                texture.width = 70 * (iconfig.Width);
                texture.height = 70 * (iconfig.Height);
            }
            // Type 1 icons load directly from the "zhuangbei/UI/" folder in Resources.
            texture.mainTexture = GetSprite("zhuangbei/UI/" + src); 
        }
        else
        {
            // All other types use 80 pixels per cell and pass the bare Icon name to
            // mono.SetUITexture to load.
            texture.width = 80 * (iconfig.Width);
            texture.height = 80 * (iconfig.Height);
            mono.SetUITexture(texture, src);
        }
    }
    public static List<Sprite> GetArmor(string str)
    {
        // LoadAll returns every Sprite at that path; they are copied into a new list, so a path
        // with no sprites yields an empty list.
        Sprite[] arr=Resources.LoadAll<Sprite>(str);
         List<Sprite> sprite = new List<Sprite>();
        for (int i=0; i <  arr.Count();i++)
        {
            sprite.Add(arr[i]);
        }
        return sprite;
    }
    /// <summary>
    /// Loads a single Sprite from Resources, or returns null if none is found at the path.
    /// </summary>
    public static Sprite GethSprite(string str)
    {
        return Resources.Load<Sprite>(str);
    }
}

/*
 * Loads a resource only after the asset bundles it depends on have loaded, using a dependency
 * table read from a file. InitDependInfo fills that table. CreateResource wraps each request in a
 * DependResource, which requests every dependency through ResourceManager, counts their
 * completions and then requests the resource itself, calling the caller's Action when it arrives.
 * ReleaseResource finds the first request with the given name and releases its dependencies and
 * then the resource.
 */
using System.Collections;using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// One request. The constructor starts loading, so creating an instance has side effects.
/// </summary>
public class DependResource
{
    public string resourceName;
    public List<string> dependList;
    public System.Action resourceBack;

    /// <summary>
    /// Dependency callbacks received so far; the main resource is requested when this reaches
    /// dependList.Count.
    /// </summary>
    int dependBackIndex = 0;
    //依赖的资源为AssetBundle
    public DependResource(string name, List<string> dependl, System.Action Back)
    {
        resourceName = name;
        dependList = dependl;
        resourceBack = Back;
        dependBackIndex = 0;
        // With no dependencies, the main resource is requested straight away.
        if (dependList.Count>0)
        {
            for (int i = 0; i < dependList.Count; i++)
            {
                ResourceManager.Instance.CreateResource(dependList[i],new AssetLoadFinish(dependBack),dependList[i]);
            }
        }
        else
        {
            CreateResource();
        }
    }
    private void dependBack(int resid, object param)
    {
        // Counts callbacks without checking which dependency answered; the main load starts after
        // as many callbacks as there are dependencies.
        dependBackIndex++;
        if (dependBackIndex >= dependList.Count)
        {
            CreateResource();
        }

    }
    private void CreateResource()
    {
        ResourceManager.Instance.CreateResource(resourceName, (resid, obj) =>
        {
            if(resourceBack!=null)
            {
                resourceBack();
            }
        });
    }
    /// <summary>
    /// Releases each dependency first, then the resource itself.
    /// </summary>
    public void ReleaseResource()
    {
        for (int i = 0; i < dependList.Count; i++)
        {
            ResourceManager.Instance.ReleaseResource(dependList[i]);
        }
        ResourceManager.Instance.ReleaseResource(resourceName);
    }
}
public class DependResourceManager : Singleton<DependResourceManager>
{
    //资源依赖表
    private Dictionary<string, List<string>> m_dependsData = new Dictionary<string, List<string>>();
    private List<DependResource> dependList = new List<DependResource>();
    //格式：资源文件名:bundle文件名1#bundle文件名2$资源文件名2:bundle文件名$资源文件名3:
    public void InitDependInfo()
    {
        // Entries are split on $, the key from its list on :, and list items on #. For example
        // a:b#c$d: gives a with [b, c] and d with an empty list. A repeated key makes
        // Dictionary.Add throw.
        string value = FileUtils.LoadStringFile(FilePath.GetDataFilePath(GlobalVariable.Resource_AssetBundle_Depends_Name));
        if (!string.IsNullOrEmpty(value))
        {
            string[] datas = value.Split('$');
            for (int i = 0; i < datas.Length; i++)
            {
                string[] keyValue = datas[i].Split(':');
                string values = null;
                if (keyValue.Length > 1)
                {
                    values = keyValue[1];
                }
                
                string[] strValues = null;
                if (!string.IsNullOrEmpty(values))
                {
                    strValues = values.Split('#');
                }
                
                List<string> list = new List<string>();
                if(strValues!=null)
                {
                    for (int j = 0; j < strValues.Length; j++)
                    {
                        list.Add(strValues[j]);
                    }
                }
                
                m_dependsData.Add(keyValue[0],list);
            }
        }
        else
        {
            Debug.LogWarning("DependResourceManager   data==null");
        }
    }
    public void CreateResource(string name, System.Action loadback)
    {
        DependResource resource;
        // Dependencies are used only when bundles are enabled and the name is in the table;
        // otherwise the resource loads on its own.
        if (ResourceManager.isUseBundle && m_dependsData.ContainsKey(name))
        {
            resource = new DependResource(name, m_dependsData[name], loadback);
        }
        else
        {
            resource = new DependResource(name, new List<string>(), loadback);
        }
        // Every call adds a new entry, even for a name that is already present.
        dependList.Add(resource);
    }
    public void ReleaseResource(string name)
    {
        // Releases and removes only the first entry with this name.
        for (int i = 0; i < dependList.Count; i++)
        {
            if (dependList[i].resourceName.Equals(name))
            {
                dependList[i].ReleaseResource();
                dependList.RemoveAt(i);
                break;
            }
        }
    }
}

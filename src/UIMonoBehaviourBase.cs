using UnityEngine;

/// <summary>
/// The behaviour on a panel's root: it wires the panel's buttons and runs its LateUpdate.
/// </summary>
public class UIMonoBehaviourBase : MonoBehaviour
{
    public System.Action LateUpdateAction;

    public void AddClick(GameObject go, VoidDelegate callback)
    {
        UIEventListener.Get(go).onClick = callback.Invoke;
    }

    public void AddPress(GameObject go, BoolDelegate callback)
    {
        UIEventListener.Get(go).onPress = callback.Invoke;
    }

    /// <summary>
    /// Loads the named texture and shows it on the UITexture once it is in.
    /// </summary>
    public void SetUITexture(UITexture texture, string name)
    {
        ResourceManager.Instance.CreateResource(name, (int resid, object param) =>
        {
            texture.mainTexture = ResourceManager.Instance.GetObjectResource(name) as Texture;
        });
    }

    void LateUpdate()
    {
        if (LateUpdateAction != null)
        {
            LateUpdateAction();
        }
    }
}

/// <summary>
/// Callback that receives one UnityEngine GameObject and returns nothing.
/// </summary>
public delegate void VoidDelegate(UnityEngine.GameObject go);

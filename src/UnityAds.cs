/*
 * An empty MonoBehaviour marked with XLua's Hotfix attribute, so its methods can be patched from
 * Lua at runtime.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class UnityAds : MonoBehaviour {
}

/*
 * Asset created from the EVVANOR menu, holding app id and key strings, each empty by default.
 */
using UnityEngine;

/// <summary>
/// 用于配置开发者个人的AB应用的信息(主要是UserInfo的Key值)
/// </summary>
[CreateAssetMenu(fileName ="AiBeiAsset",menuName ="EVVANOR/CreatAiBeiAsset")]
public class AiBeiConfig :ScriptableObject
{
    public string AppId="";
    public string PrivateKey="";
    public string PublicKey="";
}

/*
 * Holds the bundle version as one static readonly string.
 */
using UnityEngine;

// 这里记录当前的bundle使用的版本
public static class CurrentBundleVersion
{

    public static readonly string version = "1.9.11";
}

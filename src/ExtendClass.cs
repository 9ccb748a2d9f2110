/*
 * Extension helpers for Unity UI. They set colour and alpha, toggle visibility, look up a child
 * component by path, test strings for null or empty, and read, write or swap the anchored
 * positions of Graphic elements. The position helpers cast the transform to RectTransform and log
 * an error instead of throwing when the cast fails.
 */
using UnityEngine;
using UnityEngine.UI;
using Norvario.SDK;
/// <summary>
/// 扩展类
/// </summary>
public static class ExtendClass
{
    public static void SetColor(this Text Text ,int r , int g , int b , int a)
    {
        Text.color = EVVANOR.Tools.GetColor(r,g,b,a);
    }
    public static void SetActive(this Graphic componet, bool active)
    {
        if (componet.gameObject == null)
        { Debug.Log(""); }
        componet.gameObject.SetActive(active);
    }

    public static void SetAlpha(this Image obj, int value)
    {
        Color newColor = obj.color;
        // Maps a 0–255 value to Unity's 0–1 alpha, so 128 gives about 0.502. The value is not
        // clamped, so 300 gives about 1.18.
        newColor.a = (float)value / 255;
        if (value==0)
        {
            newColor.a = 0;
        }
        obj.color = newColor;
    }
    /// <summary>
    /// 获取渴求 身边的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T GetComponent<T>(this Transform obj, string path)
    {
        T t;
        // Transform.Find takes a slash-separated path relative to obj, such as "Panel/Title". A
        // missing child gives default(T), which is null for component types.
        Transform child = obj.Find(path);
        if (child != null)
        {
            t = child.gameObject.GetComponent<T>();
        }
        else
        {
            t = default(T);
        }
        return t;
    }


    public static bool IsNull(this string str)
    {
        // Only null or an empty string counts; a whitespace string such as " " returns false.
        if (str == null || str.Length <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 设置UI位置
    /// </summary>
    /// <param name="value"></param>
    /// <param name="componet"></param>
    public static void SetUIPositionAn(this Graphic componet, Vector2 vec2)
    {
        RectTransform rectTransform = componet.gameObject.transform as RectTransform;
        if (rectTransform!=null)
        {
            rectTransform.anchoredPosition = vec2;
        }
        else
        {
            Debug.LogError("Not have RectTransform");
        }
    }
    /// <summary>
    /// 获取UI位置
    /// </summary>
    /// <param name="value"></param>
    /// <param name="componet"></param>
    public static Vector2 GetUIPositionAn(this Graphic componet)
    {
        RectTransform rectTransform = componet.gameObject.transform as RectTransform;
        if (rectTransform != null)
        {
            return rectTransform.anchoredPosition;
        }
        else
        {
            Debug.LogError("Not have RectTransform");
            // Vector2.zero is also a valid position, so the result alone cannot tell a failure
            // from an element at the origin.
            return Vector2.zero;
        }
    }
    /// <summary>
    /// 交换UI位置
    /// </summary>
    /// <param name="value"></param>
    /// <param name="componet"></param>
    public static void SwapUIPositionAn(Graphic componet1, Graphic componet2)
    {
        RectTransform rectTransform1 = componet1.gameObject.transform as RectTransform;
        RectTransform rectTransform2 = componet2.gameObject.transform as RectTransform;

        // Both elements must be RectTransforms; if either is not, neither position changes.
        if (rectTransform1 != null && rectTransform2 !=null)
        {
            Vector2 temPostion = rectTransform1.anchoredPosition;
            rectTransform1.anchoredPosition = rectTransform2.anchoredPosition;
            rectTransform2.anchoredPosition = temPostion;
        }
        else
        {
            Debug.LogError("Swap Error!  Not have RectTransform");
        }
    }
 
}

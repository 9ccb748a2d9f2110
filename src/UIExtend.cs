using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides graphics of the scenes and windows, and sets texts by language id.
/// Show/Hide fade the alpha as a tween, Visiable/InVisiable set it at once; the optional bool sets
/// raycastTarget, and without it raycastTarget stays as it is.
/// </summary>
public static class UIExtend
{
    private const float FadeTime = 0.5f;

    public static Tweener Show(this Graphic Target)
    {
        return Target.DOFade(1, FadeTime);
    }

    public static Tweener Show(this Graphic Target, bool RaycastTarget)
    {
        Target.raycastTarget = RaycastTarget;
        return Target.Show();
    }

    public static Tweener Hide(this Graphic Target)
    {
        return Target.DOFade(0, FadeTime);
    }

    public static Tweener Hide(this Graphic Target, bool RaycastTarget)
    {
        Target.raycastTarget = RaycastTarget;
        return Target.Hide();
    }

    public static void Visiable(this Graphic Target)
    {
        SetAlpha(Target, 1);
    }

    public static void Visiable(this Graphic Target, bool RaycastTarget)
    {
        Target.raycastTarget = RaycastTarget;
        SetAlpha(Target, 1);
    }

    public static void InVisiable(this Graphic Target)
    {
        SetAlpha(Target, 0);
    }

    public static void InVisiable(this Graphic Target, bool RaycastTarget)
    {
        Target.raycastTarget = RaycastTarget;
        SetAlpha(Target, 0);
    }

    private static void SetAlpha(Graphic Target, float Alpha)
    {
        Color color = Target.color;
        color.a = Alpha;
        Target.color = color;
    }

    public static void SetText(this Text Target, TextID Id)
    {
        Target.SetText(((int)Id).ToString());
    }

    public static void SetText(this Text Target, string Key)
    {
        Target.text = LanguageManager.Instance.GetText(Key);
    }
}

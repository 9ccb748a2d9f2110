/// <summary>
/// One member for each window class; the name is also the window's prefab name.
/// </summary>
public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Common,
    Window_Store,
    Window_Setting,
    Window_CW,
    Window_Tips,
    Window_AlreadyBuyTip,
    Window_Chat,
    Window_Anim,
    Window_GiftKey,
    Window_Link,
    Window_Pause,
    Window_Aprise,
}

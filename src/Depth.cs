/// <summary>
/// Drawing layer of a window: WindowManager keeps windows of a higher depth above the lower ones.
/// No member is named by the code; a window's view may give a number.
/// </summary>
public enum Depth
{
}

/// <summary>
/// The five missions by index; the name is the save file's name and the mission prefab's name.
/// Only 0..4 are members: Window_Common turns 150..154 into the title's language id by ToString().
/// </summary>
public enum MissionName
{
    Mission1 = 0,
    Mission2 = 1,
    Mission4 = 2,
    Mission3 = 3,
    Mission5 = 4,
}

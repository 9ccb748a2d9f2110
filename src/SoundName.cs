/// <summary>
/// Sound clips by name.
/// </summary>
public enum SoundName
{
    bgm1,
    bgm2,
    bgm3,
    bgm4,
    bgm5,
    button,
    pickup,
}

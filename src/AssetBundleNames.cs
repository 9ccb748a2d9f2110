/// <summary>
/// Every bundle the game loads at start; each name is a bundle folder under StreamingAssets.
/// </summary>
public enum AssetBundleNames
{
    prefabs,
    gamedatas,
    textures,
}

/// <summary>
/// Called with the asset when an asynchronous asset load finishes.
/// </summary>
public delegate void LoadFinishCallBack(UnityEngine.Object asset);

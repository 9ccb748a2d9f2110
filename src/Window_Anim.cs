/*
 * Plays a named animation prefab from the prefabs bundle as a child of this window and closes
 * Window_Common; Close destroys every child and reopens Window_Common.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Anim:WindowBase
{
    public void OpenAnim(string AnimName)
    {
        var anim = Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, AnimName));
        Transform animTrans = anim.transform;
        animTrans.SetParent(GetComponent<RectTransform>());
        animTrans.localScale = Vector3.one;


		WindowManager.Instance.CloseWindow(WindowName.Window_Common);
    }
    public override void Close()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays stable through this
            // loop.
            Destroy(transform.GetChild(i).gameObject);
        }
		WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common);
        base.Close();
    }

}

/*
 * Base behaviour for a UI window: Init records its name, Open shows it and moves it last among its
 * siblings, and Close hides it.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public Depth m_Depth;
    public WindowName m_WindowName { get; private set; }

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    public virtual void Open()
    {
        if (!gameObject.activeInHierarchy)
            gameObject.SetActive(true);
        // Moving it last draws it above sibling UI under the same parent.
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        if (gameObject.activeInHierarchy)
            gameObject.SetActive(false);
    }

    public void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Close();
    }
}

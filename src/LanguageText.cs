/*
 * Keeps a Text component showing the entry for m_LanguageKey, refreshing on start, on every enable
 * and on each RefreshLanguage notification.
 */
using Norvario.SDK;
using UI.Dates;
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
    public string m_LanguageKey;

    private Text m_Text;

	private void Start()
	{
		NotificationCenter.Instance.addObserver(Refresh, this, NotificationName.RefreshLanguage);
		m_Text = gameObject.GetComponent<Text>();
		Refresh(null);
	}

	private void OnEnable()
	{
		Refresh(null);
	}

	private void Refresh(object obj)
	{
		// Unity runs OnEnable before Start has fetched the Text, so this check skips that first
		// call.
		if(m_Text != null)
		{
			m_Text.SetText(m_LanguageKey);
		}
	}

	private void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this);
	}
}

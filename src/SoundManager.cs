using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, from the clips named by SoundName in the art bundle.
/// Nothing plays while the sound setting (GameDataManager.IsOpenSound) is off.
/// </summary>
public class SoundManager
{
    private static SoundManager m_Instance;
    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new SoundManager();
            return m_Instance;
        }
    }

    public AudioSource m_ASBGM;
    public AudioSource m_ASEffect;

    public void Init()
    {
        if (m_ASBGM != null)
            return;
        GameObject go = new GameObject("SoundManager");
        Object.DontDestroyOnLoad(go);
        m_ASBGM = go.AddComponent<AudioSource>();
        m_ASBGM.loop = true;
        m_ASEffect = go.AddComponent<AudioSource>();
    }

    public void PlayBGM(SoundName Name)
    {
        m_ASBGM.clip = GetClip(Name);
        PlayBGM();
    }

    /// <summary>
    /// Plays the music set last, if the sound is on.
    /// </summary>
    public void PlayBGM()
    {
        if (GameDataManager.IsOpenSound && m_ASBGM.clip != null)
            m_ASBGM.Play();
    }

    public void PauseBGM()
    {
        m_ASBGM.Pause();
    }

    public void PlayEffect(SoundName Name)
    {
        if (GameDataManager.IsOpenSound)
            m_ASEffect.PlayOneShot(GetClip(Name));
    }

    private AudioClip GetClip(SoundName Name)
    {
        return AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.textures, Name.ToString());
    }
}

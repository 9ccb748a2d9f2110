/*
 * Plays a sprite list as a frame animation on the object's Image, either forwards or back and
 * forth, after an optional delay with the image hidden. When it finishes, it disables, destroys or
 * leaves the object as m_EndType says. Play starts the coroutine by its name so that Stop can end
 * it by the same name, and OnEnable calls Play when m_PlayOnEnable is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayFrameBySprites : MonoBehaviour
{
    private Image m_MyImage;
    public Sprite[] m_SpriteList;
    public PlayFrameType m_PlayType;
    public PlayFrameEndType m_EndType;
    public bool m_PlayOnEnable = true;
    /// <summary>
    /// Counted down to 0, once per pass or bounce; a negative value never reaches 0, so -1 loops
    /// forever, and 0 goes straight to End.
    /// </summary>
    public int m_RepeatTime = -1;

    [Range(0, 1f)]
    public float m_PlaySpd;

    public float m_Delay;

    void OnEnable()
    {
        if (m_PlayOnEnable)
        {
            Play();
        }
    }


    public void Play()
    {
        // The Image is fetched on first play, so it stays null until Play runs.
        if (m_MyImage == null)
        {
            m_MyImage = GetComponent<Image>();
        }
        StartCoroutine("AnimStart");
    }

    public void Stop()
    {
        StopCoroutine("AnimStart");
        // A stop during the start delay shows the image again.
        if (m_MyImage != null) m_MyImage.enabled = true;
    }

    void End()
    {
        switch (m_EndType)
        {
            case PlayFrameEndType.Nothing:
                break;
            case PlayFrameEndType.Disable:
                gameObject.SetActive(false);
                break;
            case PlayFrameEndType.Destroy:
                Destroy(gameObject);
                break;
            default:
                break;

        }
    }

    IEnumerator AnimStart()
    {
        if (m_Delay > 0)
        {
            m_MyImage.enabled = false;
            yield return new WaitForSeconds(m_Delay);
            m_MyImage.enabled = true;
        }
        switch (m_PlayType)
        {
            case PlayFrameType.Forward:
                for (int time = m_RepeatTime; time != 0; time--)
                {
                    for (int frame = 0; frame < m_SpriteList.Length; frame++)
                    {
                        m_MyImage.sprite = m_SpriteList[frame];
                        yield return new WaitForSeconds(m_PlaySpd);
                    }
                }
                End();
                break;
            case PlayFrameType.PingPong:
                int direction = 1;
                int repeatsLeft = m_RepeatTime;
                for (int frame = 0; repeatsLeft != 0;)
                {
                    m_MyImage.sprite = m_SpriteList[frame];
                    // Example with 4 frames: shows 0, 1, 2, 3; frame becomes 4, direction flips to
                    // -1 and frame becomes 2, so 2, 1, 0 follow; then -1 flips back to 1, and each
                    // flip uses one repeat.
                    frame += direction;
                    if(frame > m_SpriteList.Length - 1 || frame < 0)
                    {
                        direction = -direction;
                        // Steps back two because the end frame was already shown; a single frame
                        // stays on frame 0.
                        frame = m_SpriteList.Length > 1 ? frame + 2 * direction : 0;
                        repeatsLeft -- ;
                    }
                    
                    yield return new WaitForSeconds(m_PlaySpd);
                }
                End();
                break;
            default:
                End();
                break;

        }

    }
}

public enum PlayFrameType
{
    Forward,
    PingPong
}

public enum PlayFrameEndType
{
    Nothing,
    Disable,
    Destroy
}

/*
 * Starts an async scene load when constructed and exposes it for polling or yielding through
 * LoadOperationBase. An optional action runs once the scene load reports done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelOperation : LoadOperationBase
{
    protected AsyncOperation m_Request;
    protected System.Action m_CallBack;

    public LoadLevelOperation(string LevelName, LoadSceneMode LoadMode, System.Action CallBack)
    {
        // The scene load starts here, not on the first poll.
        m_Request = SceneManager.LoadSceneAsync(LevelName, LoadMode);
        m_CallBack = CallBack;
    }

    public override float GetPrograss()
    {
        return m_Request.progress;
    }

    public override bool IsDown()
    {
        if (m_Request.isDone)
        {
            if (m_CallBack != null)
            {
                m_CallBack();
            }
            return true;
        }
        return false;
    }
}

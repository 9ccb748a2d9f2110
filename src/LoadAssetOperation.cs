/*
 * Wraps Unity async requests as IEnumerator objects that a coroutine can yield on. MoveNext keeps
 * returning true until IsDown reports completion, and Current gives the progress.
 * LoadAssetOperation adapts an AssetBundleRequest and hands the loaded asset to an optional
 * callback once the request finishes.
 */
using UnityEngine;

public abstract class LoadOperationBase : System.Collections.IEnumerator
{
    public abstract bool IsDown();
    public abstract float GetPrograss();

    public object Current
    {
        get
        {
            return GetPrograss();
        }
    }

    public virtual bool MoveNext()
    {
        return !IsDown();
    }

    public virtual void Reset() { }
}

public abstract class LoadAssetOperationBase :
    LoadOperationBase
{
    public abstract T GetAsset<T>() where T : Object;
}

public partial class LoadAssetOperation : LoadAssetOperationBase
{
    protected AssetBundleRequest m_Request;
    protected LoadFinishCallBack m_CallBack;

    public LoadAssetOperation(AssetBundleRequest Request)
    {
        m_Request = Request;
    }

    public LoadAssetOperation(AssetBundleRequest Request,LoadFinishCallBack CallBack)
    {
        m_Request = Request;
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
                // The callback receives the untyped asset. GetAsset casts with as, so a type
                // mismatch gives null.
                m_CallBack(m_Request.asset);
            }
            return true;
        }
        return false;
    }

    public override T GetAsset<T>()
    {
        return m_Request.asset as T;
    }
}

/*
 * Runs HTTP GET requests as coroutines on a component that is added to the GameManager object the
 * first time it is needed. Each request polls its WWW object every frame until it finishes,
 * reports an error or passes ten seconds, then calls back. The plain form hands over the response
 * text. The generic form decodes a Base64 body to UTF-8 JSON and parses it into T, and on failure
 * can hand over a default object and retry.
 */
using System.Collections;
using System.Text;
using System;
using UnityEngine;

/// <summary>
/// 网络请求管理类
/// </summary>

public class HttpRequestManager : MonoBehaviour
{
    private static HttpRequestManager m_Instance;
    public static HttpRequestManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Needs GameManager.Instance to exist; the component is created on first use.
                m_Instance = GameManager.Instance.gameObject.AddComponent<HttpRequestManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 唯一的对外请求接口
    /// </summary>
    public void Request(string URL, Action<string> FinishCallBack = null,
        bool FailedDefaultInit = false, bool FailedRequest = false)
    {
        StartCoroutine(RequestCoroutine(URL, FinishCallBack, FailedDefaultInit, FailedRequest));
    }

    /// <summary>
    /// 服务器返回数据处理部分（协程）
    /// </summary>
    private IEnumerator RequestCoroutine(string url, Action<string> finishCallBack,
        bool FailedDefaultInit, bool FailedRequest)
    {
        float _Timer = 0;//计时部分
        string _Error = string.Empty;
        // The request is disposed when this coroutine ends, after a timeout too.
        using var _Request = new WWW(url);
        while (true)
        {
            _Error = _Request.error;
            // Time.deltaTime is scaled, so GameTimeScale changes how quickly this ten-second limit
            // is reached.
            _Timer += Time.deltaTime;
            if (_Request.isDone || !string.IsNullOrEmpty(_Error))
            {
                break;
            }
            if (_Timer > 10)
            {
                _Error = "OverTime!";
                break;
            }
            yield return 0;
        }
        if (_Request.isDone && string.IsNullOrEmpty(_Error))
        {
            if (finishCallBack != null)
            {
                finishCallBack(_Request.text);
            }
        }
        else
        {
            Debug.Log("Request Server Failled : " + _Error + " url:" + url);
            // On failure the callback runs only when FailedDefaultInit is set, and it receives the
            // error text, such as "OverTime!", in place of a response.
            if (FailedDefaultInit)
            {
                if (finishCallBack != null)
                {
                    finishCallBack(_Error);
                }
            }
        }

    }
    #region Json
    /// <summary>
    /// 唯一的对外Json数据请求接口
    /// </summary>
    public void Request<T>(string URL, Action<T> FinishCallBack = null,
        bool FailedDefaultInit = true, bool FailedRequest = true)
    {
        StartCoroutine(RequestCoroutine<T>(URL, FinishCallBack, FailedDefaultInit, FailedRequest));
    }

    /// <summary>
    /// 服务器返回Json数据处理部分（协程）
    /// </summary>
    private IEnumerator RequestCoroutine<T>(string url, Action<T> finishCallBack,
        bool FailedDefaultInit, bool FailedRequest)
    {
        float _Timer = 0;//计时部分
        string _Error = string.Empty;
        using var _Request = new WWW(url);
        while (true)
        {
            _Error = _Request.error;
            _Timer += Time.deltaTime;
            if (_Request.isDone || !string.IsNullOrEmpty(_Error))
            {
                break;
            }
            if (_Timer > 10)
            {
                _Error = "OverTime!";
                break;
            }
            yield return 0;
        }
        if (_Request.isDone && string.IsNullOrEmpty(_Error))
        {
            // The body must be Base64 text; it is decoded to UTF-8 JSON before JsonUtility builds
            // T.
            byte[] _ByteArray = Convert.FromBase64String(_Request.text);
            string _Json = Encoding.UTF8.GetString(_ByteArray);
            Debug.Log(string.Format("Receive:{0}", _Json));
            T _Info = JsonUtility.FromJson<T>(_Json);
            if (finishCallBack != null)
            {
                finishCallBack(_Info);
            }
        }
        else
        {
            Debug.LogError("Request Server Failled : " + _Error);
            if (FailedDefaultInit)
            {
                Type _Type = typeof(T);
                // Builds T through its public parameterless constructor, so the caller gets an
                // empty object instead of nothing.
                var _Temp = (T)_Type.Assembly.CreateInstance(_Type.FullName);
                if (finishCallBack != null)
                {
                    finishCallBack(_Temp);
                }
            }
            if (FailedRequest)
            {
                // Starts a new coroutine with the same arguments, so each later failure again
                // hands over a default object before the next attempt.
                Request(url, finishCallBack, FailedDefaultInit, FailedRequest);
            }
        }
    }
    #endregion
}

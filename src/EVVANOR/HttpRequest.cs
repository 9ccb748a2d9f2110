/*
 * Provides a persistent MonoBehaviour, created by its static constructor, that fetches a URL with
 * WWW inside a coroutine and reports success or failure through a callback. The coroutine polls
 * once per frame until the request finishes, reports an error, or 10 seconds pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EVVANOR
{
    /// <summary>
    /// 网络请求
    /// </summary>
    public class HttpRequest : MonoBehaviour
    {

        public static HttpRequest Instance;
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static HttpRequest()
        {
            try
            {
                //  静态构造函数中需要一个普通的对象和组件
                //  过早的访问Instance会导致在awake没有初始化之前使用
                GameObject go = new GameObject("EvvaNor_HttpRequest");
                Instance = go.AddComponent<HttpRequest>();
                // Kept across scene loads so pending requests survive a scene change.
                DontDestroyOnLoad(go);
            }
            catch (UnityException ex)
            {
                Debug.LogWarning("It looks like you have the HttpRequestManager on a GameObject in your scene. Please remove the script from your scene.");
            }


        }


        /// <summary>
        /// The callback may be null. It runs on the main thread after the request ends, with true
        /// only for a finished request without an error.
        /// </summary>
        public void Request( string URL , Action<bool,WWW> FinishCallBack = null)
        {
            StartCoroutine(RequestCoroutine(URL , FinishCallBack));
        }

        IEnumerator RequestCoroutine(string url, Action<bool, WWW> finishCallBack)
        {

            float timer = 0f;
            string remindErrorStr = string.Empty;

            WWW request = new WWW(url);
            while (true)
            {
                remindErrorStr = request.error;
                // The timeout counts Time.deltaTime, which is scaled game time, so the timer runs
                // slower or stops when Time.timeScale is reduced.
                timer += Time.deltaTime;
                if (request.isDone || !string.IsNullOrEmpty(remindErrorStr))
                    break;
                if (timer > 10f)
                {
                    // On timeout the callback gets false and the request object, whose download
                    // has not finished.
                    remindErrorStr = "OverTime!";
                    break;
                }
                yield return 0;
            }
            if (request.isDone && string.IsNullOrEmpty(remindErrorStr))
            {
                if (finishCallBack != null)
                    finishCallBack(true, request);
            }
            else
            {
                if (finishCallBack != null)
                    finishCallBack(false, request);

            }
        }


    }

   

}

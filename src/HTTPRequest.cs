using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// Request.
/// </summary>
[System.Serializable]
public class HTTPRequest
{
    public RequestStatus Status;
    public RequestType RequestFileType;
    public WWW www;
    public string error;
    public float mTimeOut = 5.0f;
    public const float m_RetryWait = 0.5f;
    public int mRetryCount = 30;

    public void SetTimeOut(float timeout)
    {
        this.mTimeOut = timeout;
    }

    /// <summary>
    /// Abort this instance.
    /// </summary>
    public void Abort()
    {
        // The request's coroutine stops at its next check; a request not yet made has no handle.
        this.Status = RequestStatus.ERROR_FATAL;
        if (this.www != null)
            this.www.Dispose();
    }

    public IEnumerator Request<T>(string URL, int retryCount, object postData, WWWProgressChanged wwwProgressChanged, WWWResponce wwwResponce, WWWJSONResponce<T> wwwJsonResponce, WWWFailed wwwFailed) where T : new()
    {
        bool isCache = false;
        this.Status = RequestStatus.INIT;
        float time = 0;
        float progress = 0;

        //create post data if needed
        WWWForm wwwForm = CreateRequestFormData(postData);

        do
        {
            this.Status = RequestStatus.CONNECTING;
            progress = 0;

            //Create Request Header
            Hashtable requestHeaders = new Hashtable();
            requestHeaders.Add("Cookie", CookieManager.GetCookie());

            if (URL.Contains(".unity3d"))
            {
                while (Caching.ready == false)
                {
                    yield return null;
                }
                this.www = new WWW(URL, null, requestHeaders);
                RequestFileType = RequestType.ASSETBUNDLE;
            }
            else
            {
                if (URL.Contains(".jpg") || URL.Contains(".png"))
                {
                    if (ImageCache.URLisCached(URL))
                    {
                        URL = ImageCache.URLToFileUrl(URL);
                        isCache = true;
                    }
                    RequestFileType = RequestType.IMAGE;
                }
                else
                {
                    RequestFileType = RequestType.GENERAL;
                }
                if (wwwForm == null)
                {
                    this.www = new WWW(URL, null, requestHeaders);
                }
                else
                {
                    this.www = new WWW(URL, wwwForm.data, requestHeaders);
                }

            }
            // Debug
            Debug.Log("URL:" + URL + " LEFT TRY:" + retryCount);

            if (wwwProgressChanged != null)
            {
                wwwProgressChanged(0);
            }

            while (this.www.isDone == false &&
                    this.www.error == null &&
                    this.Status == RequestStatus.CONNECTING)
            {
                if (this.www.progress != progress)
                {
                    time = 0;
                    progress = this.www.progress;

                    if (wwwProgressChanged != null)
                    {
                        wwwProgressChanged(progress);
                    }
                }
                else
                {
                    time += Time.deltaTime;
                }

                if (time > this.mTimeOut)
                {
                    this.Status = RequestStatus.TIMEOUT;
                }

                yield return new WaitForEndOfFrame();
            }
            // Aborted
            if (this.Status == RequestStatus.ERROR_FATAL)
                yield break;

            if (string.IsNullOrEmpty(www.error) == false || this.Status == RequestStatus.TIMEOUT)
            {
                if (wwwProgressChanged != null)
                {
                    wwwProgressChanged(progress);
                }

                if ((string.IsNullOrEmpty(www.error) == false) && (www.assetBundle != null))
                {
                    wwwResponce(www, www.bytes);
                    yield break;

                }

                // Error
                string errorMessage = string.Empty;
                if (this.Status == RequestStatus.TIMEOUT)
                {
                    // TIMEOUT

                    errorMessage = "timeout";

                    yield return new WaitForSeconds(m_RetryWait);
                }
                else
                {
                    if (www.error.Contains("404") ||
                        www.error.Contains("403") ||
                        www.error.Contains("500"))
                    {
                        if (wwwFailed != null)
                        {
                            wwwFailed(www.error);
                        }
                        this.error = www.error;
                        this.Status = RequestStatus.ERROR_FATAL;
                        this.www.Dispose();
                        yield break;
                    }
                    else
                    {
                        // UNKNOWN
                        errorMessage = www.error;
                        this.Status = RequestStatus.ERROR_UNKNOWN;
                        yield return new WaitForSeconds(m_RetryWait);

                    }
                }
                //失敗のとき、同じURLに接続してくるので、ハンドル開放しないとリクエストが通らない
                this.www.Dispose();
                if (retryCount == 0)
                {

                    if (wwwFailed != null)
                    {
                        this.error = errorMessage;

                        wwwFailed(errorMessage);
                    }
                    yield break;
                }
            }
            else
            {
                // Done
                this.Status = RequestStatus.DONE;

                if (wwwProgressChanged != null)
                {
                    wwwProgressChanged(1);
                }


                if (www.responseHeaders.ContainsKey("SET-COOKIE"))
                {
                    if (Singleton<CookieManager>.I.IsValidCookie(www.responseHeaders["SET-COOKIE"]))
                    {
                        CookieManager.SetCookie(www.responseHeaders["SET-COOKIE"]);
                    }
                }
                if (this.RequestFileType == RequestType.IMAGE && !isCache)
                {
                    Debug.Log(www.bytes);
                    ImageCache.writeCache(URL, www.bytes, null);
                }
                if (wwwResponce != null)
                {
                    wwwResponce(www, www.bytes);
                }
                else if (wwwJsonResponce != null)
                {
#if !UNITY_WEBPLAYER
                    string responceJSON = www.text;
#else
 string responceJSON=www.text;
#endif
                    if (responceJSON == "[]")
                    {
                        T data = new T();
                        wwwJsonResponce(www, data);
                    }
                    else
                    {
                        T data = JSONSerializer.Deserialize<T>(responceJSON);
                        wwwJsonResponce(www, data);
                    }
                }

                break;
            }
        } while (retryCount-- > 0);
    }

    public WWWForm CreateRequestFormData(object postData)
    {
        if (postData == null)
        {
            return null;
        }

        WWWForm wwwForm = new WWWForm();

        if (postData is Hashtable)
        {
            foreach (DictionaryEntry item in (Hashtable)postData)
            {
                wwwForm.AddField(item.Key.ToString(), System.Convert.ToString(item.Value));
            }
        }
        else
        {
            FieldInfo[] fields = (postData.GetType()).GetFields();

            foreach (FieldInfo field in fields)
            {
                wwwForm.AddField(field.Name, System.Convert.ToString(field.GetValue(postData)));
            }
        }

        return wwwForm;
    }

    /// <summary>
    /// Dirty Fix for OOM
    /// </summary>
    public void ToDestroy()
    {
        this.www.Dispose();
        this.www = null;
    }

    public float getProgerssValue()
    {
        if (www != null && !www.isDone && www.error == null)
            return www.progress;
        return 0;
    }
}

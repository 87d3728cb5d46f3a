using UnityEngine;
using System.Text.RegularExpressions;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class HTTP : Singleton<HTTP>
{
    public HTTP_HOST HttpHostType;

    string[] m_HostList = new string[]{
        "localhost:8110",
        "test.game.example", // TEST
        "stg.game.example", // STG

        "game.example", // PRODUCTION
        "stg.game.example", // PRODUCTIONUS
        "a.game.example",// prod_wm
        "rc.game.example", // RC
        "rc2.game.example", // RC2
        "stg2.game.example", // stg_wm
    };

    string[]   m_AssetHostList = new string[]{
        "localhost:8110",
        "test.game.example", // TEST
        "stg.game.example", // STG


        "i.game.example", // PRODUCTION
        "stg.game.example", // PRODUCTIONUS
        "i.game.example",// prod_wm
        "rc.game.example", // RC
        "rc2.game.example", // RC2
        "stg2.game.example", // stg_wm
    };

    Dictionary<string, string> m_RoutingRules = new Dictionary<string, string> {
        {"^" + "BGM", "sound/bgm"},
        { "^" + "SE", "sound/se"},
        { "^" + "JIN", "sound/jingle"}
    };

    public WWWFatalHandler wwwFatalHandler;
    public float TimeOut = 5.0f;
    public int TryCount = 5;

    public string HostName = string.Empty;
    public string Prefix = string.Empty;
    public string AssetHostName = string.Empty;
    public string AssetPrefix = "/assets";

    public List<HTTPRequest> RequestList = new List<HTTPRequest>();
    public List<HTTPRequest> MultiRequestList = new List<HTTPRequest>();
    List<Coroutine> m_MultiRoutineList = new List<Coroutine>();

    protected override void Initialize()
    {
    }

    public void Start()
    {
        this.HostName = m_HostList[(int)HttpHostType];
        this.AssetHostName = m_AssetHostList[(int)HttpHostType];
        HTTP.SetTimeOut(TimeOut);
    }

    public static void SetTimeOut(float timeout)
    {
        HTTP.GetInstance().TimeOut = timeout;
    }

    void m_Request(string URL, object postData, WWWProgressChanged wwwProgressChanged, WWWResponce wwwResponce, WWWFailed wwwFailed)
    {
        HTTPRequest request = new HTTPRequest();
        request.SetTimeOut(HTTP.GetInstance().TimeOut);
        this.StartCoroutine(request.Request<object>(URL,
            10,
            postData,
            wwwProgressChanged,
            wwwResponce,
            null,
            wwwFailed));
        RequestList.Add(request);
        StartCoroutine(CheckNodeStatus());
    }

    public static void Request(string URL, object postData, WWWProgressChanged wwwProgressChanged, WWWResponce wwwResponce, WWWFailed wwwFailed)
    {
        HTTP.GetInstance().m_Request(URL, postData, wwwProgressChanged, wwwResponce, wwwFailed);
    }

    void m_RequestJson<T>(string apiName, bool isSecure, object postData, WWWProgressChanged wwwProgressChanged, WWWJSONResponce<T> wwwJSONResponce, WWWFailed wwwFailed) where T : new()
    {
        HTTPRequest request = new HTTPRequest();
        string URL = HTTP.CreateURL(isSecure, apiName);
        request.SetTimeOut(HTTP.GetInstance().TimeOut);

        this.StartCoroutine(request.Request<T>(URL,
            10,
            postData,
            wwwProgressChanged,
            null,
            wwwJSONResponce,
            wwwFailed));
        RequestList.Add(request);
        StartCoroutine(CheckNodeStatus());

    }

    public static void RequestJson<T>(string URL, bool isSecure, object postData, WWWProgressChanged wwwProgressChanged, WWWJSONResponce<T> wwwJSONResponce, WWWFailed wwwFailed) where T : new()
    {
        HTTP.GetInstance().m_RequestJson<T>(URL, isSecure, postData, wwwProgressChanged, wwwJSONResponce, wwwFailed);
    }

    void m_RequestAssetBundles(List<string> URLList, WWWRequestIndexChanged wwwRequestIndexChanged, WWWMultiRequestProgress wwwMultiRequestProgress, WWWAllRequestCompleted wwwAllRequestCompleted, float timeOut)
    {
        foreach (string URL in URLList)
        {
            HTTPRequest req = new HTTPRequest();

            m_MultiRoutineList.Add(HTTP.GetInstance().StartCoroutine(req.Request<object>(URL, HTTP.GetInstance().TryCount, null, null, null, null, null)));
            MultiRequestList.Add(req);
        }
        m_MultiRoutineList.Add(HTTP.GetInstance().StartCoroutine(CheckMultiRequestStatus(wwwRequestIndexChanged, wwwMultiRequestProgress, wwwAllRequestCompleted)));
    }

    public static void RequestAssetBundles2(List<string> URLList, WWWRequestIndexChanged wwwRequestIndexChanged, WWWMultiRequestProgress wwwMultiRequestProgress, WWWAllRequestCompleted wwwAllRequestCompleted, float timeOut)
    {
        HTTP.GetInstance().m_RequestAssetBundles(URLList, wwwRequestIndexChanged, wwwMultiRequestProgress, wwwAllRequestCompleted, timeOut);
    }



    public float ListSum(ref List<HTTPRequest> list)
    {
        float sum = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {

                sum += list[i].getProgerssValue();
            }
        }

        return sum;
    }

    IEnumerator CheckNodeStatus()
    {
        while (RequestList.Count > 0)
        {
            RequestList.RemoveAll(r => r.Status == RequestStatus.DONE);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator CheckMultiRequestStatus(WWWRequestIndexChanged requestChanged, WWWMultiRequestProgress progressChanged, WWWAllRequestCompleted completed)
    {

        float totalProgress = 0;
        List<WWW> succeededWWWs = new List<WWW>();
        ErrorCode errorCode = ErrorCode.NON_ERROR;

        while (MultiRequestList.Count > 0)
        {
            // Error状態が1つでもあった場合は即打ち止めにする
            if (MultiRequestList.Any(r => r.Status == RequestStatus.ERROR_FATAL))
            {
                this.StopMultiRequests();
                MultiRequestList.Clear();
                errorCode = ErrorCode.ERROR_FATAL;
                break;
            }
            if (MultiRequestList.Any(r => r.Status == RequestStatus.ERROR_UNKNOWN))
            {
                this.StopMultiRequests();
                MultiRequestList.Clear();
                errorCode = ErrorCode.ERROR_UNKNOWN;
                break;
            }

            if (progressChanged != null)
            {
                try
                {
                    totalProgress = 0;
                    for (int j = 0; j < MultiRequestList.Count; ++j)
                    {
                        if (MultiRequestList[j] != null && MultiRequestList[j].www != null)
                        {
                            totalProgress += MultiRequestList[j].www.progress;
                        }
                        else
                        {
                            ++totalProgress;
                        }
                    }
                    progressChanged(totalProgress / MultiRequestList.Count);
                }
                catch (Exception e)
                {
                    Debug.LogError("CheckMultiRequestStatus " + e);
                    this.StopMultiRequests();
                    MultiRequestList.Clear();
                    errorCode = ErrorCode.ERROR_UNKNOWN;
                    break;
                }
            }

            HTTPRequest succeededRequest = MultiRequestList.FirstOrDefault(r => r.Status == RequestStatus.DONE);
            if (succeededRequest != null)
            {
                succeededWWWs.Add(succeededRequest.www);
                MultiRequestList.Remove(succeededRequest);

                if (requestChanged != null)
                    requestChanged(succeededWWWs.Count);

                if (MultiRequestList.Count <= 0)
                    break;
            }
            yield return new WaitForEndOfFrame();
        }


        if (progressChanged != null)
        {
            progressChanged(totalProgress);
        }

        if (completed != null)
        {
            completed(succeededWWWs, errorCode);
        }
    }

    // Stops the asset bundle batches alone: an API request running beside them goes on to its answer or failure.
    void StopMultiRequests()
    {
        foreach (Coroutine routine in m_MultiRoutineList)
            this.StopCoroutine(routine);
        m_MultiRoutineList.Clear();
    }

    public static string CreateHost(bool isSecure)
    {

        string protocol = isSecure ? "https://" : "http://";
        return protocol + HTTP.GetInstance().HostName;
    }
    public static string CreateURL(bool isSecure, string apiName)
    {
        if (apiName.StartsWith("file:"))
            return apiName;
        if (apiName.StartsWith("http:"))
            return apiName;

        return CreateHost(isSecure) + HTTP.GetInstance().Prefix + apiName;
    }
    public static string CreateNonAjaxURL(bool isSecure, string pageName)
    {
        if (pageName.StartsWith("file:"))
            return pageName;
        if (pageName.StartsWith("http:"))
            return pageName;

        return CreateHost(isSecure) + pageName;
    }

    public static string CreateAssetBundleURL(string assetName, float version)
    {
        string extension = ".android";
        string typename = string.Empty;
        foreach (string key in HTTP.GetInstance().m_RoutingRules.Keys)
        {
            if (Regex.Match(assetName, key).Success)
            {
                typename = HTTP.GetInstance().m_RoutingRules[key];
                break;
            }
        }

        if (string.IsNullOrEmpty(typename))
        {
            
            return AssetBundleBasePath + "/" + assetName + extension + ".unity3d" + "?v=" + version;
        }
        return AssetBundleBasePath + "/"+typename+"/" + assetName + extension + ".unity3d"+"?v="+version;
    }

    //ファイルからロードするときのURLを作成
    public static string CreateStreamURL(string assetName, float version)
    {
        string extension = ".android";
        string typename = string.Empty;
        foreach (string key in HTTP.GetInstance().m_RoutingRules.Keys)
        {
            if (Regex.Match(assetName, key).Success)
            {
                typename = HTTP.GetInstance().m_RoutingRules[key];
                break;
            }
        }

        if (string.IsNullOrEmpty(typename))
        {

            return StreamBasePath + "/" + assetName + extension + ".unity3d";
        }
        return StreamBasePath + "/" + typename + "/" + assetName + extension + ".unity3d";
    }


    public static string Unity_Version
    {
        get
        {
#if UNITY_4_2
            return "4.2";
#elif UNITY_4_6
			return "4.6";
#else
            return "4.5";
#endif
        }
    }

    private static string AssetBundleBasePath
    {
        get
        {
            if (HTTP.GetInstance().HttpHostType == HTTP_HOST.STG ||
                HTTP.GetInstance().HttpHostType == HTTP_HOST.STG_US ||
                HTTP.GetInstance().HttpHostType == HTTP_HOST.LOCAL)
            {
                return "http://" + HTTP.GetInstance().AssetHostName + HTTP.GetInstance().AssetPrefix + "/dev/" + HTTP.Unity_Version;
            }
            else
            {
                return "http://" + HTTP.GetInstance().AssetHostName + HTTP.GetInstance().AssetPrefix + "/" + HTTP.Unity_Version;
            }
        }
    }
    private static string StreamBasePath
    {
        get
        {
            Debug.Log(ResourceManager.GetStreamingDirectory() + HTTP.Unity_Version);
            return ResourceManager.GetStreamingDirectory() + HTTP.Unity_Version;
        }

    }
    public static string CreateAssetImageURL(string assetName)
    {
        string typename = string.Empty;
        foreach (string key in HTTP.GetInstance().m_RoutingRules.Keys)
        {
            if (Regex.Match(assetName, key).Success)
            {
                typename = HTTP.GetInstance().m_RoutingRules[key];
                break;
            }
        }
        return "http://" + HTTP.GetInstance().AssetHostName + "/images/" + typename + "/" + assetName + ".png";
    }
    public static string URLToAssetBundleName(string assetURL)
    {
        string plat_ext = _GetPlatformExtension();
        Uri uri = new Uri(assetURL);
        Debug.Log(uri.Segments[uri.Segments.Length - 1].Replace(plat_ext + ".unity3d", string.Empty));
        return uri.Segments[uri.Segments.Length - 1].Replace(plat_ext + ".unity3d", string.Empty);
    }
    private static string _GetPlatformExtension()
    {
        return ".android";
    }

    public static string GetHost()
    {
        return HTTP.GetInstance().HostName;
    }

    public static Hashtable MakePostParams(params object[] args)
    {
        Hashtable hashObject = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Error: Hash requires an even number of arguments!");
            return null;
        }
        else
        {
            int i = 0;
            while (i < args.Length - 1)
            {
                hashObject.Add(args[i], args[i + 1]);
                i += 2;
            }
        }
        return hashObject;
    }
    public static Dictionary<string, string> MakePostParams2(params string[] args)
    {
        Dictionary<string, string> hashObject = new Dictionary<string, string>();
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Error: Hash requires an even number of arguments!");
            return null;
        }
        else
        {
            int i = 0;
            while (i < args.Length - 1)
            {
                hashObject.Add(args[i],args[i + 1]);
                i += 2;
            }
        }
        return hashObject;
    }
}


public enum HTTP_HOST
{
    LOCAL = 0,
    TEST = 1,
    STG = 2,
    PRODUCTION = 3,
    STG_US = 4,
    PRODUCTION_WM = 5,
    RC = 6,
    RC2 = 7,
    STG_WM = 8,
    NUM,
}

/*
 * Loads named asset bundles from three sources in order of preference: an in-memory table of
 * loaded bundles, files saved under the cache path, and server URLs, with each entry carrying a
 * float version. LoadAssetBundle sorts each request into one of these sources and drops any cached
 * copy whose version is lower than requested. It then hands the file and server URLs to
 * HTTP.RequestAssetBundles2 in one batch. The completion callback puts each result into the memory
 * table and writes server downloads to disk, recording their version in PlayerPrefs. It then
 * passes the collected bundles to the caller's callback. The static table and disk flag are shared
 * by every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public static class AssetBundleManager
{
    private static WWWRequestIndexChanged sRequestIndexChanged;

    /// <summary>
    /// Loaded bundles keyed by name, each with the version it was loaded at; entries are added only
    /// by the load callback and removed only by UnLoadAsset.
    /// </summary>
    private static Dictionary<string, AssetVersion> m_AssetBundleCache = new Dictionary<string, AssetVersion>();
    /// <summary>
    /// Set to true when saving a downloaded bundle to disk throws, whatever the cause; nothing here
    /// clears it except the DiskFull setter.
    /// </summary>
    private static bool m_DiscFull = false;

    /// <summary> アセットバンドル読み込み処理開始 </summary>
    public static void LoadAssetBundle(List<AssetVersion> nameList, WWWRequestIndexChanged wwwRequestIndexChanged, WWWMultiRequestProgress wwwMultiRequestProgress, AssetBundleLoadComplete assetBundleLoadComplete, float time_out_time = 15, LoadAssetBundleDownloadMode downloadMode = LoadAssetBundleDownloadMode.ALL)
    {
        //ダウンロードリスト
        List<string> downloadList = new List<string>();
        //バージョン情報辞書
        Dictionary<string, float> nameVersion = new Dictionary<string, float>();
        // Bundles handed to the caller: those already in memory are added in the loop below,
        // downloaded ones in the request callback. nameVersion stops a repeated name from being
        // queued twice and gives the callback the version to store for each key.
        Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();

        // Version check example: memory holds version 1.0 of a bundle and PlayerPrefs records 1.0
        // for it; a request for 1.1 unloads the memory copy and deletes the file, so the name
        // falls through to the server branch with version 1.1. With equal versions both copies
        // stay and the memory copy wins.
        foreach (AssetVersion assetVersion in nameList) //名前リストを元に検証開始
        {
            // 名前がぬるぬるの場合はスキップ
            if (String.IsNullOrEmpty(assetVersion.name))
                continue;

            // すでに処理済みの場合、スキップ
            if (nameVersion.ContainsKey(assetVersion.name))
                continue;

            // アセットバンドルキャッシュがあり、かつ、渡ってきたアセットバージョンが高い場合、アセットバンドルを解放
            if (m_AssetBundleCache.ContainsKey(assetVersion.name) && m_AssetBundleCache[assetVersion.name].version < assetVersion.version)
                UnLoadAsset(assetVersion.name);

            // アセットバージョンユーザーデフォルト記録があり、かつ、渡ってきたアセットバージョンが高い場合、キャッシュを削除
            if (PlayerPrefs.HasKey(assetVersion.name) && PlayerPrefs.GetFloat(assetVersion.name) < assetVersion.version && File.Exists(CachePath(assetVersion.name)))
                File.Delete(CachePath(assetVersion.name));

            // Since older memory copies were just unloaded, a hit here has a version at least as
            // high as requested. In any mode other than ALL, a bundle that exists only on disk is
            // neither queued nor returned.
            if (m_AssetBundleCache.ContainsKey(assetVersion.name)) //キャッシュにある場合
            {
                // アセットバンドルを取り出して終了
                assetBundles[assetVersion.name] = m_AssetBundleCache[assetVersion.name].assetBundle;
            }
            else if (File.Exists(CachePath(assetVersion.name)))
            {
                // ローカルにアセットがある場合、ダウンロードリストに追加
                if (downloadMode == LoadAssetBundleDownloadMode.ALL)
                    downloadList.Add("file://" + CachePath(assetVersion.name));
            }
            else //サーバーにダウンロードする
            {
                // サーバーから本体を取得するURLをダウンロードリストに追加
                downloadList.Add(HTTP.CreateAssetBundleURL(assetVersion.name, assetVersion.version));
            }

            // アセットバージョンに登録してバージョン記録（１アセットバージョンファイルにつき１アセットバンドルが対応している様子）
            nameVersion.Add(assetVersion.name, assetVersion.version);
        }

        // 全て読み込みに成功していたら
        if (downloadList.Count == 0) 
        {
            // アセットバンドル管理メソッド実行
            assetBundleLoadComplete(assetBundles, ErrorCode.NON_ERROR);
            // Returning here fires the callback synchronously with only memory-cached bundles; an
            // input of only empty names gives an empty dictionary.
            return;
        }

        // 非同期アセットバンドル通信
        HTTP.RequestAssetBundles2(downloadList,
            wwwRequestIndexChanged,
            // ダウンロード進捗度リターンメソッド
            wwwMultiRequestProgress,
            // すべてのリクエストの完了時の処理（「こっちは最後に実行される」…ということはwwwListには沢山の実行結果が含まれている）
            (wwwList, error_code) =>
            {
                // 通信エラーチェック
                if (error_code != ErrorCode.NON_ERROR)
                {
                    // On a request error none of the downloaded results are taken, so the caller
                    // gets only the bundles found in memory.
                    assetBundleLoadComplete(assetBundles, error_code);
                    return;
                }
                try
                {
                    // Each URL is mapped back to its bundle name; if that name is not a key of
                    // nameVersion, the indexer throws and the outer catch turns the whole load
                    // into ERROR_UNKNOWN.
                    foreach (var www in wwwList)
                    {
                        // AssetBundle名解決
                        string key = HTTP.URLToAssetBundleName(www.url);

                        // インメモリキャッシュ処理 (an overlapping load may have cached the bundle already)
                        if (!m_AssetBundleCache.ContainsKey(key))
                            m_AssetBundleCache.Add(key, new AssetVersion(key, nameVersion[key], www.assetBundle));

                        // ファイルの保存
                        try
                        {
                            // ローカルから持ってきた時は保存作業不要
                            if (www.url.StartsWith("file://"))
                                continue;

                            // ユーザーデフォルト記録
                            PlayerPrefs.SetFloat(key, nameVersion[key]);

                            string directory = ImageCache.CACHE_PATH + "/assets";
                            if (!System.IO.Directory.Exists(directory))
                            {
                                System.IO.Directory.CreateDirectory(directory);
                            }

                            // 書き出し
                            string fileName = Convert.ToString(Time.time * 1000) + "_" + UnityEngine.Random.Range(0, 1000) + "_" + UnityEngine.Random.Range(0, 1000);
                            // Writing to a temporary name first and then moving it means the final
                            // path only ever holds a fully written file. The name joins Time.time
                            // in milliseconds with two random numbers from 0 to 999; Time.time
                            // 12.5 gives something like 12500_37_904.
                            string tempFilePath = CachePath(fileName);
                            File.WriteAllBytes(tempFilePath, www.bytes);

                            // テンポラリから正式パスに移動
                            File.Move(tempFilePath, CachePath(key));
                        }
                        catch (Exception er)
                        {
                            Debug.Log(er);
                            DiskFull = true;
                        }
                        finally
                        {
                            assetBundles[key] = www.assetBundle;
                            www.Dispose();
                        }
                    }
                }
                catch (Exception e)
                {
                    // The bundles after the failing one are not taken: the load is reported as failed.
                    Debug.LogError(e);
                    // Reassigning the callback parameter is what makes the finally below report
                    // the failure. That finally also saves the versions recorded so far and calls
                    // the caller's callback exactly once.
                    error_code = ErrorCode.ERROR_UNKNOWN;
                }
				finally {
                    // バージョン情報保存
                    PlayerPrefs.Save();

                    //アセットバンドル管理メソッド実行
                    assetBundleLoadComplete(assetBundles, error_code);
                }
            },
            time_out_time);
    }

    /// <summary> アセットバンドルの解放 </summary>
    public static void UnLoadAsset(string name)
    {
        // キャッシュを空にして解放
        if (m_AssetBundleCache.ContainsKey(name))
        {
            // Unload(false) releases the bundle but leaves assets already loaded from it in
            // memory. Removing the entry makes GetAssetBundle return null and makes the next
            // LoadAssetBundle load the name again.
            m_AssetBundleCache[name].assetBundle.Unload(false);
            m_AssetBundleCache.Remove(name);
        }
    }

    /// <summary> キャッシュにアセットバンドルがあるかを取る </summary>
    public static AssetBundle GetAssetBundle(string name)
    {
        // Looks only at the memory table; a bundle saved on disk but not loaded gives null, which
        // IsFileCached can tell apart.
        if (m_AssetBundleCache.ContainsKey(name))
        {
            return m_AssetBundleCache[name].assetBundle;
        }
        else
        {
            return null;
        }
    }

    /// <summary> キャッシュファイルパスを取る </summary>
    public static string CachePath(string name)
    {
        // Saved bundles and the temporary write files both live in the assets folder; the name is
        // appended as is.
        return ImageCache.CACHE_PATH + "/assets/" + name;
    }

    /// <summary> ファイルをキャッシュしたかどうかを取る </summary>
    public static bool IsFileCached(string name)
    {
        // Checks only that the file exists, not which version it holds.
        return File.Exists(CachePath(name));
    }

    public static bool DiskFull
    {
        get { return m_DiscFull; }
        set { m_DiscFull = value; }
    }
}

/// <summary>
/// Pairs a bundle name with a float version; versions are compared with &lt;, so a higher number is
/// newer. assetBundle stays null in requests and is set in memory table entries.
/// </summary>
public class AssetVersion
{
    public AssetVersion(string name, float version, AssetBundle assetBundle = null)
    {
        this.name = name;
        this.version = version;
        this.assetBundle = assetBundle;
    }

    public string name;
    public float version;
    public AssetBundle assetBundle;
}

/*
 * Loads asset bundles one at a time from a queue and keeps each loaded bundle in an in-memory
 * cache keyed by path, with a reference count per entry. Load enqueues commands and returns a
 * coroutine that waits for the whole batch. Each frame, Update calls Download, which takes the
 * disk cache, a preset streaming copy or the server as the source. LoadAssetBundle then builds the
 * entry, optionally decrypts it, writes the disk cache and records the version in PlayerPrefs.
 * Holders keep entries alive, and Update unloads any entry whose count has fallen to zero.
 */
using ex2D.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;


public class ResourceManager : Singleton<ResourceManager>
{
	[Serializable]
	public class ReferenceCountingAsset 
	{
        UnityEngine.Object resource;
        AssetBundle asset_bundle;
		[SerializeField]int ref_count=0;
        int version=0;

		public ReferenceCountingAsset()
		{
		}

		/// <summary>
		/// リファレンスカウントが0以下かどうか
		/// </summary>
		/// <returns></returns>
		public bool IsZeroRefCount()
		{
			// Counts at or below zero both qualify, so an over-released entry is still swept by
			// Update.
			return ref_count <= 0;
		}

        public int Version {
            get { return version; } set { version = value; }
        }

		/// <summary>
		/// 参照カウントを加算する
		/// </summary>
		public void Retain()
		{
			ref_count++;
		}

		/// <summary>
		/// 参照カウントをを減少させる
		/// </summary>
		public void Release()
		{
			// A count below zero is only logged, never clamped.
			ref_count--;
			if(ref_count < 0) {
				if(resource != null) {
					Debug.LogError("Over Released : "+ resource.name);
				}else {
					Debug.LogError("Over Released");
				}
			}
		}

        public void SetResource(AssetBundle assetbundle) {
            asset_bundle = assetbundle;
        }
        public void SetResource(UnityEngine.Object obj) {
            resource = obj;
        }

		/// <summary>
		/// Unload(false) frees the bundle's file data but keeps objects already loaded from it; an
		/// entry that holds only a plain object does nothing here.
		/// </summary>
		public void Unload() {
			if (asset_bundle) {
				asset_bundle.Unload(false);
			}
		}

		public UnityEngine.Object GetMainAsset() {
			if (asset_bundle) {
				return asset_bundle.mainAsset;
			}
			return resource;
		}

		/// <summary>
		/// Returns null both when the bundle lacks the name, which is logged, and when the entry
		/// has no bundle at all.
		/// </summary>
		public UnityEngine.Object GetAssetByName(string path) {
			if (asset_bundle) {
				if (!asset_bundle.Contains(path)) {
					Debug.Log("SubAsset Not Found : "+path);
					return null;
				}
				return asset_bundle.Load(path);
			}
			return null;		
		}

		public bool Contains(string path) {
			if(asset_bundle == null) {
				return false;
			}
			return asset_bundle.Contains(path);		
		}

		public UnityEngine.Object Load(string path) {
			if(asset_bundle == null) {
				return null;
			}
			return asset_bundle.Load(path);
		}
	}

	/// <summary>
	/// Keyed by command path; only LoadAssetBundle adds entries, and Update removes them once their
	/// count reaches zero.
	/// </summary>
	Dictionary<string, ReferenceCountingAsset> cached_resource = new Dictionary<string, ReferenceCountingAsset>();
	/// <summary>
	/// Measured in seconds; it serves as the HTTP timeout for each file and, multiplied by the
	/// batch size, as the batch wait limit.
	/// </summary>
	const float TIMEOUT_TIME = 30.0f;
	Queue<LoadCommand> download_queue = new Queue<LoadCommand>();
    /// <summary>
    /// Fraction from 0 to 1 of the current CheckAndDownloadAssetBundle batch that has finished.
    /// </summary>
    public float DownloadAssetBundlePer;

    List<AssetBundleModel> m_DownloadAssetBundleList = new List<AssetBundleModel>();

    /// <summary>
    /// The command in flight; while it is non-null, Download starts nothing else, and every
    /// completion path sets it back to null.
    /// </summary>
    LoadCommand downloading_command;

	protected override void Initialize() {
		DontDestroyOnLoad(this.gameObject);
	}

	public bool CheckResource(string path)
	{
		if (!cached_resource.ContainsKey(path)) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// On a cache miss, falls back to Resources.Load and wraps the result in a new entry that is
	/// never added to the cache, so Update never unloads it. The returned holder adds one reference
	/// in either case.
	/// </summary>
	public ResourceHolder GetResource(string path) {
		if(!cached_resource.ContainsKey(path)) {
			UnityEngine.Object loaded = Resources.Load(path);
			if(loaded != null) {
				ReferenceCountingAsset asset = new ReferenceCountingAsset();
                asset.SetResource(loaded);
                return new ResourceHolder(asset);
			}else {
				return null;
			}
		}

        return new ResourceHolder(cached_resource[path]);        
	}

	public bool CheckFileExists(string path)
	{
		return File.Exists(CreateCachePath(path));
	}

    /// <summary>
    /// True only when the file is on disk and its stored version is not older; with no stored
    /// version, any existing file counts as current.
    /// </summary>
    public bool CheckFileExists(string path,int version)
    {
        return File.Exists(CreateCachePath(path)) && !IsNewVersion(path , version);
    }

    public bool CheckMemoryCacheExists( string path )
    {
        return cached_resource.ContainsKey(path);
    }

	/// <summary>
	/// Example: stored 2 with requested 3 gives true, while stored 3 or no stored key gives false.
	/// </summary>
	public bool IsNewVersion(string path , int version)
	{
        return PlayerPrefs.HasKey(path) && PlayerPrefs.GetInt(path) < version;
	}

	/// <summary>
	/// Commands from several calls share one queue and are served in order; the returned coroutine
	/// watches only the commands passed here.
	/// </summary>
	public YieldInstruction Load(List<LoadCommand> commands, Action<Dictionary<string, ResourceHolder>> oncomplete , Action<int> load_progress = null , Action<float> file_progress = null)
	{
        foreach (LoadCommand command in commands) {
            download_queue.Enqueue(command);
        }

		return StartCoroutine(CheckLoadStatus(commands, oncomplete, load_progress , file_progress));
	}

	IEnumerator CheckLoadStatus(List<LoadCommand> commands, Action<Dictionary<string, ResourceHolder>> oncomplete , Action<int> load_progress = null , Action<float> file_progress = null) {
		float timer = 0f;
		// The wait limit grows with batch size, so 4 commands allow 120 seconds. It counts scaled
		// frame time and so stops advancing while Time.timeScale is 0.
		float time_out_time = TIMEOUT_TIME * commands.Count;
		while (timer <= time_out_time) {
			int complete_num = commands.Where(c => c.Status == LoadCommand.LoadStatus.COMPLETE).Count();
            if (load_progress != null) {
                load_progress(complete_num);
            }
            if (file_progress != null) {
                // Per-file progress is reported only while the command in flight belongs to this
                // batch.
                if (commands.IndexOf(downloading_command) >= 0) {
                    file_progress(downloading_command.Progress);
                }
            }

			// Failed commands are COMPLETE as well, so their values in the dictionary may be null.
			if (complete_num == commands.Count) {
                Dictionary<string, ResourceHolder> holders = new Dictionary<string, ResourceHolder>();
                foreach(LoadCommand command in commands) {
                    // For duplicate paths, the first command's holder is kept.
                    if (!holders.ContainsKey(command.Path)) {
                        holders.Add(command.Path, command.ResourceHolder);
                    }
                }
				if(oncomplete != null) {

				    oncomplete(holders);
			    }
				yield break;
			}

			timer += Time.deltaTime;
			yield return null;
		}
		// On timeout the callback receives null instead of a dictionary, and any commands still
		// queued stay in the queue.
		if (oncomplete != null) {
			oncomplete(null);
		}
	}

	void Download() 
    {
		if(downloading_command == null && download_queue.Count > 0) {
			downloading_command = download_queue.Dequeue();
			// A null path completes at once with no holder and no error text, so Complete logs it
			// as failed.
			if(downloading_command.Path == null) {
                downloading_command.Complete();
				downloading_command = null;
				return;
			}

            // On a memory hit, the cached entry is reused even when its version is older than
            // requested. In that case only the disk copy is deleted, so a load made after the
            // entry is unloaded has to fetch again.
            ReferenceCountingAsset asset = GetReferenceCountingAsset(downloading_command.Path);
			if(asset != null) {
				if(asset.Version < downloading_command.Version) {
                    string cache_file_path = CreateCachePath(downloading_command.Path);
					if(File.Exists (cache_file_path)) {
						File.Delete(cache_file_path);
					}
				}
				downloading_command.ResourceHolder = new ResourceHolder(asset);
				downloading_command.Complete();
                downloading_command = null;
				return;
			}
            String path = downloading_command.Path;
            string cachePath = CreateCachePath(path);
            // Drops a disk copy whose stored version is older, which forces the fetch below.
            if (IsNewVersion(path, downloading_command.Version) && File.Exists(cachePath)) {

                File.Delete(cachePath);
            }

			// Sources are tried in order: the disk cache, then the preset streaming copy if it
			// exists and preSetFlag is set, otherwise the server URL for this version.
			if(File.Exists(cachePath)) {
                path = "file://" + CreateCachePath(path);
                Debug.Log ("[ResourceManager] Cache Same Version : " + path);
			}else {

                String preStreamingPath =  HTTP.CreateStreamURL(path, downloading_command.Version);

                if (Native.FileExists(preStreamingPath) && downloading_command.preSetFlag) {
                    path = preStreamingPath;
                    Debug.Log("[ResourceManager] Preset Loading : "+preStreamingPath);
                } else {
                    path = HTTP.CreateAssetBundleURL(downloading_command.Path, downloading_command.Version);
                    Debug.Log("[ResourceManager] New Version Server Downloading : " + path + " preStreamingPath "+ preStreamingPath);
                }
			}
			
			downloading_command.Status = LoadCommand.LoadStatus.DOWNLOADING;
            Debug.Log("[ResourceManager] Start DownLoad from server : " + path + " downloading_command.Version "+downloading_command.Version);
            List<String> urls = new List<string>();
            urls.Add(path);
			// The index callback is empty; progress feeds the command's Progress, which
			// CheckLoadStatus forwards.
			HTTP.RequestAssetBundles2(urls,(index) => {

			}, (progress) => {
                downloading_command.Progress = progress;
			}, (wwwList, error_code) => {
				// Any error code, or a null or empty result, finishes the command with the code as
				// its error text and frees the slot for the next command.
				if(error_code != ErrorCode.NON_ERROR || wwwList == null || wwwList.Count <= 0) {
                    downloading_command.errorMessage = error_code.ToString();
                    Debug.Log("Complete CCCCCCCC");
                    downloading_command.Complete();
                    downloading_command.Status = LoadCommand.LoadStatus.COMPLETE;
					downloading_command = null;

					return;
				}
				// Started by name so that LoadAssetBundle runs as a coroutine; the slot stays
				// occupied until it finishes.
				StartCoroutine("LoadAssetBundle", wwwList[0]);

			}, TIMEOUT_TIME);
		}
	}

    

	/// <summary>
	/// Keys are collected first because the dictionary cannot change while it is enumerated;
	/// entries at or below zero are then unloaded and removed.
	/// </summary>
	void Update() {
		Download();
		

		List<string> delete_keys = new List<string>();
		foreach(KeyValuePair<string, ReferenceCountingAsset> entry in cached_resource) {
			if (entry.Value.IsZeroRefCount ()) {
				delete_keys.Add(entry.Key);
			}
		}

		foreach (string key in delete_keys) {
			cached_resource[key].Unload();
			cached_resource.Remove(key);
		}
	}



    /// <summary>
    /// Set when writing the disk cache throws; nothing in this class clears it.
    /// </summary>
    public bool DiskError {
        get { return disk_error_flag; }
        set { disk_error_flag = value; }
    }
    bool disk_error_flag;

	/// <summary>
	/// Relies on downloading_command throughout, which holds because no other load starts while the
	/// slot is occupied. The entry is added to the cache and retained by the new holder in the
	/// finally block within the same coroutine step, so Update cannot sweep it in between.
	/// </summary>
	IEnumerator LoadAssetBundle(WWW www) {
		ReferenceCountingAsset counting_asset = new ReferenceCountingAsset();
        // The entry takes the requested version, which Download later compares against a new
        // request.
        counting_asset.Version = downloading_command.Version;
		if(string.IsNullOrEmpty(downloading_command.CipherKey)) {
            counting_asset.SetResource(www.assetBundle);
		}else {
			// Encrypted bundles carry the cipher text as their main asset and the plain length in
			// a second text asset. The decrypted bytes are cut to that length, for example a
			// length text of 1000 keeps the first 1000 bytes, and a new bundle is then built from
			// memory.
			TextAsset textAsset = www.assetBundle.mainAsset as TextAsset;
			TextAsset bytesLengthTextAsset = www.assetBundle.Load(downloading_command.GetBytesLengthAssetName()) as TextAsset;
			www.assetBundle.Unload(false);
			byte[] decryptedData = AES.Decrypt (textAsset.bytes, downloading_command.CipherKey);
			int bytesLength = int.Parse(bytesLengthTextAsset.text);
			byte[] tmpBytes = new byte[bytesLength];
			Array.Copy(decryptedData, tmpBytes, bytesLength);
			AssetBundleCreateRequest asRequest = AssetBundle.CreateFromMemory(tmpBytes);
			yield return asRequest;
			counting_asset.SetResource(asRequest.assetBundle);
		}

        cached_resource.Add(downloading_command.Path, counting_asset);

        try {
        // Remote downloads are written to the disk cache. Local file URLs, which point to the disk
        // cache or a streaming copy, are skipped unless preSetFlag is set.
        if (!www.url.StartsWith("jar:file://") && !www.url.StartsWith("file://") || downloading_command.preSetFlag) {
            string cacheDir = GetCacheDirectory();
            if (!Directory.Exists(cacheDir)) {
                Directory.CreateDirectory(cacheDir);
            }

            // The random name serves only to build a path inside the cache folder, from which the
            // parent directory is taken.
            string tmpName = Convert.ToString(Time.time * 1000) + "_" + UnityEngine.Random.Range(0, 1000) + "_" + UnityEngine.Random.Range(0, 1000);

            string tmpPath = CreateCachePath(tmpName);

                if (downloading_command.Path.IndexOf("/") >= 0) {
                    // Every folder of the path is created, however deep it is nested.
                    Directory.CreateDirectory(tmpPath.Substring(0, tmpPath.LastIndexOf("/") + 1) + downloading_command.Path.Substring(0, downloading_command.Path.LastIndexOf("/")));
                }

                string cachePath = CreateCachePath(downloading_command.Path);

                bool writeAssetBundleFlag = true;
                // A preset load never overwrites an existing cache file, but the version below is
                // still recorded.
                if (downloading_command.preSetFlag && File.Exists(cachePath)) {
                    writeAssetBundleFlag = false;
                }
                if (writeAssetBundleFlag) {
                    Debug.Log("A-5 " + cachePath+" "+tmpPath);
                    if (File.Exists(cachePath)) {
                        Debug.Log("BB 3");
                        System.IO.File.Delete(cachePath);
                    }
                    File.WriteAllBytes(cachePath, www.bytes);
                    Debug.Log("A-7 " + tmpPath + " " + cachePath);
                }
                Debug.Log("A-9 " + downloading_command.Version);

                // The version recorded under the path is what IsNewVersion later compares against.
                PlayerPrefs.SetInt(downloading_command.Path, downloading_command.Version);
                PlayerPrefs.Save();

            }
        } catch (Exception e) {
            // A write failure only logs and sets DiskError; the in-memory entry is still handed to
            // the command below.
            Debug.LogError("[ResourceManager] failed to write a downloaded asset to file cache. : " + www.url+ " error:" +e);
            disk_error_flag = true;
        } finally {
            // Runs on success and failure alike: it frees the WWW, gives the command a holder on
            // the new entry, completes it and frees the slot.
            www.Dispose();
            downloading_command.ResourceHolder = new ResourceHolder(counting_asset);
            downloading_command.Complete();
            downloading_command = null;
        }
	}

	public ReferenceCountingAsset GetReferenceCountingAsset(string path) {
		if (!cached_resource.ContainsKey(path)) {
			return null;
		}

		return cached_resource[path];
	}


#region StreamingCachePath

	string GetCacheDirectory() {
		return Path.Combine(ImageCache.CACHE_PATH, "assets");
	}

	string CreateStreamingPath(string name)
	{
        return Path.Combine(GetStreamingDirectory() , name);
	}

    public static string GetStreamingDirectory() {
        return Application.streamingAssetsPath + "/";
	}

	/// <summary>
	/// The command path becomes a relative file name under the assets subfolder, so "bgm/a" maps to
	/// that folder plus bgm/a.
	/// </summary>
	string CreateCachePath(string name)
	{
		return Path.Combine(GetCacheDirectory(), name);
	}
#endregion

	#region DownloadCheck

	/// <summary>
	/// Queues only the listed bundles that are missing both from disk at their version and from
	/// memory. complete runs when the batch ends or times out, or at once when nothing needs
	/// loading.
	/// </summary>
	public void CheckAndDownloadAssetBundle(Action complete, bool showProgressDialog = true)
	{
        DownloadAssetBundlePer = 0f;
        Debug.Log("EEE-1");
		if(DownloadAssetBundleList == null || DownloadAssetBundleList.Count <= 0) {
			if (complete != null) {
                complete();
                Debug.Log("EEE-2");
			}
            Debug.Log("EEE-3");
			return;
		}
        Debug.Log("EEE-4");
		List<LoadCommand> load_commands = new List<LoadCommand>();

		foreach (AssetBundleModel model in DownloadAssetBundleList) {
            Debug.Log("ZZ-0 " + model.name + " " + model.version);
            Debug.Log("ZZ-1 " + CheckFileExists(model.name, model.version));
            Debug.Log("ZZ-2 " + CheckMemoryCacheExists(model.name));
            if (!CheckFileExists(model.name, model.version) && !CheckMemoryCacheExists(model.name)) {
				load_commands.Add(new LoadCommand(model.name, model.version, false, false));
			}
		}
		if (load_commands.Count == 0) {
            Debug.Log("EEE-5");
			if (complete != null) {
				complete();
			}
			return;
		}
		// The finished holders are not passed on, and complete runs even when the wait timed out.
		Load(load_commands, resources => {
            if (complete != null) {
                complete();
            }
        }, load_progress => {
            if (load_progress == 0 || load_commands.Count == 0) {
                DownloadAssetBundlePer = 0f;
            } else {
                // Example: 3 of 4 commands finished gives 0.75.
                DownloadAssetBundlePer = (float)load_progress / (float)load_commands.Count;
            }

        },null);
        Debug.Log("EEE-6");
	}
    public List<AssetBundleModel> DownloadAssetBundleList
    {
        get { return m_DownloadAssetBundleList; }
        set { m_DownloadAssetBundleList = value; }
    }
	#endregion
}

/*
 * Describes one asset-bundle load request: its path, the requested version, an optional decryption
 * key, and flags that steer where the loader looks. While it works, the loader writes Status,
 * Progress, ResourceHolder and errorMessage. It then calls Complete, which logs the outcome, hands
 * the holder to the optional callback and marks the command COMPLETE. Batch-waiting code polls
 * Status to learn when every command is done.
 */
using UnityEngine;
using System;

public class LoadCommand {
    /// <summary>
    /// Moves from WAIT to DOWNLOADING to COMPLETE; COMPLETE is set on failure too, so it means
    /// finished, not succeeded.
    /// </summary>
    public enum LoadStatus
    {
        WAIT,
        DOWNLOADING,
        COMPLETE
    }

    private LoadStatus status;
	private string path;
    private int version;

    /// <summary>
    /// Stays null unless the key-taking constructor is used; a non-empty key makes the loader
    /// decrypt the bundle's main text asset.
    /// </summary>
    private string cipherKey;

	private ResourceHolder resource_holder;
	private float progress;
	private bool is_searchonlyresources;
    

	private Action<ResourceHolder> oncomplete;
    public string errorMessage = null;
    public bool preSetFlag;

	public LoadCommand(string path, int version = 1, bool search_only_resource = false, bool preset = false)
	{
		this.path = path;
        this.oncomplete = null;
        this.version = version;
        this.preSetFlag = preset;
		status = LoadStatus.WAIT;
		is_searchonlyresources = search_only_resource;
	}
	/// <summary>
	/// This constructor and the key-taking one leave preSetFlag false, so only the first
	/// constructor can ask for a preset streaming copy.
	/// </summary>
	public LoadCommand(string path, Action<ResourceHolder> oncomplete, int version = 1, bool search_only_resource = false) {
		this.path = path;
		this.oncomplete = oncomplete;
		this.version = version;
		status = LoadStatus.WAIT;
		is_searchonlyresources = search_only_resource;
	}

	public LoadCommand(string path, string encryptionKey, int version = 1, bool search_only_resource = false) {
		this.path = path;
		this.oncomplete = null;
		this.version = version;
		this.cipherKey = encryptionKey;
		status = LoadStatus.WAIT;
		is_searchonlyresources = search_only_resource;
	}

	/// <summary>
	/// Counts as success only when there is a holder with a non-null main asset and no error text.
	/// The callback still runs on failure and receives whatever holder was set, which may be null.
	/// Status is set only after the callback returns.
	/// </summary>
	public void Complete() {
		if (resource_holder != null && resource_holder.Resource != null
			&&  string.IsNullOrEmpty(this.errorMessage)){
			Debug.Log("[LoadCommand] Complete Load Path : " + this.Path);
		}else {
			Debug.Log("[LoadCommand] Failed Load Path : " + this.Path+" error -> "+this.errorMessage);
		}

		if(oncomplete != null) {
		    Debug.Log("[A LoadCommand] Complete Load Path : " + this.Path);
		    oncomplete(resource_holder);
		    Debug.Log("[B LoadCommand] Complete Load Path : " + this.Path);
		}
        Status = LoadStatus.COMPLETE;
	}

    public LoadStatus Status {
        get { return status; }
        set { this.status = value; }
    }
    public string Path {
        get { return path; }
	}

    public int Version {
        get { return version; }
    }

	public string CipherKey {
		get { return cipherKey; }
	}

    public ResourceHolder ResourceHolder {
        get { return resource_holder; }
        set { this.resource_holder = value; }
    }

    public float Progress {
        get {
            return this.progress;
        }
        set {
            this.progress = value;
        }
    }

    public bool SerchOnlyResource {
        get { return is_searchonlyresources; }
    }

	/// <summary>
	/// Names the sub-asset that holds the plain byte length of encrypted data; the platform part is
	/// fixed, so path "bgm/a" yields "bgm/aLength_android".
	/// </summary>
	public string GetBytesLengthAssetName() {
		string platform = "android";
		return this.path + "Length_" + platform;
	}
}

/*
 * Tracks which game functions are unlocked from two sources: the public m_FunctionNoteSaveData,
 * and a function note fetched from the server once in the Boot scene. The fetched list is stored
 * as JSON through PrefsAccessor. HasPrefsAccessorFunction parses that JSON into
 * m_CacheFunctionNote whenever m_LatestVersion differs from m_CachedVersion. FunctionCheckState
 * exposes whether the fetch has finished and whether it succeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

[Serializable]
public class FunctionNotePrefsModel {
    public Dictionary<string, bool> data = new Dictionary<string, bool>();
}

public class FunctionController : EL_Singleton<FunctionController> {
    public FunctionNoteSaveModel m_FunctionNoteSaveData;
    /// <summary>
    /// Incremented on each successful server fetch; while it differs from m_CachedVersion,
    /// HasPrefsAccessorFunction parses the stored JSON again.
    /// </summary>
    private int m_LatestVersion = 0;
    private int m_CachedVersion = 0;
    // 起動時に取得した機能ノートのJSONデータをPlayerPrefsに保存しておき、オンライン更新されていなければキャッシュを参照する
    private Dictionary<string, bool> m_CacheFunctionNote = new Dictionary<string, bool>();

    public static FunctionController I {
        get {
            return GetInstance();
        }
    }

    protected override void Initialize() {
    }

    // プレゼント箱でチェック済みの機能を確認する
    public bool IsFunctionUnlocked(FunctionType type) {
        // BASICS always counts as unlocked; any other type only needs its name present as a key,
        // whatever its bool value.
        return type == FunctionType.BASICS  
            ? true 
            :  m_FunctionNoteSaveData.data.ContainsKey(type.ToString());
    }

    public void OnSaveDataLoaded() {
        ExplorerController.sInstance.OnFunctionInfoLoaded();
    }

    public void OnFriendSaveDataLoaded()  {
        ExplorerController.sInstance.OnFriendFunctionInfoLoaded();
    }

    public void AddUnlockedFunction(FunctionType type) {
        // Keyed by the enum member's name string, which is the same key IsFunctionUnlocked looks
        // up.
        if (m_FunctionNoteSaveData.data.ContainsKey(type.ToString())) {
            m_FunctionNoteSaveData.data[type.ToString()] = true;
        } else {
            m_FunctionNoteSaveData.data.Add( type.ToString(), true );
        }
    }

    public bool HasPrefsAccessorFunction(FunctionType type) {
        string target = type.ToString();
        if (m_LatestVersion != m_CachedVersion){
            string jsonData = PrefsAccessor.GetFunctionNote();
            // Empty or missing JSON keeps the previous cache, which starts empty, so every type
            // reads as off until fetched data has been stored.
            if (!string.IsNullOrEmpty(jsonData)) {
                m_CacheFunctionNote = new Dictionary<string, bool>();
                foreach(var element in JsonToElement(jsonData).data) {
                    m_CacheFunctionNote.Add(element.Key, element.Value);
                }
            } 
        }
        // Only a key present with value true gives true; a false value and an absent key both give
        // false.
        if (m_CacheFunctionNote.ContainsKey(target)) {
            if(m_CacheFunctionNote[target] == true) {
                return true;
            }
        }
        return false;
    }

    private void Start () {
        // The fetch starts only when this object starts in the Boot scene.
        if (Application.loadedLevelName.Equals("Boot")){
            StartCoroutine(StartLoadFunctionNote());
        }
    }

    private IEnumerator StartLoadFunctionNote () {
        // Waits one frame, so the request is sent after the Start calls of this frame.
        yield return null;
        // On success the list is saved to prefs and m_LatestVersion is bumped; on failure prefs
        // and version stay as they were. Both paths mark the server parameters as loaded.
        WebRequest.sInstance.GetFunctionNote((result) => {
            PrefsAccessor.SetFunctionNote(ElementToJSon(result.elements));
            FunctionCheckState.m_HasServerParamLoaded = true;
            FunctionCheckState.m_IsServerRequestSuccess = true;
            m_LatestVersion++;
        }, () => {
            FunctionCheckState.m_HasServerParamLoaded = true;
            FunctionCheckState.m_IsServerRequestSuccess = false;
        });
    }

    private string ElementToJSon(List<FunctionNoteElementModel> elements) {
        FunctionNotePrefsModel model = new FunctionNotePrefsModel();
        elements.ForEach(element => {
            // Dictionary.Add throws if the server list repeats a functionKey.
            model.data.Add(element.functionKey, element.isEnable);
        });
        return Nyanko.JSONSerializer.Serialize(model);
    }

    private FunctionNotePrefsModel JsonToElement(string jsonData) {
        return Nyanko.JSONSerializer.Deserialize<FunctionNotePrefsModel>(jsonData);
    }
}

/// <summary>
/// Both flags start false and are set only by the fetch callbacks, so m_IsServerRequestSuccess
/// means something only once m_HasServerParamLoaded is true.
/// </summary>
public static class FunctionCheckState {
    public static bool m_IsServerRequestSuccess = false;
    public static bool m_HasServerParamLoaded = false;
}

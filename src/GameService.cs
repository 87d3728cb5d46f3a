/*
 * Keeps a GameServiceModel in a static field, shared by every instance and replaced by
 * SetSaveData. Stores the auto-login choice in PlayerPrefs under GS_AUTOLOGIN as 1 or 0. A sign-in
 * success writes 1 and a failure writes 0, and AutoLogInGameService calls LogIn only when the
 * stored value is 1.
 */
using UnityEngine;

public class GameService : Singleton<GameService> {
    
    static GameServiceModel savedata = new GameServiceModel();

    protected override void Initialize() {
    }
	
	// Update is called once per frame
	void Update () {
	
    }

    public void SetSaveData(GameServiceModel model) {
        savedata = model;
    }

    public GameServiceModel GetSaveData() {
        return savedata;
    }

    // 自動ログインに関して
    public void SaveAutoLogin(bool isEnable) {
        PlayerPrefs.SetInt("GS_AUTOLOGIN", isEnable ? 1 : 0);
    }

    public bool IsAutoLoginEnable() {
        // A missing key reads as 0, so auto-login stays off until a sign-in succeeds.
        return PlayerPrefs.GetInt("GS_AUTOLOGIN", 0) == 1;
    }

    // 現在ログイン状況を確認
    public bool IsUserAuthenticated() {
        return false;
    }

    // 自動ログインの確認
    public void AutoLogInGameService() {
        Debug.Log("GameService ReInitialize. Is enable auto login ? " + IsAutoLoginEnable());
        if (IsAutoLoginEnable()) {
            LogIn();
        }
    }

    public void ShowAchievements() {
    }

    public void ReportAchievement(string achieveID, float percent, System.Action<string,float> onSuccess = null) {
    }

    private void LogIn() {
    }

    public void ResetAchievements() {
    }

    public void OnSignInSucceeded () {
        SaveAutoLogin(true);
    }

    public void OnSignInFailed () {
        SaveAutoLogin(false);
    }
}

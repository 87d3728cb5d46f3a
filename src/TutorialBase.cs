/*
 * Provides the shared base for tutorial step components. Static factories create a new GameObject,
 * attach the concrete tutorial type to it and copy the unlock settings onto it, after which
 * Initialize binds the step to its TutorialLine. Most methods are empty virtual event hooks that
 * subclasses override to react to game events. A static counter shared by all instances acts as a
 * lock, and each instance remembers whether it took part so it can release its share.
 * ResetStaticValues clears that counter and the other static shop-arrow state when the scene
 * changes.
 */
using System;
using System.Reflection;
using UnityEngine;

/*!
 @brief チュートリアル処理を表示するクラス
 */
public abstract class TutorialBase : MonoBehaviour
{
    protected static readonly float DEFAULT_CAMERA_SIZE = 10f;
    protected static readonly float NEAR_CAMERA_SIZE = 6f;

    protected static readonly Vector3 GAME_ARROW_OFFSET_ON_FIELD = new Vector3(0, 3.0f, -15f);

    /// <summary>
    /// This is one shared array instance, and readonly protects only the reference, so a subclass
    /// that writes an element changes it for every tutorial.
    /// </summary>
    protected static readonly int[] INIT_FIELD_ID = new int[] {2, 3, 1, 0};

    // ロック機構
    protected static int semaphore = 0;

    /// <summary>
    /// These are static, so the shop-button arrow state is shared by all tutorial instances and
    /// lasts until ResetStaticValues clears it.
    /// </summary>
    protected static int arrowCountOnShopButton = 0;
    protected static bool activeArrowOnCatShop = false;

    // 状態
    public enum State
    {
        NONE = 0,

        INITIALIZED,    // 初期化された

        WAITING_LVUP,   // レベルアップ待ち

        RUNNING,        // 実行中
    }

    // 自分の行
    protected TutorialLine line;

    // 現在のステータス
    public TutorialBase.State CurrentState = State.NONE;

    // アンロックレベル
    public int UnlockLevel { get; private set; }
    /// <summary>
    /// UnlockShopLevel and AkindoShopOpen are set to -1 when the tutorial is made through
    /// CreateFromType, while CreateFromParam copies them from the list entry.
    /// </summary>
    public int UnlockShopLevel { get; private set; }

    // チュートリアルを始めるまでの時間
    public float Delay { get; private set; }

    // アキンドショップの開放状態
    public int AkindoShopOpen { get; private set; }

    // 子チュートリアルの名前
    public string Name { get; private set; }

    // 自分がロックしたのかどうか
    private bool locked = false;

    // ----------------------------------------
    //  パブリック関数
    // ----------------------------------------

    // TutorialObject の値をコピーしたものを生成
    public static TutorialBase CreateFromParam(TutorialList.InnerClass param)
    {
        // クラスを生成
        string fullname = "Tutorial" + "_" + param.Name;
        // The concrete class is found by naming convention: a list entry named Shop resolves to
        // the class Tutorial_Shop in the Assembly-CSharp assembly.
        Type t = Types.GetType(fullname, "Assembly-CSharp");

        // 必要になったタイミングで、必要なコンポーネントを持たせて生成する
        GameObject child = new GameObject("Tutorial: " + t.Name);
        // The cast requires the resolved type to derive from TutorialBase, and each tutorial gets
        // its own freshly created GameObject.
        TutorialBase tutorial = (TutorialBase)child.AddComponent(t);

        // 初期化
        tutorial.UnlockLevel = param.UnlockLevel;
        tutorial.UnlockShopLevel = param.UnlockShopLevel;
        tutorial.Delay = param.Delay;
        tutorial.AkindoShopOpen = param.AkindoShopOpen;
        tutorial.Name = param.Name;

        return tutorial;
    }

    /// <summary>
    /// Creates a tutorial straight from a class rather than from list data, with unlock level 0 and
    /// zero delay.
    /// </summary>
    public static TutorialBase CreateFromType(System.Type type)
    {
        GameObject child = new GameObject("Tutorial: " + type.Name);
        TutorialBase tutorial = (TutorialBase)child.AddComponent(type);

        // 初期化
        tutorial.UnlockLevel = 0;
        tutorial.UnlockShopLevel = -1;
        tutorial.Delay = 0f;
        tutorial.AkindoShopOpen = -1;
        // Strips the prefix so that Name follows the same convention as the list, e.g.
        // Tutorial_Shop gives Shop; a class name shorter than the prefix makes Substring throw
        // ArgumentOutOfRangeException.
        tutorial.Name = type.Name.Substring("Tutorial_".Length);

        return tutorial;
    }

    // Scene切り替えの度にリセット
    public static void ResetStaticValues()
    {
        // Static fields outlive scene loads, so without this call a count left by a tutorial in
        // the previous scene would keep _IsLocked returning true.
        semaphore = 0;
        arrowCountOnShopButton = 0;
        activeArrowOnCatShop = false;
    }

    /// <summary>
    /// Overrides should call this base version so that the line is stored and CurrentState moves
    /// from NONE to INITIALIZED.
    /// </summary>
    public virtual void Initialize(TutorialLine line)
    {
        this.line = line;

        CurrentState = State.INITIALIZED;
    }

    // チュートリアルを再開させる時特殊な処理がいる場合に使う
#pragma warning disable 0168
    public virtual void Setup(int progress)
    {
        // 基本何もしない
    }
#pragma warning restore 0168

    // ショップが開かれた時
    public virtual void OnOpenShopDialog()
    {
    }

    // ショップが閉じられた時
    public virtual void OnCloseShopDialog()
    {
    }

    // ショップの商品系画面が開かれたとき
    public virtual void OnOpenShopTab(ShopType type)
    {
    }

    // ショップボタンから操作
    public virtual void OnShopButtonReleased(string buttonName, string name, bool purchase)
    {
    }

    // アシストボタンキャンセル
    public virtual void OnAssistButtonCancel(ObjectManager target)
    {
    }

    // アシストボタン決定
    public virtual void OnAssistButtonDecide(ObjectManager target)
    {
    }

    // バツボタン押下
    public virtual void OnCloseButtonOnPanel()
    {
    }

    // アイテムを移動させた時
    public virtual void OnMoveTargetObject(ObjectManager obj)
    {
    }

    // 背景画像を開いたとき
    public virtual void OnFinishBGOpen()
    {
    }

    // 収穫した
    public virtual void OnHarvest(FieldManager field)
    {
    }

    // フィールドを押した
    public virtual void OnTapField(FieldManager field)
    {
    }

    // ポップアップが開かれたとき
    public virtual void OnPopUpOpen(Tutorial.PopupType type, string name)
    {
    }

    // ポップアップが閉じられたとき
    public virtual void OnPopUpClose(Tutorial.PopupType type)
    {
    }

    // アイテムを植えました
    public virtual void OnSeed(FieldManager field, ItemList item)
    {
    }

    // ポップアップの中のアイテムを押した
    public virtual void OnTapPopupItem(string itemName)
    {
    }

    // プレイヤーショップが開いたとき
    public virtual void OnOpenPlayerShop()
    {
    }

    // プレイヤーショップが開く直前
    public virtual void OnPreOpenPlayerShop()
    {
    }

    // 注文Chara を押した
    public virtual void OnTapOrderChara()
    {
    }

    // 注文をクリアした
    public virtual void OnClearOrder(OrderShopCatManager cat)
    {
    }

    public virtual void OnCancelOrder(OrderShopCatManager cat)
    {
    }

    // 注文ショップのお客さん画面を閉じた
    public virtual void OnCloseShopOrderDialog()
    {
    }

    // 動物が育った
    public virtual void OnGrowth(AnimalManager animal)
    {
    }

    // 木が育った
    public virtual void OnGrowth(TreeManager tree)
    {
    }

    // エサをあげた
    public virtual void OnFeed(AnimalManager animal)
    {
    }

    // 生産物が取れた
    public virtual void OnCompletionItem(ItemList item)
    {
    }

    // 建物が完成した
    public virtual void OnBuildCompletion(Tutorial.BuildingType type)
    {
    }

    // ボタンが押された
    public virtual void OnTapButton(Tutorial.ButtonType type)
    {
    }

    // 注文ショップのポップアップが開いたとき
    public virtual void OnOrderShopFinishOpen(OrderShopCatManager cat)
    {
    }

    // 木の実がとれた
    public virtual void OnFruitCut(ItemList item)
    {
    }

    // 木が育ち始めた
    public virtual void OnTreeGrowStart(TreeManager tree)
    {
    }

    // 拡張フィールドを押した
    public virtual void OnTapExtendField(ExtendFieldManager extend)
    {
    }

    // アイテムを獲得した
    public virtual void OnGetItem(ItemList itemType, int count)
    {
    }

    // 押されたネコバナーのアニメーションが終了
    public virtual void OnGoCat(string type)
    {
    }

    // ダイアログが開き終わった
    public virtual void OnFinishOpenDialog(string name)
    {
    }

    // ネコを購入した
    public virtual void OnPurchaseNewCat(Character chara)
    {
    }

    // オブジェクトを購入した
    public virtual void OnPurchaseObject(ObjectManager target)
    {
    }

    /*! @brief ルビーダイアログでOKを押した */
    public virtual void OnPushOkRubyDialog()
    {
    }

    // エフェクトを開始したか
    public virtual void OnStartEffect()
    {
    }

    // エフェクトを終了したか
    public virtual void OnStopEffect()
    {
    }

    // 移動アシストを開く
    public virtual void OnOpenObjectMoveAssist(GameObject obj)
    {
    }

    // 中断するかどうか
    public virtual bool IsAbort()
    {
        // By default a tutorial never asks to abort; subclasses return true to request it.
        return false;
    }

    // tutorialが開始された時に実行する処理
    public virtual void OnTutorialStart()
    {
    }

    // tutorialが終了（中断）された時に実行する処理
    public virtual void OnTutorialQuit()
    {
    }

    // tutorialが再開された時に実行する処理
    public virtual void OnTutorialResume(int progress)
    {
    }

    // チュートリアルスキップフラグがサーバに保存された
    public virtual void OnTutorialSkipFromServer()
    {
    }

    // ----------------------------------------
    //  プロテクト関数
    // ----------------------------------------

    // ロックされているかを返します
    protected bool _IsLocked()
    {
        // Reads the shared counter, so this is true while any instance, including this one, holds
        // the lock.
        return semaphore > 0;
    }

    // ロック
    protected void _Lock()
    {
        // Each call adds one to the shared counter, while the locked flag only records that this
        // instance has taken it.
        semaphore++;
        locked = true;
    }

    // ロック解除
    protected void _IfUnlock()
    {
        // Only an instance that locked lowers the counter, so an instance that never called _Lock
        // cannot release another's hold, and a second call in a row does nothing.
        if (locked)
        {
            semaphore--;
            locked = false;
        }
    }
}

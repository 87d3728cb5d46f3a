/*
 * Spawns moles, crabs and butterflies on the home island once the player is above level 4 and not
 * on a friend's island. Update rolls spawn chances once a second, while a per-species allowance
 * grows by one per interval of game time up to a cap. AppearMole and AppearCrab compare that
 * allowance with the number of children under their container. Moles take a random free map slot,
 * recorded in m_MoleMapIds until DeleteMoleMapId releases it. Butterflies are placed above a
 * random flower bed; the friend-island and tutorial variants return the butterfly and set it to
 * keep flying.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AnimalController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static AnimalController sInstance;

	public MoleAnimationManager m_Mole;
	public MoleAnimationManager m_BigMole;

	public CrabAnimationManager m_Crab;
	public CrabAnimationManager m_BigCrab;
	
	public ButterflyAnimationManager m_Butterfly;
	
	public Transform m_BeachBg;
	
	public Transform m_GrassSeaBg;
	
	public Transform m_FlowerBedBox;
	
	/// <summary>
	/// Read as the Time.time of the last butterfly: none spawns until BUTTERFLY_REAPPER_TIME
	/// seconds have passed since it.
	/// </summary>
	public float m_ButterFlyLastSpawnTime;
	
	// レベルがあがると発生する
	private float m_MoleSpawnTime = 60 * 1.0f;
	/// <summary>
	/// Intervals in seconds (Time.time is in seconds), so the mole allowance grows every 60 s and
	/// the crab allowance every 180 s.
	/// </summary>
	private float m_CrabSpawnTime = 60 * 3.0f;
	
	private float m_DeltaTime = 0;
	
	/// <summary>
	/// Upper bound for both m_MolePoolCount and m_CrabPoolCount.
	/// </summary>
	private int m_PoolLimit = 5;
	
	/// <summary>
	/// How many moles or crabs may exist at once. Starting at 0 means nothing spawns before the
	/// first interval passes. The Decrement methods lower it.
	/// </summary>
	private int m_MolePoolCount = 0;
	private int m_CrabPoolCount = 0;
	
	/// <summary>
	/// Number of intervals already credited, so Update adds each interval exactly once, even after
	/// the pool is full.
	/// </summary>
	private int m_MoleAddCount = 0;
	private int m_CrabAddCount = 0;
	
	private float m_BigMoleRate = 0.1f;
	private float m_BigCrabRate = 0.1f;
	
	public Transform m_MoleBox;
	public Transform m_CrabBox;
	public Transform m_ButterflyBox;
	
	/// <summary>
	/// Map IDs that currently hold a mole, so two moles never share a slot.
	/// </summary>
	private List<int> m_MoleMapIds = new List<int>();
	
	void Awake(){
		sInstance = this;
	}
	
	// Update is called once per frame
	void Update (){

		// レベルが4以下またはフレンド島のみ通さない
		if(PlayerController.GetLevel() <= 4 || FriendIslandController.In())
			return;
		
		m_DeltaTime += Time.deltaTime;
		// Accumulates frame time and acts once it passes one second, then resets to 0 rather than
		// subtracting, so any overshoot is dropped.
		if(m_DeltaTime > 1.0f){
			
			// 確率で出てくる
			if(UnityEngine.Random.value < 0.1f){
				AppearMole();
			}
			
			if(UnityEngine.Random.value < 0.1f){
				AppearCrab();
			}
			
			if(IsApperButterflyEnable()){
				AppearButterfly();
			}

			m_DeltaTime = 0;
		}
		
		// Example: at Time.time 130 with m_MoleSpawnTime 60, (int)(130/60) is 2. If m_MoleAddCount
		// is 1, it becomes 2 and the allowance rises by one. Only one interval is credited per
		// frame.
		if((int)(Time.time/m_MoleSpawnTime) > m_MoleAddCount){
			m_MoleAddCount++;
			if(m_MolePoolCount < m_PoolLimit){
				m_MolePoolCount++;
			}
		}
		
		if((int)(Time.time/m_CrabSpawnTime) > m_CrabAddCount){
			m_CrabAddCount++;
			if(m_CrabPoolCount < m_PoolLimit){
				m_CrabPoolCount++;
			}
		}
	}
	
	/// <summary>
	/// Adds one mole only while the number of moles under m_MoleBox is below the current allowance.
	/// </summary>
	public void AppearMole(){
		int childCount = m_MoleBox.childCount;
		
		// プール数を超えていたら処理しない
		if(childCount >= m_MolePoolCount)
			return;
		
		// A big mole needs a 10% roll, level 10 or higher, and no "BigMole(Clone)" already under
		// the box, so at most one exists at a time.
		bool isBigMole = UnityEngine.Random.value < m_BigMoleRate && PlayerController.GetLevel() >= 10 && 
						 m_MoleBox.FindChild("BigMole(Clone)") == null;
		// 出現できるマップID
		var allMapIds = MapController.GetEmptyMapId();
		
		// すでにモグラ・もぐらが出現しているマップを除去
		var newMapIds = allMapIds.Except(m_MoleMapIds).ToList();
		
		// When every empty map slot already holds a mole, nothing is created.
		if(newMapIds.Count > 0){
			MoleAnimationManager mole = (MoleAnimationManager)Instantiate( isBigMole ? m_BigMole : m_Mole );
			mole.transform.parent = m_MoleBox;
			
			int randomMapId = newMapIds[UnityEngine.Random.Range(0, newMapIds.Count)];
			m_MoleMapIds.Add(randomMapId);
			
			var position = MapController.GetPositionByMapID(randomMapId);
			// Z becomes position.z + position.y + 0.1, so depth grows with map height. The big
			// mole sits 0.8 lower instead of 0.3.
			mole.transform.localPosition = position + new Vector3(0, isBigMole ? -0.8f : -0.3f, position.y+0.1f);
			mole.m_MapId = randomMapId;
		}
	}
	
	/// <summary>
	/// Gates are checked in order: tutorial, on-screen count, reappear interval, daily count. After
	/// those, low seed stock forces a spawn; otherwise a random roll decides.
	/// </summary>
	private bool IsApperButterflyEnable(){
		// まだチュートリアルが済んでいなければ
		if(!TutorialController.IsTutorialEnd("SearchSeed"))
			return false;
		
		// 一度に出せるチョウチョの数を超えていたら
		if(FlowerBedSettings.MAX_BUTTERFLY_COUNT <= m_ButterflyBox.childCount)
			return false;
		
		// 前にチョウチョが出た時間
		if(Time.time - m_ButterFlyLastSpawnTime < FlowerBedSettings.BUTTERFLY_REAPPER_TIME)
			return false;
		
		// 一日に出せるチョウチョの実数を超えていたら
		if(FlowerBedSettings.MAX_BUTTERFLY_COUNT_IN_TERM <= FlowerBedSettingsUtil.I.GetButterflyDayCount())
			return false;
		
		//　所持している花の種の量が出現条件を下回っていたら
		if(PlayerController.GetSeedCount() <= FlowerBedSettings.BUTTERFLY_APPER_SEED_COUNT)
			return true;
		
		// 出現確率
		if(UnityEngine.Random.value < FlowerBedSettings.BUTTERFLY_APPER_RATE)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Picks a random child of m_FlowerBedBox; with no flower beds, no butterfly is created.
	/// </summary>
	private void AppearButterfly(){
		List<ObjectManager> flowerBeds = new List<ObjectManager>();
		
		foreach(Transform tr in m_FlowerBedBox.transform){
			flowerBeds.Add(tr.GetComponent<ObjectManager>());
		}
		
		if(flowerBeds.Count == 0)
			return;
		
		ButterflyAnimationManager butterfly = (ButterflyAnimationManager)Instantiate(m_Butterfly);
		butterfly.transform.parent = m_ButterflyBox;
		
		// 出現させる花壇をランダムで決める
		ObjectManager flowerBed = flowerBeds[UnityEngine.Random.Range(0, flowerBeds.Count)];
		butterfly.m_MapId = flowerBed.m_MapId;
		// The butterfly starts 2.5 units above the chosen bed in world space.
		butterfly.transform.position = flowerBed.transform.position + Vector3.up * 2.5f; 
	}
	
	/// <summary>
	/// フレンド島チョウチョ出現処理return出現したチョウチョ
	/// </summary>
	/// <returns>出現したチョウチョPrfab</returns>
	public ButterflyAnimationManager AppearButterflyInFriendIsland(){
		// Same placement as AppearButterfly, but returns null when there are no beds and returns
		// the new butterfly otherwise.
		List<ObjectManager> flowerBeds = new List<ObjectManager>();
		
		foreach(Transform tr in m_FlowerBedBox.transform){
			flowerBeds.Add(tr.GetComponent<ObjectManager>());
		}
		
		if(flowerBeds.Count == 0)
			return null;

		ButterflyAnimationManager butterfly = (ButterflyAnimationManager)Instantiate(m_Butterfly);
		butterfly.transform.parent = m_ButterflyBox;
		
		// 出現させる花壇をランダムで決める
		ObjectManager flowerBed = flowerBeds[UnityEngine.Random.Range(0, flowerBeds.Count)];
		butterfly.m_MapId = flowerBed.m_MapId;
		butterfly.transform.position = flowerBed.transform.position + Vector3.up * 2.5f; 
		
		// With an int.MaxValue minimum move count, the butterfly keeps flying.
		butterfly.SetMinMoveCount(int.MaxValue);
		return butterfly;
	}
	
	/// <summary>
	/// Places a butterfly over the given bed instead of a random one; that bed must carry an
	/// ObjectManager.
	/// </summary>
	public ButterflyAnimationManager AppearButterflyForTutorial(FlowerBedManager flowerbed){
		
		ObjectManager objManager = flowerbed.GetComponent<ObjectManager>();
		ButterflyAnimationManager butterfly = (ButterflyAnimationManager)Instantiate(m_Butterfly);
		butterfly.transform.parent = m_ButterflyBox;
		butterfly.m_MapId = objManager.m_MapId;
		butterfly.transform.position = objManager.transform.position + Vector3.up * 2.5f; 
		// 延々と飛び続ける
		butterfly.SetMinMoveCount(int.MaxValue);
		
		return butterfly;
	}

	public void DeleteMoleMapId(int id){
		// Builds a new list without every occurrence of id, freeing that slot for AppearMole.
		m_MoleMapIds = m_MoleMapIds.Where(c => c != id).ToList();
	}

	public void DecrementMoleCount(){
		// Lowers the mole allowance rather than the child count; AppearMole compares the two.
		m_MolePoolCount--;
	}
	
	
	/// <summary>
	/// Crabs ignore map slots and appear relative to m_BeachBg.
	/// </summary>
	public void AppearCrab(){
		int childCount = m_CrabBox.childCount;
		
		// プール数を超えていたら処理しない
		if(childCount >= m_CrabPoolCount)
			return;
		
		// Same big-variant rule as moles: a 10% roll, level 10 or higher, and no existing
		// "BigCrab(Clone)".
		bool isBigCrab = UnityEngine.Random.value < m_BigCrabRate && PlayerController.GetLevel() >= 10 && 
						 m_CrabBox.FindChild("BigCrab(Clone)") == null;
		
		CrabAnimationManager crab = (CrabAnimationManager)Instantiate( isBigCrab ? m_BigCrab : m_Crab );
		crab.transform.parent = m_CrabBox;
		
		float r = UnityEngine.Random.Range(20.0f, 40.0f);
		// Example: r = 30 gives diff = -64, so the crab sits 64 units left of the beach, 30 units
		// up and 5 units closer on z.
		float diff = -((r+2)*2);
		
		// ランダムで決めた半径からアニメーション対象のカニを決める
		crab.transform.position = new Vector3(
			(m_BeachBg.position.x + diff), m_BeachBg.position.y + r, m_BeachBg.position.z - 5.0f);
	}
	
	public void DecrementCrabCount(){
		m_CrabPoolCount--;
	}
}

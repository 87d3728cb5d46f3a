// The field: decorations cats use, the flower clock, the Ferris wheel, joined deco parts, animated parts, animals.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a first play with a fixed random seed, so cat and animal choices repeat from run
/// to run. Dispose moves back from any friend's island before ending.
/// </summary>
public class FieldTests : IDisposable
{
	public FieldTests()
	{
		Harness.FirstPlay();
		UnityEngine.Random.seed = 7;
	}

	public void Dispose()
	{
		FriendIslandController.MoveIsland(null, null);
		Harness.End();
	}

	static T Get<T>(string path) where T : Component
	{
		return Program.Find(path).GetComponent<T>();
	}

	static bool Until(Func<bool> done, float seconds)
	{
		// Steps at most 30 frames per second asked for (5 seconds gives 150 steps) and stops as
		// soon as done() holds. It returns one last check, so success on the final step still
		// counts.
		for (int n = (int)(seconds * 30); n > 0 && !done(); n--) PlayerLoop.Step();
		return done();
	}

	static object Field(object target, string name)
	{
		// Reads a private instance field. This throws if the field name is absent.
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>The host's cats stop asking and are gone once their uses are done.</summary>
	static void NoFieldCats()
	{
		// Disabled cats stop starting new uses but still finish the current one, and up to 120
		// seconds are allowed for every cat to go idle. The extra step lets the destroys take
		// effect before the test goes on.
		Character[] cats = UnityEngine.Object.FindObjectsOfType<Character>();
		foreach (Character cat in cats) cat.enabled = false;
		Assert.True(Until(() => cats.All(c => c.m_State == CharacterState.None), 120));
		foreach (Character cat in cats) UnityEngine.Object.Destroy(cat.gameObject);
		PlayerLoop.Step();
	}

	/// <summary>A cat that only asks when the test asks for it.</summary>
	static Character Cat(DecopartsManager deco, Vector3 offset)
	{
		// The cat shares the decoration's parent, so the offset is in that parent's local space.
		// It is disabled, so it acts only when a test enables it or calls GetUseParam for it.
		GameObject go = new GameObject("Cat", typeof(Character));
		go.transform.parent = deco.transform.parent;
		go.transform.localPosition = deco.transform.localPosition + offset;
		go.GetComponent<Character>().enabled = false;
		return go.GetComponent<Character>();
	}

	[Fact]
	public void CatsNearDecorationsTakeAnEntryPointActThereAndFreeIt()
	{
		NoFieldCats();
		foreach (string name in new[] { "Fountain", "FirePlace", "FlowerBed" }) {
			DecopartsManager deco = Get<DecopartsManager>(name);
			// Each cat is placed on the decoration's first entry point. It is disabled after its
			// visit so it doesn't wander to the next decoration.
			Character cat = Cat(deco, deco.GetEntryPoints()[0]);
			cat.enabled = true;
			Assert.True(Until(() => cat.m_State != CharacterState.None, 5));
			Assert.True(deco.IsBusy());
			Assert.True(Until(() => cat.m_State == CharacterState.None, 60));
			Assert.False(deco.IsBusy());
			cat.enabled = false;
		}
	}

	[Fact]
	public void AnIdleCatWalksAboutAndUsesADecorationASecondTime()
	{
		Character cat = Get<Character>("FieldCat1");
		int uses = 0;
		CharacterState was = cat.m_State;
		Assert.True(Until(() => {
			// Counts only moves into a state other than None, so each use is counted once, however
			// many states it passes through.
			if (cat.m_State != was && (was = cat.m_State) != CharacterState.None) uses++;
			return uses == 2;
		}, 180));
	}

	[Fact]
	public void WalkingCatsUseTheSecondFountainAndFreeIt()
	{
		Fountain3 pool = Get<Fountain3>("Fountain3");
		Character[] cats = UnityEngine.Object.FindObjectsOfType<Character>();
		// Up to 300 seconds are allowed for some walking cat to choose the second fountain by
		// itself.
		Assert.True(Until(() => cats.Any(c => c.m_State == CharacterState.Decoparts_Fountain3), 300));
		Assert.True(pool.IsBusy());
		Assert.True(Until(() => !pool.IsBusy(), 60));
	}

	[Fact]
	public void AFountainRippleEndsWhenItsClipIsOver()
	{
		NoFieldCats();
		Fountain2 fountain = Get<Fountain2>("Fountain");
		// The ripple is spawned as a child of the fountain. With 1.1 seconds (33 steps) allowed,
		// its clip must end in time for the fountain to have no children left.
		fountain.CreateTouchRipple(Cat(fountain, fountain.entryPoints[0]));
		PlayerLoop.Step();
		Assert.NotNull(fountain.transform.Find("Ripple(Clone)"));
		Assert.True(Until(() => fountain.transform.childCount == 0, 1.1f));
	}

	[Fact]
	public void FlowerClockHandsFollowTheClockAndItChimesTheHourCount()
	{
		FlowerClock clock = Get<FlowerClock>("FlowerClock");
		// The time is taken before and after the run, so the hour hand may match either moment if
		// a minute rolls over between them.
		DateTimeOffset before = DateTimeOffset.Now;
		PlayerLoop.Run(0.2f);
		DateTimeOffset after = DateTimeOffset.Now;
		Quaternion hour = clock.transform.Find("HourHand").localRotation;
		// The hand turns half a degree per minute, with integer division: at 3:30 that is 210 / 2
		// = 105 degrees backwards about z, on a 30-degree tilt about x.
		Assert.Contains(new[] { before, after }, t => hour == Quaternion.Euler(30, 0, 0) * Quaternion.AngleAxis(-((t.Hour * 60 + t.Minute) / 2), Vector3.forward));
		MethodInfo scale = typeof(FlowerClock).GetMethod("_UpdateClockScale", BindingFlags.Instance | BindingFlags.NonPublic);
		// Calls the private scale update with 18, 0 and the first entry of the private clocks
		// array. The hour hand must then be at scale 1.2.
		scale.Invoke(clock, new object[] { 18, 0, ((Array)Field(clock, "clocks")).GetValue(0) });
		Assert.Equal(new Vector2(1.2f, 1.2f), clock.transform.Find("HourHand").GetComponent<exSprite>().scale);
		// The field cats are removed first so their sounds don't add to the audio lines counted
		// below.
		NoFieldCats();
		MethodInfo chime = typeof(FlowerClock).GetMethod("_PlaySE", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(12, Harness.Capture(() => {
			clock.StartCoroutine((IEnumerator)chime.Invoke(clock, new object[] { 0 }));
			// Playing the chime for hour 0 over 30 seconds must log 12 audio lines.
			PlayerLoop.Run(30);
		}).Split('\n').Count(l => l.Contains("[audio]")));
	}

	[Fact]
	public void FerrisWheelTurnsItsRingAndGondolasMirroredWhenTurned()
	{
		Ferris ferris = Get<Ferris>("Ferris");
		Transform ring = ferris.transform.Find("Ring");
		Transform[] gondolas = Enumerable.Range(1, 4).Select(i => ferris.transform.Find("Gondola" + i)).ToArray();
		Quaternion turn = ring.localRotation;
		Vector3 at = gondolas[0].localPosition;
		PlayerLoop.Run(1);
		Assert.True(ring.localRotation != turn && gondolas[0].localPosition != at);
		FerrisView view = ferris.GetComponent<FerrisView>();
		// Gondola positions are first taken unturned. Turning and setting the same rotation must
		// flip each one's x only.
		view.SetRotate(30);
		Vector3[] plain = gondolas.Select(g => g.localPosition).ToArray();
		ferris.m_Turned = true;
		view.SetRotate(30);
		for (int i = 0; i < 4; i++)
			Assert.True(gondolas[i].localPosition == Vector3.Scale(plain[i], new Vector3(-1, 1, 1)));
		// For a setting of 30, the second gondola's angle is expected at 120, which is 30 plus a
		// quarter turn.
		Assert.Equal(120f, view.GetGondolas()[1].Angle);
	}

	[Fact]
	public void MovingAJoinedPartRechecksTheJoinsOnANewCellAndWhenTheMoveEnds()
	{
		DecoPartConnect[] fences = Enumerable.Range(1, 3).Select(i => Get<DecoPartConnect>("Fence" + i)).ToArray();
		// Fence2 has 10, the bits of both neighbours' values (2 | 8).
		Assert.Equal(new[] { 2, 10, 8 }, fences.Select(f => f.m_ConnectMask));
		// Picking Fence3 up drops its joins: it falls to 0, and Fence2 loses the bit it shared
		// with it, 10 becoming 8.
		TouchController.sInstance.SetMovingObject(fences[2].gameObject);
		PlayerLoop.Step();
		Assert.Equal(new[] { 2, 8, 0 }, fences.Select(f => f.m_ConnectMask));
		// A value forced onto Fence1 survives a step, so joins are not recomputed every frame. The
		// move onto cell 50 does recompute them and brings back 2.
		fences[0].m_ConnectMask = -1;
		PlayerLoop.Step();
		Assert.Equal(-1, fences[0].m_ConnectMask);
		fences[2].objManager.SetMapId(50);
		PlayerLoop.Step();
		Assert.Equal(2, fences[0].m_ConnectMask);
		// Ending the move rechecks once more. The sprite name is "FenceJoin" followed by the mask
		// value.
		TouchController.sInstance.SetMovingObject(null);
		PlayerLoop.Step();
		Assert.Equal(new[] { 6, 8, 1 }, fences.Select(f => f.m_ConnectMask));
		Assert.Equal("FenceJoin6", fences[0].GetComponent<exSprite>().spriteName);
	}

	[Fact]
	public void AFenceDraggedOntoANewCellJoinsItsNeighbour()
	{
		DecoPartConnect[] fences = Enumerable.Range(1, 3).Select(i => Get<DecoPartConnect>("Fence" + i)).ToArray();
		Vector3 above = Camera.main.WorldToScreenPoint(fences[0].transform.position + new Vector3(0, 2, 0));
		// Fence3 is dragged to the screen point two units above Fence1. The drag must end moving
		// mode and leave Fence3 on Fence1's map id plus 10, with new joins.
		Harness.Run(FormattableString.Invariant($"drag Fence3 {above.x} {above.y}"));
		Assert.False(TouchController.GetMovingModeFlag());
		Assert.Equal(fences[0].objManager.m_MapId + 10, fences[2].objManager.m_MapId);
		Assert.Equal(new[] { 3, 8, 4 }, fences.Select(f => f.m_ConnectMask));
	}

	[Fact]
	public void AnimatedPartsFollowTheirSpriteAnimationAndShelfRowsShowNearTheCamera()
	{
		exSpriteAnimation fire = Get<exSpriteAnimation>("FirePlace");
		Transform spark = fire.transform.Find("Spark");
		for (int i = 0; i < 30; i++) {
			PlayerLoop.Step();
			int frame = fire.GetCurFrameIndex();
			// Over 30 frames the spark's height tracks the fire's frame at 0.5 per frame, and the
			// spark is hidden on frame 3 only.
			Assert.Equal(0.5f * frame, spark.localPosition.y, 4);
			Assert.Equal(frame != 3, spark.renderer.enabled);
		}
		// Builds a one-frame Smoke clip from the fire's first frame, plus a Cloud object whose
		// clip syncs to it. Syncing after Smoke starts must show the cloud and hide the spark,
		// which belongs to the default clip.
		exSpriteAnimClip smoke = ScriptableObject.CreateInstance<exSpriteAnimClip>();
		smoke.name = "Smoke";
		smoke.frameInfos.Add(fire.defaultAnimation.frameInfos[0]);
		fire.animations.Add(smoke);
		ObjectAnimationClip puff = ScriptableObject.CreateInstance<ObjectAnimationClip>();
		puff.syncTarget = smoke;
		puff.frames = new[] { new ObjectAnimationClip.Frame() };
		GameObject cloud = new GameObject("Cloud", typeof(ObjectAnimation));
		cloud.transform.parent = fire.transform;
		cloud.GetComponent<ObjectAnimation>().clips = new[] { puff };
		ObjectAnimationManager manager = fire.gameObject.AddComponent<ObjectAnimationManager>();
		manager.Sync();
		fire.Play("Smoke");
		manager.Sync();
		Assert.True(cloud.activeSelf && !spark.gameObject.activeSelf);
		Assert.True(Program.Find("Row1/Item") != null && Program.Find("Row3/Item") == null);
		// Only shelf rows near the camera hold items. Shifting the list 1600 up swaps which rows
		// have them.
		GameObject.Find("ShelfList").transform.localPosition = new Vector3(0, 1600, 0);
		PlayerLoop.Step();
		Assert.True(Program.Find("Row1/Item") == null && Program.Find("Row3/Item") != null);
	}

	[Fact]
	public void FromLevelFiveMolesAndCrabsComeButNotOnAFriendsIslandAndFishSwimTheirPath()
	{
		Transform moles = GameObject.Find("MoleBox").transform, crabs = GameObject.Find("CrabBox").transform;
		Transform fish = GameObject.Find("Fish").transform;
		Vector3 fishAt = fish.localPosition;
		PlayerController.GetSaveData().Level = 4;
		// At level 4, moles and crabs already out must leave within 30 seconds and none may come
		// for 200 seconds. Meanwhile the fish keeps moving inside its box.
		Assert.True(Until(() => moles.childCount + crabs.childCount == 0, 30));
		Assert.False(Until(() => moles.childCount + crabs.childCount > 0, 200));
		Assert.NotEqual(fishAt, fish.localPosition);
		Assert.True(Mathf.Abs(fish.localPosition.x) < 4.5f && Mathf.Abs(fish.localPosition.y) < 3.5f);
		PlayerController.GetSaveData().Level = 5;
		int moleMax = 0, crabMax = 0;
		// The lambda never returns true, so this runs the full 200 seconds while recording the
		// most moles and crabs seen at once.
		Until(() => { moleMax = Math.Max(moleMax, moles.childCount); crabMax = Math.Max(crabMax, crabs.childCount); return false; }, 200);
		Assert.True(moleMax > 0 && crabMax > 0);
		// On a friend's island the animals leave and none return, even at level 5.
		FriendIslandController.MoveIsland("friend", null);
		Assert.True(Until(() => moles.childCount + crabs.childCount == 0, 30));
		Assert.False(Until(() => moles.childCount + crabs.childCount > 0, 300));
	}

	[Fact]
	public void EachCatNearAFreeEntryPointGetsItUntilAllAreBusyAndFinishFreesIt()
	{
		NoFieldCats();
		Fountain2 fountain = Get<Fountain2>("Fountain");
		// One cat per entry point claims it in turn, each getting a single bit (1, 2, 4). A
		// further cat finds every point busy.
		DecopartsManager.Param[] uses = fountain.entryPoints.Select(p => fountain.GetUseParam(Cat(fountain, p))).ToArray();
		Assert.Equal(new[] { 1, 2, 4 }, uses.Select(u => ((Fountain2.RoutineParam)u.routineParam).useMask));
		Assert.True(fountain.IsAllBusy());
		Assert.Null(fountain.GetUseParam(Cat(fountain, fountain.entryPoints[1])));
		// Finishing frees only that entry point. A cat far from every point still gets nothing,
		// while a cat at point 1 gets bit 2 again.
		fountain.Finish((Fountain2.RoutineParam)uses[1].routineParam);
		Assert.False(fountain.IsBusyByEntryPoint(1));
		Assert.Null(fountain.GetUseParam(Cat(fountain, new Vector3(0, 5, 0))));
		Assert.Equal(2, ((Fountain2.RoutineParam)fountain.GetUseParam(Cat(fountain, fountain.entryPoints[1])).routineParam).useMask);
	}

	[Fact]
	public void ATurnedDecorationMirrorsItsPointsAndAFlowerBedTakesOneCat()
	{
		NoFieldCats();
		FirePlace fire = Get<FirePlace>("FirePlace");
		fire.m_Turned = true;
		// Turned, the fireplace mirrors its points: a cat on the right side gets bit 1 and the sit
		// point (1, 0.3, 0).
		FirePlace.RoutineParam seat = (FirePlace.RoutineParam)fire.GetUseParam(Cat(fire, new Vector3(2, 0, 0))).routineParam;
		Assert.Equal(1, seat.useMask);
		Assert.True(seat.sitPoint == new Vector3(1, 0.3f, 0));
		Flower bed = Get<Flower>("FlowerBed");
		// A watered flower bed takes one cat at a time, whichever entry point the next cat stands
		// at, until Finish frees it.
		bed.wateringParsent = 1;
		Assert.NotNull(bed.GetUseParam(Cat(bed, bed.entryPoints[0])));
		Assert.Null(bed.GetUseParam(Cat(bed, bed.entryPoints[1])));
		bed.Finish();
		Assert.NotNull(bed.GetUseParam(Cat(bed, bed.entryPoints[1])));
	}

	[Fact]
	public void ALaterPlaysFishStartsOnItsPath()
	{
		PlayerLoop.Quit();
		Harness.Start(false);
		Harness.Run("tap StartButton");
		Assert.True(Until(() => GameObject.Find("Fish") != null, 30));
		Vector3 at = GameObject.Find("Fish").transform.localPosition;
		// On a later play the fish must start inside the diamond |x|/4.5 + |y|/3.5 ≤ 1. That is
		// tighter than the box checked during the first play.
		Assert.True(Mathf.Abs(at.x) / 4.5f + Mathf.Abs(at.y) / 3.5f <= 1);
	}

	[Fact]
	public void MolesTakeFreeEmptyCellsWithinTheirAllowanceAndGiveBackCellAndAllowance()
	{
		AnimalController animals = AnimalController.sInstance;
		// Level 4 keeps moles from appearing by themselves, and the private pool count is set to 2
		// as the allowance. Three calls then leave exactly two moles, on different cells that no
		// map object holds.
		PlayerController.GetSaveData().Level = 4;
		typeof(AnimalController).GetField("m_MolePoolCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(animals, 2);
		for (int i = 0; i < 3; i++) animals.AppearMole();
		MoleAnimationManager[] moles = animals.m_MoleBox.GetComponentsInChildren<MoleAnimationManager>();
		Assert.Equal(2, moles.Length);
		Assert.NotEqual(moles[0].m_MapId, moles[1].m_MapId);
		Assert.DoesNotContain(MapController.m_MapGrid, o => moles.Any(m => m.m_MapId == o.m_MapId));
		// After 11 seconds the moles are gone, the pool count is back at 0 and their cell list is
		// empty.
		Harness.Run("wait 11");
		Assert.Equal(0, animals.m_MoleBox.childCount);
		Assert.Equal(0, Field(animals, "m_MolePoolCount"));
		Assert.Empty((System.Collections.Generic.List<int>)Field(animals, "m_MoleMapIds"));
	}

	[Fact]
	public void ButterfliesComeToFlowerBedsAfterTheReappearTimeUpToTheDaysCount()
	{
		// Butterflies need the seed-search tutorial to be over. The first comes within 30 seconds,
		// on the flower bed's map id.
		PlayerPrefs.SetInt("TutorialEnd_SearchSeed", 1);
		FlowerBedSettingsUtil util = FlowerBedSettingsUtil.I;
		Transform box = GameObject.Find("ButterflyBox").transform;
		Assert.True(Until(() => util.GetButterflyDayCount() == 1, 30));
		Assert.Equal(Get<ObjectManager>("FlowerBed").m_MapId, box.GetComponentInChildren<ButterflyAnimationManager>().m_MapId);
		// The second butterfly must not come within the next 58 seconds, but must come within 3
		// more.
		Assert.False(Until(() => util.GetButterflyDayCount() == 2, 58));
		Assert.True(Until(() => util.GetButterflyDayCount() == 2, 3));
		while (util.GetButterflyDayCount() < FlowerBedSettings.MAX_BUTTERFLY_COUNT_IN_TERM) util.AddButterflyDayCount();
		// Once the term's maximum has been reached, no further butterfly may come within 120
		// seconds.
		Assert.False(Until(() => util.GetButterflyDayCount() > FlowerBedSettings.MAX_BUTTERFLY_COUNT_IN_TERM, 120));
	}
}

// The field of the scene "game" as the inspector holds it: the decorations cats use (two fountains, a fireplace with an
// animated part, a flower bed), the flower clock, the Ferris wheel, joined deco parts, the cats, the animals with their
// boxes and prefabs, a fish path, and a shelf list.
using System;
using System.Reflection;
using UnityEngine;
using static BootScene;

/// <summary>
/// Builds the game field under a MapController object: decorations placed by map cell, cats beside
/// some of them, animal templates and their boxes, a fish path and a shelf list. Deco turns a cell
/// id into a local position through Position and stamps the same id on the object's ObjectManager,
/// so each decoration's place and id agree. Many fields are non-public and are filled through Set,
/// or through raw reflection for FlowerClock's nested Clock type. Generated atlases hold blank
/// elements named by prefix and index. Some built objects are shared: one ripple serves both
/// fountains, and one fence atlas serves all three fences.
/// </summary>
public static class Field
{
	/// <summary>
	/// Width is the number of cells per map row and Cell the size of a cell in world units;
	/// Position uses both.
	/// </summary>
	const int Width = 10;
	const float Cell = 2f;

	public static void Build()
	{
		Transform field = Node("Field", null, typeof(MapController)).transform;

		// Cell 44 sits at (8, 8), since 44 % 10 = 4 and 44 / 10 = 4, each times 2.
		Fountain2 fountain = Deco<Fountain2>("Fountain", field, 44);
		fountain.entryPoints = new[] { new Vector3(-2, 0, 0), new Vector3(2, 0, 0), new Vector3(0, -2, 0) };
		// The three entry points pair index for index with the first move points 0, 1 and 2.
		fountain.firstMovePoint = new[] { 0, 1, 2 };
		// Each of the first three points gives weight 1 to one of the three action slots. The
		// fourth point, a run to (0, -4), is the exit and has no action ratios.
		fountain.movePoints = new[] {
			Point(Fountain2.MoveMethod.Walk, -1, 0.5f, false, 1, 0, 0),
			Point(Fountain2.MoveMethod.Walk, 1, 0.5f, false, 0, 1, 0),
			Point(Fountain2.MoveMethod.Walk, 0, -1.5f, false, 0, 0, 1),
			Point(Fountain2.MoveMethod.Run, 0, -4, true) };
		// There are three actions, as many as each point's actionRatios entries.
		fountain.actions = new[] {
			new Fountain2.Action { direction = Character.DIRECTION.LEFT, type = Fountain2.ActionType.Touch, floatParam1 = 1 },
			new Fountain2.Action { direction = Character.DIRECTION.RIGHT, type = Fountain2.ActionType.Sit, floatParam1 = 2, floatParam2 = 3 },
			new Fountain2.Action { direction = Character.DIRECTION.LEFT, type = Fountain2.ActionType.Glad, floatParam1 = 1 } };
		// The ripple plays its clip once and ends itself.
		exSpriteAnimClip rippleClip = ScriptableObject.CreateInstance<exSpriteAnimClip>();
		rippleClip.name = "Ripple";
		rippleClip.stopAction = exSpriteAnimClip.StopAction.Destroy;
		// Frames Ripple0 to Ripple3 show for 0.25 s each, so the clip lasts 1 second before the
		// Destroy stop action runs.
		exAtlas rippleAtlas = Atlas("Ripple", 4);
		for (int i = 0; i < 4; i++)
			rippleClip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { atlas = rippleAtlas, index = i, length = 0.25f });
		GameObject ripple;
		using (Resources.BuildingAssets())
			ripple = Node("Ripple", null, typeof(exSprite), typeof(exSpriteAnimation));
		ripple.GetComponent<exSpriteAnimation>().defaultAnimation = rippleClip;
		ripple.GetComponent<exSpriteAnimation>().playAutomatically = true;
		Set(fountain, "frolicRipple", ripple);
		Set(fountain, "touchRipple", ripple);
		Set(fountain, "touchRippleOffset", new Vector3(0.5f, 0, -0.1f));

		// Cell 27 places the pool at (14, 4).
		Fountain3 pool = Deco<Fountain3>("Fountain3", field, 27);
		pool.entryPoints = new[] { new Vector3(-2, 0, 0), new Vector3(2, 0, 0) };
		pool.middlePoints = new[] { new Vector3(-1.5f, 0.5f, 0), new Vector3(1.5f, 0.5f, 0) };
		pool.actionPoints = new[] { new Vector3(-1, 1, 0), new Vector3(0.5f, 0.5f, 0) };
		// Each of the pool's arrays holds two entries, as many as its entry points and action
		// points.
		Set(pool, "simultaneousUse", true);
		Set(pool, "ActionTypes", new[] { Fountain3.ActionType.SitAround, Fountain3.ActionType.PlayInPool });
		Set(pool, "sitTimes", new[] { 0.8f, 0.8f });
		Set(pool, "sitStartTimings", new[] { 0.7f, 0.7f });
		Set(pool, "m_Ripple", ripple);

		// The fireplace sits at cell 4, (8, 0), and carries the sprite animation that plays the
		// fire.
		FirePlace fire = Deco<FirePlace>("FirePlace", field, 4, typeof(exSprite), typeof(exSpriteAnimation), typeof(ObjectAnimationManager));
		Set(fire, "entryPoints", new[] { new Vector3(-2, 0, 0), new Vector3(2, 0, 0) });
		Set(fire, "sitPoints", new[] { new Vector3(-1, 0.3f, 0), new Vector3(1, 0.3f, 0) });
		exSpriteAnimClip fireClip = ScriptableObject.CreateInstance<exSpriteAnimClip>();
		fireClip.name = "Fire";
		fireClip.wrapMode = WrapMode.Loop;
		// Four 0.2 s frames loop, giving a 0.8 second cycle.
		exAtlas fireAtlas = Atlas("Fire", 4);
		for (int i = 0; i < 4; i++)
			fireClip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { atlas = fireAtlas, index = i, length = 0.2f });
		exSpriteAnimation fireAnimation = fire.GetComponent<exSpriteAnimation>();
		fireAnimation.defaultAnimation = fireClip;
		fireAnimation.playAutomatically = true;
		ObjectAnimationClip sparkClip = ScriptableObject.CreateInstance<ObjectAnimationClip>();
		// The spark clip follows the fire clip. Frame i shows index and value i at height 0.5 * i,
		// and frame 3 is hidden, so the spark rises through 0, 0.5 and 1, then disappears.
		sparkClip.syncTarget = fireClip;
		sparkClip.frames = new ObjectAnimationClip.Frame[4];
		for (int i = 0; i < 4; i++)
			sparkClip.frames[i] = new ObjectAnimationClip.Frame { index = i, value = i, visiable = i != 3, localPosition = new Vector3(0, 0.5f * i, -0.1f) };
		GameObject spark = Node("Spark", fire.transform, typeof(MeshRenderer), typeof(ObjectAnimation));
		spark.GetComponent<ObjectAnimation>().clips = new[] { sparkClip };
		// The spark object starts inactive.
		spark.SetActive(false);

		Transform flowerBeds = Node("FlowerBedBox", field).transform;
		// The flower bed takes cell 8, (16, 0), under FlowerBedBox, which later becomes the animal
		// controller's flower bed box.
		Deco<Flower>("FlowerBed", flowerBeds, 8, typeof(FlowerBedManager));

		FlowerClock clock = Deco<FlowerClock>("FlowerClock", field, 84);
		// Clock is a private nested type, so it is found with NonPublic; GetField with default
		// flags then finds only its public fields, which hourHand and minuteHand must be.
		Type clockType = typeof(FlowerClock).GetNestedType("Clock", BindingFlags.NonPublic);
		object hands = Activator.CreateInstance(clockType);
		clockType.GetField("hourHand").SetValue(hands, Sprite("HourHand", clock.transform).GetComponent<exSprite>());
		clockType.GetField("minuteHand").SetValue(hands, Sprite("MinuteHand", clock.transform).GetComponent<exSprite>());
		// The clocks array is a one-element array of the nested type, made with
		// Array.CreateInstance because that type cannot be named here.
		Array clocks = Array.CreateInstance(clockType, 1);
		clocks.SetValue(hands, 0);
		Set(clock, "clocks", clocks);
		Set(clock, "timeSignalSE", SoundManager.SE.ClockTower);
		Set(clock, "timeSignalInterval", 1.5f);
		Set(clock, "m_MaxScale", 1.2f);
		Set(clock, "m_MinScale", 0.8f);

		// Deco returns the Ferris component at cell 88, (16, 16); the FerrisView beside it
		// receives the ring and gondolas.
		FerrisView ferris = Deco<Ferris>("Ferris", field, 88, typeof(FerrisView)).GetComponent<FerrisView>();
		GameObject ring = Node("Ring", ferris.transform, typeof(MeshRenderer), typeof(MeshFilter));
		ring.transform.localPosition = new Vector3(0, 6, 0);
		GameObject[] gondolas = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Gondolas are named from 1, while their angles below run 0, 90, 180 and 270 degrees
			// by array index.
			gondolas[i] = Node("Gondola" + (i + 1), ferris.transform, typeof(exSprite), typeof(FerrisGondola));
			Set(gondolas[i].GetComponent<FerrisGondola>(), "m_Sprite", gondolas[i].GetComponent<exSprite>());
		}
		Set(ferris, "ringSpriteAtlas", Atlas("FerrisRing", 1));
		// FerrisRing0 is the single element that Atlas("FerrisRing", 1) makes.
		Set(ferris, "ringSpriteName", "FerrisRing0");
		Set(ferris, "ringMeshObject", ring);
		Set(ferris, "gondolas", gondolas);
		Set(ferris, "gondolaPositionAngle", new[] { 0f, 90f, 180f, 270f });
		Set(ferris, "gondolaOffset", new Vector3(0.3f, -0.5f, 0));
		Set(ferris, "gondolaZ", -0.1f);

		Transform parts = Node("DecoParts", field, typeof(DecoPartConnectManager)).transform;
		// The fence atlas holds FenceJoin0 to FenceJoin15, and the same name array and atlas go to
		// every fence.
		exAtlas fenceAtlas = Atlas("FenceJoin", 16);
		string[] fenceNames = Array.ConvertAll(fenceAtlas.elements, e => e.name);
		for (int i = 0; i < 3; i++) {
			// Fence1 to Fence3 take cells 60 to 62, at (0, 12), (2, 12) and (4, 12).
			DecoPartConnect part = Deco<DecoPartConnect>("Fence" + (i + 1), parts, 60 + i, typeof(exSprite));
			// Deco always adds an ObjectManager, so this lookup finds it.
			part.objManager = part.GetComponent<ObjectManager>();
			Set(part, "m_Sprite", part.GetComponent<exSprite>());
			Set(part, "m_SpriteNames", fenceNames);
			part.GetComponent<exSprite>().atlas = fenceAtlas;
		}

		// The fountain is at (8, 8) and the fireplace at (8, 0), so the first two cats stand at
		// (6, 8) and (6, 0); the third stands at (18, 1), beside the flower bed.
		Cat("FieldCat1", field, fountain.transform.localPosition + new Vector3(-2, 0, 0));
		Cat("FieldCat2", field, fire.transform.localPosition + new Vector3(-2, 0, 0));
		Cat("FieldCat3", field, Position(8) + new Vector3(2, 1, 0));

		AnimalController animals = Node("AnimalController", field, typeof(AnimalController)).GetComponent<AnimalController>();
		// The animal templates are built at the root inside BuildingAssets; only the boxes below
		// hang under the field.
		using (Resources.BuildingAssets()) {
			animals.m_Mole = Node("Mole", null, typeof(exSprite), typeof(MoleAnimationManager)).GetComponent<MoleAnimationManager>();
			animals.m_BigMole = Node("BigMole", null, typeof(exSprite), typeof(MoleAnimationManager)).GetComponent<MoleAnimationManager>();
			animals.m_Crab = Node("Crab", null, typeof(exSprite), typeof(CrabAnimationManager)).GetComponent<CrabAnimationManager>();
			animals.m_BigCrab = Node("BigCrab", null, typeof(exSprite), typeof(CrabAnimationManager)).GetComponent<CrabAnimationManager>();
			animals.m_Butterfly = Node("Butterfly", null, typeof(exSprite), typeof(ButterflyAnimationManager)).GetComponent<ButterflyAnimationManager>();
		}
		animals.m_MoleBox = Node("MoleBox", field).transform;
		animals.m_CrabBox = Node("CrabBox", field).transform;
		animals.m_ButterflyBox = Node("ButterflyBox", field).transform;
		animals.m_BeachBg = Node("BeachBg", field).transform;
		animals.m_BeachBg.localPosition = new Vector3(40, -30, 0);
		animals.m_FlowerBedBox = flowerBeds;

		// The fish path with the values its editor bakes into the hidden fields.
		Transform fishes = Node("FishAnimalController", field, typeof(FishAnimalController)).transform;
		fishes.localPosition = new Vector3(-20, -10, 0);
		FishAnimalPath path = Node("FishPath", fishes, typeof(FishAnimalPath)).GetComponent<FishAnimalPath>();
		path.paths = new[] { new Vector3(-4, 0, 0), new Vector3(0, 3, 0), new Vector3(4, 0, 0), new Vector3(0, -3, 0) };
		Set(path, "amplitude", 0.5f);
		// Clone gives innerPaths its own array holding the same four points, so later edits to one
		// array do not show in the other.
		path.innerPaths = (Vector3[])path.paths.Clone();
		// The directions from the path's center are (-1, 0), (0, 1), (1, 0) and (0, -1).
		path.fromCenter = Array.ConvertAll(path.paths, p => p.normalized);
		// Each side of the closed loop, with the last joined back to the first through % 4, is 5
		// long (a 3-4-5 triangle), so 20 is added.
		for (int i = 0; i < 4; i++)
			path.pathLength += Vector3.Distance(path.paths[i], path.paths[(i + 1) % 4]);
		// The fish starts at the first path point, (-4, 0) in the fish controller's local space.
		Sprite("Fish", fishes).AddComponent<FishAnimationManager>().transform.localPosition = path.paths[0];

		Transform shelves = Node("ShelfList", null).transform;
		for (int i = 0; i < 3; i++) {
			GameObject row = Node("Row" + (i + 1), shelves, typeof(Shelf));
			// Rows stack downward at y 0, -800 and -1600.
			row.transform.localPosition = new Vector3(0, -800 * i, 0);
			Sprite("Item", row.transform);
		}
	}

	static Vector3 Position(int mapId)
	{
		// Integer division picks the row before scaling, so mapId 27 gives ((27 % 10) * 2, (27 /
		// 10) * 2) = (14, 4).
		return new Vector3(mapId % Width * Cell, mapId / Width * Cell, 0);
	}

	/// <summary>An object placed on the map in the cell mapId, with T, a collider to press and the other components.</summary>
	static T Deco<T>(string name, Transform parent, int mapId, params Type[] more) where T : Component
	{
		// Three fixed slots come first, and the extra types are copied in from index 3.
		Type[] types = new Type[more.Length + 3];
		types[0] = typeof(T);
		types[1] = typeof(ObjectManager);
		types[2] = typeof(BoxCollider);
		more.CopyTo(types, 3);
		GameObject go = Node(name, parent, types);
		go.transform.localPosition = Position(mapId);
		// The cell id and the position both come from the same mapId.
		go.GetComponent<ObjectManager>().m_MapId = mapId;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Every point gets moveRatio { 0, 0, 0, 1 }: four entries, matching the four move points, with
	/// only the last nonzero. The params values become actionRatios, which is empty when none are
	/// given.
	/// </summary>
	static Fountain2.MovePoint Point(Fountain2.MoveMethod method, float x, float y, bool exit, params int[] actionRatios)
	{
		return new Fountain2.MovePoint { method = method, point = new Vector3(x, y, 0), exit = exit,
			moveRatio = new System.Collections.Generic.List<int> { 0, 0, 0, 1 }, actionRatios = new System.Collections.Generic.List<int>(actionRatios) };
	}

	/// <summary>
	/// Elements are named prefix plus index, such as "Fire0", and each covers the full unit rect at
	/// size 1 by 1; the atlas gets no name or material.
	/// </summary>
	static exAtlas Atlas(string name, int count)
	{
		exAtlas atlas = ScriptableObject.CreateInstance<exAtlas>();
		atlas.elements = new exAtlas.Element[count];
		for (int i = 0; i < count; i++)
			atlas.elements[i] = new exAtlas.Element { name = name + i, coords = new Rect(0, 0, 1, 1), width = 1, height = 1 };
		return atlas;
	}

	static void Cat(string name, Transform parent, Vector3 position)
	{
		// A cat is only a sprite and a Character, placed at a local position under its parent.
		Node(name, parent, typeof(exSprite), typeof(Character)).transform.localPosition = position;
	}
}

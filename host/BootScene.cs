// The scene "Boot" as the inspector holds it: the cameras, the background, the title, the opening, the loading
// meter, the agreement and advanced dialogs, and the objects that run the boot. Also the small builders other
// scenes use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers a builder for the scene "Boot" and provides the small object factories that the other
/// scene builders call. Build creates the cameras, title, loading meter, opening and dialogs, then
/// hands them to a BootController component. It fills public fields directly and reaches non-public
/// ones through Set. Sprite, Text, Button and Dialog all create their object through Node, which
/// adds every component in one step and then parents it. Build relies on order: the UIController
/// and the boot's NetworkIcon object must exist before NetworkParts.Build, which appends two
/// dialogs to that controller's list.
/// </summary>
public static class BootScene
{
	public static void Register()
	{
		Application.RegisterScene("Boot", Build);
		SoundAssets.Register();
	}

	static void Build()
	{
		// orthographicSize is half the view's height, so the UI camera spans 1136 units top to
		// bottom, while the game camera below spans 40.
		Camera uiCamera = Node("UICamera", null, typeof(Camera)).camera;
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = 568;
		GameObject gameCamera = Node("GameCamera", null, typeof(Camera));
		gameCamera.tag = "MainCamera";
		gameCamera.camera.orthographic = true;
		gameCamera.camera.orthographicSize = 20;
		// At z -100 the game camera sits in front of objects at z 0 and, by default, looks along
		// +z.
		gameCamera.transform.position = new Vector3(0, 0, -100);
		Node("Bg", Node("BgParent", null).transform, typeof(exSpriteBorder));

		// Dialog returns the object inactive; only its text and close button are wired, and the
		// button targets the dialog itself.
		GameObject advanced = Dialog("DialogAdvanced", uiCamera.transform, typeof(AdvancedDialog));
		advanced.GetComponent<AdvancedDialog>().m_Text = Text("Text", advanced.transform, null);
		Button("CloseButton", advanced.transform, advanced, "CLOSE");
		// UIController starts with this one dialog; NetworkParts.Build later replaces the array
		// with a copy that also holds the network error and no-connection dialogs, so that call
		// must stay after this one.
		Node("UIController", uiCamera.transform, typeof(UIController)).GetComponent<UIController>().m_Dialogs = new[] { advanced };

		Title title = Node("Title", null, typeof(Title)).GetComponent<Title>();
		// The title objects are the background and logo sprites in that order; the start button
		// below targets the Title object, so its release reaches Title.
		title.m_TitleObjects = new[] { Sprite("TitleBg", title.transform), Sprite("TitleLogo", title.transform) };
		title.m_ShootingStar = Node("ShootingStar", title.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		title.m_UI = Node("TitleUI", title.transform);
		Button("StartButton", title.m_UI.transform, title.gameObject, "START");

		GameObject loading = Node("Loading", null);
		GameObject loadingBg = Node("LoadingBg", loading.transform);
		Sprite("LoadingBgSprite", loadingBg.transform);
		GameObject meter = Node("LoadingMeter", loading.transform);

		Opening opening = Node("Opening", null, typeof(Opening)).GetComponent<Opening>();
		opening.m_Pictures = new[] { Sprite("Story1", opening.transform), Sprite("Story2", opening.transform), Sprite("Story3", opening.transform) };
		opening.m_Fall = Sprite("FallCat", opening.transform).transform;

		// The agreement dialog is built at the root, not under the UI camera, and its text reads
		// the AGREEMENT_TEXT key.
		GameObject agreement = Dialog("DialogAgreement", null, typeof(AgreementDialog));
		Text("Text", agreement.transform, "AGREEMENT_TEXT");
		Button("AgreeButton", agreement.transform, agreement, "AGREE");

		// The boot controller receives the parts built above; the three fields filled through Set
		// are ones its class keeps non-public.
		BootController boot = Node("BootController", null, typeof(BootController)).GetComponent<BootController>();
		boot.Loading = loading;
		boot.m_LoadingBg = loadingBg;
		boot.m_LoadingMeter = meter;
		boot.m_Meter = Node("Meter", meter.transform, typeof(exSpriteBorder)).GetComponent<exSpriteBorder>();
		boot.m_LoadingPercentText = Text("Percent", meter.transform, null);
		boot.m_LoadingString = Text("LoadingString", loading.transform, "LOADING").gameObject;
		boot.Opening = opening.gameObject;
		boot.m_opening = opening;
		boot.openingCamera = Node("OpeningCamera", opening.transform, typeof(Camera)).camera;
		boot.m_whiteBg = Sprite("WhiteBg", null);
		// The white background is built active and then switched off, so it starts hidden.
		boot.m_whiteBg.SetActive(false);
		boot.NetWorkIcon = Node("NetworkIcon", null);
		boot.m_AgreementDialog = agreement.GetComponent<AgreementDialog>();
		Set(boot, "title", title);
		Set(boot, "titleCamera", Node("TitleCamera", null, typeof(Camera)).camera);
		Set(boot, "useMaterials", new Material[0]);
		// The loading objects are hidden only after they are assigned; the meter and its children
		// stay active inside the hidden parent.
		loading.SetActive(false);
		loadingBg.SetActive(false);

		Node("FunctionController", null, typeof(FunctionController));
		// strings.tsv is read at build time from Program.DataPath, in the format ReadStrings
		// parses.
		Node("GameString", null, typeof(GameString)).GetComponent<GameString>().Strings = ReadStrings(Path.Combine(Program.DataPath, "strings.tsv"));
		Node("HTTP", null, typeof(HTTP)).GetComponent<HTTP>().HttpHostType = HTTP_HOST.LOCAL;
		Node("TouchController", null, typeof(TouchController)).GetComponent<TouchController>().m_Camera = uiCamera;
		SoundAssets.Build();
		// Passes the same object the boot holds as NetWorkIcon, so the NetworkIcon component lands
		// on it.
		NetworkParts.Build(uiCamera.transform, boot.NetWorkIcon);
	}

	/// <summary>A new object under parent (or at the root) with the given components.</summary>
	public static GameObject Node(string name, Transform parent, params Type[] components)
	{
		// GameObject's constructor adds every listed type as a component at once; a null parent
		// leaves the object at the scene root.
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	public static GameObject Sprite(string name, Transform parent)
	{
		return Node(name, parent, typeof(exSprite));
	}

	/// <summary>A text; with a key, it shows that GameString text.</summary>
	public static TextMeshHelper Text(string name, Transform parent, string key)
	{
		// A TextMesh is added alongside the helper; a null key stores no GameString key.
		TextMeshHelper text = Node(name, parent, typeof(TextMesh), typeof(TextMeshHelper)).GetComponent<TextMeshHelper>();
		text.m_KeyString = key;
		return text;
	}

	/// <summary>A button whose release calls ButtonReleased(button) on target; its label shows the text of key.</summary>
	public static ButtonManager Button(string name, Transform parent, GameObject target, string key)
	{
		GameObject go = Node(name, parent, typeof(BoxCollider), typeof(ButtonManager));
		go.tag = "Button";
		// Every button gets 0.1 second Press and Release clips, and its label is a child Text that
		// shows key, or carries no key when key is null.
		Clips(go, "Press", 0.1f, "Release", 0.1f);
		Text("Label", go.transform, key);
		ButtonManager button = go.GetComponent<ButtonManager>();
		button.Target = target;
		return button;
	}

	/// <summary>An inactive dialog with the open and close animations UIController plays.</summary>
	public static GameObject Dialog(string name, Transform parent, Type dialog)
	{
		// The given dialog type is the only component besides the Animation; the open and close
		// clips last 0.3 seconds each.
		GameObject go = Node(name, parent, dialog);
		Clips(go, "OpenDialog", 0.3f, "CloseDialog", 0.3f);
		go.SetActive(false);
		return go;
	}

	/// <summary>Adds an Animation holding clips given as name, length pairs.</summary>
	public static Animation Clips(GameObject go, params object[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		// Arguments are read in pairs: for ("Press", 0.1f, "Release", 0.1f), i is 0 and then 2,
		// adding Press and Release under their own names. Each length must be a boxed float,
		// because unboxing a boxed int or double to float throws InvalidCastException.
		for (int i = 0; i < clips.Length; i += 2)
			animation.AddClip(new AnimationClip((string)clips[i], (float)clips[i + 1]), (string)clips[i]);
		return animation;
	}

	/// <summary>Sets a serialized field the code keeps private.</summary>
	public static void Set(object target, string field, object value)
	{
		// GetField searches public and non-public instance fields of the object's runtime type;
		// private fields declared in a base class are not found, and an unknown name returns null,
		// so SetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>The data table of that class, read from data/NAME.json.</summary>
	public static ScriptableObject Table(string name)
	{
		// The type is looked up by name in the Assembly-CSharp assembly, and PopulateObject fills
		// the new instance's fields in place from the JSON file of the same name.
		ScriptableObject table = ScriptableObject.CreateInstance(Type.GetType(name + ", Assembly-CSharp"));
		Newtonsoft.Json.JsonConvert.PopulateObject(File.ReadAllText(Path.Combine(Program.DataPath, name + ".json")), table);
		return table;
	}

	/// <summary>The string table: key, IsWord (0/1), column 0, column 1, tab separated; '#' starts a comment line.</summary>
	public static GameString.LocalStrings[] ReadStrings(string path)
	{
		List<GameString.LocalStrings> strings = new List<GameString.LocalStrings>();
		foreach (string line in File.ReadAllLines(path))
		{
			// Only blank lines and lines whose first character is '#' are skipped; a '#' later in
			// a line is kept as text.
			if (line.Length == 0 || line[0] == '#')
				continue;
			string[] cols = line.Split('\t');
			// Only the exact string "1" marks a word. Columns from index 2 go into Strings from
			// index 0, so "K\t0\ta\tb" gives ID K, IsWord false, Strings[0] a and Strings[1] b.
			GameString.LocalStrings entry = new GameString.LocalStrings { ID = cols[0], IsWord = cols[1] == "1" };
			for (int i = 2; i < cols.Length; i++)
				entry.Strings[i - 2] = cols[i];
			strings.Add(entry);
		}
		return strings.ToArray();
	}
}

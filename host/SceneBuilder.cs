using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the scene the scripts expect, as a Unity scene file would: the root "App" object with
/// AppController, the main camera, a LeanTouch, and every serialized field filled the moment its
/// component appears (GameObject.onAutoComponent). What an inspector would hold comes from the
/// table at the top; everything else follows the field names.
/// </summary>
public static class SceneBuilder
{
	// ---------------------------------------------------------------- the inspector table

	/// <summary>
	/// Scene objects carry these names (ScenesController matches "2.", "3." and "9.") and are saved
	/// inactive: each wakes when ScenesController first shows it, after its Init.
	/// </summary>
	static readonly Dictionary<string, string> ObjectNames = new Dictionary<string, string> {
		["_goSceneMenu"] = "1.SceneMenu", ["_goSceneGame"] = "2.SceneGame",
		["_goSceneGamePause"] = "3.SceneGamePause", ["_goSceneGameOver"] = "4.SceneGameOver",
		["_goSceneSelectLevel"] = "5.SceneSelectLevel", ["_goSceneInstruction"] = "6.SceneInstruction",
		["_goSceneAbout"] = "7.SceneAbout", ["_goSceneLevel"] = "8.SceneLevel",
		["_goSceneLuckyWheel"] = "9.SceneLuckyWheel",
	};

	/// <summary>
	/// The ButtonsController handler each button sends on click ("Holder.field" wins over "field").
	/// Buttons also send ButtonPressed / ButtonReleased on down / up, mascots do not.
	/// </summary>
	static readonly Dictionary<string, string> Handlers = new Dictionary<string, string> {
		["MenuComponents._goBtnPlay"] = "ButtonPlayMenu", ["_goBtnAbout"] = "ButtonAboutMenu",
		["MenuComponents._goBtnInstructions"] = "ButtonInstMenu", ["_goBtnMusic"] = "ButtonSwitchMusic",
		["_goBtnQuit"] = "ButtonShowQuit", ["_goBtnQuitYes"] = "ButtonQuitGame",
		["_goBtnQuitNo"] = "ButtonHideQuit", ["_goBtnLuckyWheel"] = "BtnLuckyWheel",
		["_goBtnBack"] = "BackButton",
		["SceneLevelComponents._goBtnPlay"] = "ButtonPlaySelectedLevel",
		// level select prefabs (SceneSelectLevel sets their target in code): the clone of the left
		// prefab is its "nextArrow" ("UpArrow"), the right one its "prevArrow" ("DownArrow")
		["_goBtnLevelPrefab"] = "ButtonSelectLevel", ["_goSetPrefab"] = "ButtonMoveToLevelSet",
		["_goLeftArrowPrefab"] = "ButtonNextLevelSet", ["_goRightArrowPrefab"] = "ButtonPreviousLevelSet",
		// game
		["_goPauseBtn"] = "BackButton", ["_goWinGoal"] = "ButtonHideLevelGoals",
		["_goBonusMove"] = "BtnBonusMove", ["_goBonusDestroy"] = "BtnBonusDestroy",
		["_goBonusRandom"] = "BtnBonusRandom",
		// result screen and its reward window
		["SceneGameOverComponents._goBtnLevels"] = "BackButton",
		["_goBtnNextOrRestart"] = "ButtonNextOrRestart", ["_goBtnRestartOrHome"] = "ButtonHomeOrRestart",
		["SceneGameOverComponents._goWinWindow"] = "ButtonHideReward",
		["SceneGameOverComponents._goMask"] = "ButtonHideReward",
		["SceneGameOverComponents._goKura"] = "KuriatkoPressed",
		["SelectLevelsComponents._goKura"] = "KuriatkoPressedRandom",
		// pause and its confirmation; lucky wheel
		["_goBtnResume"] = "BackButton", ["_goBtnRestart"] = "ButtonPauseRestart",
		["_goBtnSelectLevel"] = "ButtonPauseSelectLevel", ["GamePauseComponents._goBtnInstructions"] = "ButtonsInstPause",
		["_goBtnConfirmYes"] = "ButtonPauseConfirmYes", ["_goBtnConfirmNo"] = "ButtonPauseConfirmNo",
		["_goBtnSpin"] = "ButtonSpinWheel", ["LuckyWheelComponents._goKura"] = "KuriatkoPressedRandom",
	};

	/// <summary>Labels that carry their caption as child 0 (SceneGame reads GetChild(0)).</summary>
	static readonly HashSet<string> Captioned = new HashSet<string> {
		"_goModeLblMoves", "_goModeLblBlocksMoves", "_goModeLblDownfallMoves", "_goModeLblEscapelMoves",
	};

	/// <summary>Windows that open on demand: what sits inside them, and that they are saved closed.</summary>
	static readonly Dictionary<string, string> Inside = new Dictionary<string, string> {
		["MenuComponents._goBtnQuitYes"] = "_goQuitWindow", ["MenuComponents._goBtnQuitNo"] = "_goQuitWindow",
		["MenuComponents._goQuitLabel"] = "_goQuitWindow",
		 ["SceneGameOverComponents._goTopLabel"] = "_goWinWindow",
		["SceneGameOverComponents._goCount"] = "_goWinWindow", ["SceneGameOverComponents._goBooster"] = "_goWinWindow",
		["SceneGameOverComponents._goDesc"] = "_goWinWindow",
	};
	static readonly HashSet<string> SavedClosed = new HashSet<string> {
		"MenuComponents._goQuitWindow", "MenuComponents._goQuitMask",
		"SceneGameOverComponents._goWinWindow", "SceneGameOverComponents._goMask",
	};

	/// <summary>Value-type fields an inspector sets (all others keep their defaults).</summary>
	static readonly Dictionary<string, object> Values = new Dictionary<string, object> {
		["ScoreSystem._iScoreJewel"] = 20, ["ScoreSystem._iScoreBlock"] = 50,
		["ScoreSystem._iScoreEscape"] = 2000, ["ScoreSystem._iScoreCage"] = 30,
		["ScoreSystem._iScoreBox"] = 40, ["ScoreSystem._iScoreAround"] = 150,
		["ScoreSystem._iScoreDoubleAroundComb"] = 400, ["ScoreSystem._iScoreHorVerComb"] = 300,
		["ScoreSystem._iScoreVertical"] = 100, ["ScoreSystem._iScoreHorizontal"] = 100,
		["ScoreSystem._iScoreAroundComb"] = 250, ["ScoreSystem._iScoreDownFall"] = 200,
		["ScoreSystem._iScoreSpektrum"] = 500, ["ScoreSystem._iScoreHappyMmnt"] = 100,
		["LevelConfig._v3ScalePortrait"] = Vector3.one,
	};

	/// <summary>Clip fields whose clip the code asks for by name; other clips take the field name.</summary>
	static readonly Dictionary<string, string> ClipNames = new Dictionary<string, string> {
		["_Hint"] = "jewelHint", ["_ClassicBomb"] = "jewelClassicBomb",
		["_DestroyBooster"] = "destroyBooster", ["_DestroyBooster2"] = "destroyBooster2",
	};

	/// <summary>Clips played by name: every Animation gets them, as the scene's animations hold them.</summary>
	static readonly string[] ClipsPlayedByName = {
		"mainBackgroundUp", "mainBackgroundDown", "quitMoveUp", "quitMoveDown", "gameShow", "gameHide",
		"btnHideScaleDown", "btnShowMoveUp 1", "btnHideMoveDown 1", "sceneGameTopShow", "sceneGameTopHide",
		"resultRewardScaleUp", "hideScaleDown", "showScaleUp", "WheelKuraUp", "WheelKuraDown",
		"explosionScore", "jewelClassicBomb", "jewelHint", "destroyBooster", "destroyBooster2",
		"jewelRotateScaleDown", "jewelRotateScaleUp",
	};

	/// <summary>Clip lengths in seconds: the jewels' own clips (AnimInfo) are quick, the rest take half a second.</summary>
	static float ClipLength(string clip) => JewelClips.Contains(clip) ? 0.3f : 0.5f;
	static readonly HashSet<string> JewelClips = new HashSet<string>(typeof(AnimInfo).GetFields()
		.Select(f => ClipNames.TryGetValue(f.Name, out string n) ? n : f.Name)) { "jewelRotateScaleDown", "jewelRotateScaleUp" };

	/// <summary>Array sizes: what their users index; arrays the code fills itself stay empty.</summary>
	static int ArraySize(string field) =>
		field == "_goBtnLevels" ? TmpData._iTotalLevels : field.StartsWith("fonts") ? 14 : 3;
	static readonly HashSet<string> FilledByCode = new HashSet<string> { "_goBtnLevels" };

	public const int ScreenWidth = 720, ScreenHeight = 1280;
	const float CameraSize = 9f;

	// ---------------------------------------------------------------- the builder

	static readonly Assembly GameAssembly = typeof(AppController).Assembly;
	static AppController _app;
	static Dictionary<string, UnityEngine.Object> _assets;
	static tk2dSpriteCollectionData _spriteCollection;

	public static GameObject Build()
	{
		_assets = new Dictionary<string, UnityEngine.Object>();
		_spriteCollection = null;
		Screen.width = ScreenWidth;
		Screen.height = ScreenHeight;
		GameObject.onAutoComponent = Fill;

		new GameObject("LeanTouch").AddComponent<Lean.Touch.LeanTouch>();

		// Inactive while it is filled, so AppController wakes up with its fields set, as on scene load.
		GameObject root = new GameObject("App") { autoComponents = true };
		root.SetActive(false);
		_app = root.AddComponent<AppController>();
		Fill(_app);

		GameObject camera = _app._components._goMainCamera;
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = CameraSize;
		// Game asks Camera.main.transform.parent for the CameraController.
		camera.transform.SetParent(_app._controllers._goControllerCamera.transform);
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);

		root.SetActive(true);
		return root;
	}

	/// <summary>Fills a component the scene holds: the host's GameObject.onAutoComponent.</summary>
	public static void Fill(Component c)
	{
		if (c is Animation anim)
		{
			foreach (string name in ClipsPlayedByName)
				if (anim.GetClip(name) == null) anim.AddClip(Clip(name), name);
			if (anim.clip == null) anim.clip = Clip(c.gameObject.name);
		}
		else if (c is TextMeshPro text && text.font == null && _app != null)
			text.font = _app.fontsDefault[0];
		else if (c is tk2dUIItem item)
			Wire(item, Handler(null, c.gameObject.name));
		else if (c.GetType().Assembly == GameAssembly)
			FillFields(c, c.GetType(), c.gameObject, 0);
	}

	static void FillFields(object target, Type type, GameObject owner, int depth)
	{
		foreach (FieldInfo f in SerializedFields(type))
		{
			Type ft = f.FieldType;
			object cur = f.GetValue(target);
			string holder = f.DeclaringType.Name;
			if (Values.TryGetValue(holder + "." + f.Name, out object v))
				f.SetValue(target, v);
			else if (ft.IsArray && IsAsset(ft.GetElementType()))
				f.SetValue(target, FillArray((Array)cur, ft.GetElementType(), f.Name, owner));
			else if (!IsNull(cur) && !IsHolder(ft))
				continue;
			else if (ft == typeof(GameObject))
				f.SetValue(target, MakeObject(f.Name, holder, owner));
			else if (IsAsset(ft))
				f.SetValue(target, Asset(ft, ClipNames.TryGetValue(f.Name, out string n) ? n : f.Name));
			else if (ft == typeof(AppController))
				f.SetValue(target, _app);
			else if (ft == typeof(tk2dSpriteCollectionData))
				f.SetValue(target, SpriteCollection());
			else if (IsHolder(ft) && depth < 8)
			{
				if (cur == null) f.SetValue(target, cur = Activator.CreateInstance(ft, true));
				FillFields(cur, ft, owner, depth + 1);
			}
		}
		foreach (FieldInfo f in SerializedFields(type).Where(f => f.FieldType == typeof(GameObject)))
		{
			string key = f.DeclaringType.Name + "." + f.Name;
			GameObject go = (GameObject)f.GetValue(target);
			if (Inside.TryGetValue(key, out string window) && type.GetField(window)?.GetValue(target) is GameObject parent)
				go.transform.SetParent(parent.transform);
			if (SavedClosed.Contains(key)) go.SetActive(false);
		}
	}

	static Array FillArray(Array cur, Type elem, string field, GameObject owner)
	{
		Array a = cur ?? Array.CreateInstance(elem, ArraySize(field));
		if (FilledByCode.Contains(field)) return a;
		for (int i = 0; i < a.Length; i++)
		{
			if (!IsNull(a.GetValue(i))) continue;
			a.SetValue(elem == typeof(GameObject) ? MakeObject(field + i, null, owner) : Asset(elem, field + i), i);
		}
		return a;
	}

	/// <summary>A child named after the field, a prefab outside the scene, or a button wired to its handler.</summary>
	static GameObject MakeObject(string field, string holder, GameObject owner)
	{
		bool prefab = field.StartsWith("_goPref") || field.EndsWith("Prefab");
		GameObject go = new GameObject(ObjectNames.TryGetValue(field, out string n) ? n : field);
		go.isPrefab = prefab;
		go.autoComponents = true;
		if (!prefab) go.transform.SetParent(owner.transform);
		if (ObjectNames.ContainsKey(field)) go.SetActive(false);
		if (Captioned.Contains(field)) new GameObject(field + "Caption") { autoComponents = true }.transform.SetParent(go.transform);
		string handler = Handler(holder, field);
		if (handler != null) Wire(go.AddComponent<tk2dUIItem>(), handler);
		return go;
	}

	static string Handler(string holder, string field)
	{
		if (holder != null && Handlers.TryGetValue(holder + "." + field, out string h)) return h;
		if (Handlers.TryGetValue(field, out h)) return h;
		return null;
	}

	static void Wire(tk2dUIItem item, string handler)
	{
		item.sendMessageTarget = _app._controllers._goControllerButtons;
		if (handler == null) return;
		item.SendMessageOnClickMethodName = handler;
		bool mascot = handler.StartsWith("Kuriatko");
		item.SendMessageOnDownMethodName = mascot ? null : "ButtonPressed";
		item.SendMessageOnUpMethodName = mascot ? null : "ButtonReleased";
	}

	/// <summary>One asset per name, as a project holds one clip / font per file.</summary>
	static UnityEngine.Object Asset(Type type, string name)
	{
		string key = type.Name + ":" + name;
		if (_assets.TryGetValue(key, out UnityEngine.Object asset)) return asset;
		if (type == typeof(AnimationClip)) asset = new AnimationClip { name = name, length = ClipLength(name) };
		else if (type == typeof(AudioClip)) asset = new AudioClip { name = name, length = 0.5f };
		else { asset = ScriptableObject.CreateInstance<TMP_FontAsset>(); asset.name = name; }
		return _assets[key] = asset;
	}

	static AnimationClip Clip(string name) => (AnimationClip)Asset(typeof(AnimationClip), name);

	static tk2dSpriteCollectionData SpriteCollection()
	{
		if (_spriteCollection != null) return _spriteCollection;
		GameObject go = new GameObject("SpriteCollection") { isPrefab = true };
		return _spriteCollection = go.AddComponent<tk2dSpriteCollectionData>();
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (Type t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					yield return f;
	}

	static bool IsAsset(Type t) =>
		t == typeof(GameObject) || t == typeof(AnimationClip) || t == typeof(AudioClip) || t == typeof(TMP_FontAsset);

	static bool IsHolder(Type t) =>
		t.IsClass && t.Assembly == GameAssembly && t.IsDefined(typeof(SerializableAttribute), false)
		&& !typeof(UnityEngine.Object).IsAssignableFrom(t);

	static bool IsNull(object o) => o == null || (o is UnityEngine.Object uo && uo == null);
}

// The match scene ("Game", loaded by FBInGameTempJump and the debug lobby): the objects the scene holds, made as
// the scene file would. The stage scene (StageNNN) and bundles are not here: GameManager's own path for a stage
// that does not load goes on, and the stand-in gives blank placeholders for the prefabs the scene references.
using System;
using System.Collections.Generic;
using System.Reflection;
using FB;
using UnityEngine;
using Object = UnityEngine.Object;
using ControlID = FB.UIControl.ControlID;

public static class GameScene
{
	public static void Register()
	{
		UnityEngine.SceneManagement.SceneManager.RegisterBuilder("Game", Build);
		UnityEngine.SceneManagement.SceneManager.RegisterBuilder("CinematicStage003_GAME", BuildCinematic);
		for (int i = 0; i <= 6; i++)
		{
			UnityEngine.SceneManagement.SceneManager.RegisterBuilder("Stage00" + i, BuildStage);
		}
	}

	static void Build()
	{
		GameObject scene = new GameObject("Game");
		scene.SetActive(false);
		GameObject manager = Make("GameManager", scene);
		// The match phases are children of the GameManager: it finds them with GetComponentsInChildren.
		foreach (Type phase in new[] { typeof(MatchWaiting), typeof(Opening), typeof(Jumpball), typeof(AttackReady), typeof(BallClearBehaviour),
			typeof(Playing), typeof(GoalIn), typeof(ShotclockViolation), typeof(ExtraTimeAttack), typeof(MatchEndResult) })
		{
			Make(phase.Name, manager).AddComponent(phase);
		}
		List<Component> parts = new List<Component> { manager.AddComponent<CheerLeaderManager>(), manager.AddComponent<GameManager>() };
		foreach (Type part in new[] { typeof(HostController), typeof(CharacterManager), typeof(ReplayManager), typeof(AIManager),
			typeof(CameraManager), typeof(SoundManager), typeof(UIInMatchIndicator), typeof(Ball) })
		{
			parts.Add(Make(part.Name, scene).AddComponent(part));
		}
		// The sound manager holds the match commentary (MCU) and its audio source.
		GameObject sound = parts.Find(p => p is SoundManager).gameObject;
		sound.AddComponent<AudioSource>();
		sound.AddComponent<MCU>();
		// The ball holds its controls, one a BallBehaviour.ID, the referee's counting machine and its effects.
		foreach (Type control in new[] { typeof(Rigidbody), typeof(SphereCollider), typeof(PigeonCoopToolkit.Effects.Trails.SmoothTrail), typeof(PhysicsBallControl), typeof(CharacterBallControl), typeof(PassBallControl), typeof(ShootBallControl),
			typeof(ManualBallControl), typeof(CountingMachine), typeof(BallEffectController) })
		{
			parts[parts.Count - 1].gameObject.AddComponent(control);
		}
		HashSet<object> seen = new HashSet<object>();
		foreach (Component part in parts)
		{
			Fill(part, part.gameObject, seen, 0);
		}
		// The character prefab: a Character whose fsm object holds one of each action (CharacterBehaviour) by its ID.
		CharacterManager characters = scene.GetComponentInChildren<CharacterManager>(true);
		Object.DestroyImmediate(characters.characterPrefab);
		characters.characterPrefab = (GameObject)Object.CreatePlaceholder(typeof(GameObject), "Character");
		Character character = characters.characterPrefab.AddComponent<Character>();
		// Its voice and effects sound from two sources (CharacterSound).
		characters.characterPrefab.AddComponent<AudioSource>();
		characters.characterPrefab.AddComponent<AudioSource>();
		HashSet<CharacterBehaviour.ID> actions = new HashSet<CharacterBehaviour.ID>();
		foreach (Type action in typeof(CharacterBehaviour).Assembly.GetTypes())
		{
			if (action.IsSubclassOf(typeof(CharacterBehaviour)) && !action.IsAbstract)
			{
				// Disabled until the character switches to it.
				CharacterBehaviour behaviour = (CharacterBehaviour)character.fsm.AddComponent(action);
				behaviour.enabled = false;
				if (!actions.Add(behaviour.charBehavID))
				{
					Object.DestroyImmediate(behaviour);
				}
			}
		}
		// The mark under each character: its look a UICharacterMark.Mode, and the sectors drawn by their mesh renderers.
		Object.DestroyImmediate(characters.characterMarkPrefab);
		characters.characterMarkPrefab = (GameObject)Object.CreatePlaceholder(typeof(GameObject), "CharacterMark");
		UICharacterMark mark = characters.characterMarkPrefab.AddComponent<UICharacterMark>();
		mark.markData = new UICharacterMark.MarkData[Enum.GetValues(typeof(UICharacterMark.Mode)).Length];
		for (int i = 0; i < mark.markData.Length; i++)
		{
			mark.markData[i] = new UICharacterMark.MarkData { name = ((UICharacterMark.Mode)i).ToString(), color = Color.white, scale = Vector2.one };
		}
		foreach (string part in new[] { "new_mark_sector120", "new_mark_sector180", "circleRender", "arcRenderer", "mark_Cicle" })
		{
			GameObject go = Make(part, characters.characterMarkPrefab);
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.material = new Material(Shader.Find("Standard"));
			FieldInfo f = typeof(UICharacterMark).GetField(part);
			f.SetValue(mark, f.FieldType == typeof(GameObject) ? go : renderer);
		}
		// What the scene's templates hold inside: the rows the UI clones read two texts each.
		foreach (UIPresentCondition condition in scene.GetComponentsInChildren<UIPresentCondition>(true))
		{
			// The rows in UpdateCondition's order.
			condition.labels = new[] { "score", "rebound", "steal", "threepoints", "block", "loose", "points", "assist" };
			Texts(condition.item, 2);
		}
		// The loading screen's six character slots (two rows of three), which an online match fills.
		foreach (UILoading loading in scene.GetComponentsInChildren<UILoading>(true))
		{
			loading.loadingCharacterSlot = new UILoadingCharacterSlot[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject slot = Make("CharacterSlot" + i, loading.gameObject);
				loading.loadingCharacterSlot[i] = slot.AddComponent<UILoadingCharacterSlot>();
				Fill(loading.loadingCharacterSlot[i], slot, seen, 0);
			}
		}
		foreach (UIChatView chat in scene.GetComponentsInChildren<UIChatView>(true))
		{
			Texts(chat.chatViewListThread, 2);
		}
		foreach (UIScoreboard board in scene.GetComponentsInChildren<UIScoreboard>(true))
		{
			board.gaugeGradation = new[] { Color.white };
		}
		// The on-screen controls' objects (UIControl, in ControlID order): the joystick, the four action buttons, fever (the
		// fever button) and control change, each where the layout editor's scene has it (ControlScenes); their scripts and
		// art are the GameUI prefab's, not here. A saved layout moves them (UIControl.Awake).
		foreach (UIControl control in scene.GetComponentsInChildren<UIControl>(true))
		{
			Vector2[] places = { new Vector2(-440f, -160f), new Vector2(540f, -260f), new Vector2(400f, -260f), new Vector2(540f, -120f),
				new Vector2(400f, -120f), new Vector2(260f, -260f), new Vector2(540f, 20f) };
			control.controls = new UIControl.Control[places.Length];
			for (int i = 0; i < places.Length; i++)
			{
				ControlID id = (ControlID)i;
				GameObject go = id == ControlID.Fever ? control.feverButton.gameObject : new GameObject(id.ToString());
				// (Off while its transform is swapped: out of the scene for that moment, it would wake.)
				go.SetActive(false);
				go.AddComponent<RectTransform>();
				go.transform.SetParent(control.transform, false);
				go.SetActive(true);
				((RectTransform)go.transform).anchoredPosition = places[i];
				control.controls[i] = new UIControl.Control { id = id, controlObject = go };
			}
		}
		// The camera switch drives the match camera under it, over its sequence of camera kinds.
		foreach (CameraDirectSwitch cameras in scene.GetComponentsInChildren<CameraDirectSwitch>(true))
		{
			Object.DestroyImmediate(cameras.mainCamera.gameObject);
			GameObject camera = Make("MainCamera", cameras.gameObject);
			cameras.mainCamera = camera.AddComponent<Camera>();
			ArcadeCamera arcade = camera.AddComponent<ArcadeCamera>();
			Object.DestroyImmediate(arcade.m_cameraDirectSwith.gameObject);
			arcade.m_cameraDirectSwith = cameras;
			camera.AddComponent<CameraMovement>();
			cameras.sequences = new[] { CameraDirectSwitch.CameraDirectTypes.Default };
		}
		scene.SetActive(true);
		Debug.Log("start: game scene built");
	}

	// The match's cinematic scene (CinematicController loads it additively): one cutscene a CinematicScene.Type, of
	// the timeline's own default length; its tracks and characters are assets that are not here.
	static void BuildCinematic()
	{
		GameObject scene = new GameObject("CinematicScene");
		foreach (CinematicScene.Type type in Enum.GetValues(typeof(CinematicScene.Type)))
		{
			Make(type.ToString(), scene).AddComponent<CinemaDirector.Cutscene>();
		}
		scene.AddComponent<CinematicScene>().PackCinematics("Stage003");
	}

	// The stage scene (StageNNN, loaded additively by GameManager.SetStage): the half court in the metres the code
	// measures (the rim over (0, 12), as BallAnimation.shootArcCenter; the baseline at z 13.5), the areas the stage
	// table sizes around their objects, and the three-point line as the wall the code casts rays against: an arc of
	// 6.75 m around the rim that goes straight to the baseline from z 9.375 (Stage.meshRectMinZ).
	static void BuildStage()
	{
		GameObject root = new GameObject("Stage");
		root.SetActive(false);
		Stage stage = root.AddComponent<Stage>();
		stage.stage = Make("Court", root);
		stage.rim = Make("Rim", root).transform;
		stage.rim.position = new Vector3(0f, 3.05f, 12f);
		stage.characterMovableArea = Make("CharacterMovableArea", root).AddComponent<BoxCollider>();
		stage.characterMovableArea.transform.position = new Vector3(0f, 0f, 6.5f);
		stage.ballRestrictedArea = Make("BallRestrictedArea", root).AddComponent<BoxCollider>();
		stage.ballRestrictedArea.transform.position = new Vector3(0f, 0f, 6.5f);
		stage.ballRestrictedArea.size = new Vector3(15f, 20f, 14f);
		stage.ThreePointCollideMesh = Make("ThreePointLine", root).AddComponent<MeshCollider>();
		List<Vector3> line = new List<Vector3>();
		float side = Mathf.Sqrt(6.75f * 6.75f - (12f - 9.375f) * (12f - 9.375f));
		line.Add(new Vector3(-side, 0f, 13.5f));
		for (int i = 0; i <= 16; i++)
		{
			float a = Mathf.Lerp(Mathf.Atan2(9.375f - 12f, -side), Mathf.Atan2(9.375f - 12f, side), i / 16f);
			line.Add(new Vector3(Mathf.Cos(a) * 6.75f, 0f, 12f + Mathf.Sin(a) * 6.75f));
		}
		line.Add(new Vector3(side, 0f, 13.5f));
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach (Vector3 p in line)
		{
			vertices.Add(p + Vector3.down);
			vertices.Add(p + Vector3.up);
		}
		for (int i = 0; i + 3 < vertices.Count; i += 2)
		{
			triangles.AddRange(new[] { i, i + 1, i + 2, i + 1, i + 3, i + 2 });
		}
		stage.ThreePointCollideMesh.sharedMesh = new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
		Fill(stage, root, new HashSet<object>(), 0);
		root.SetActive(true);
		Debug.Log("start: stage scene built");
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static void Texts(GameObject parent, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Make("Text" + i, parent).AddComponent<UnityEngine.UI.Text>();
		}
	}

	// The scene's UI and controllers nest deeper than the stand-in's one level of placeholders: a script's script
	// fields (and its [Serializable] groups of them) left empty are given their own object, as the scene file holds them.
	public static void Fill(object part, GameObject owner, HashSet<object> seen, int depth)
	{
		if (depth > 5 || !seen.Add(part))
		{
			return;
		}
		for (Type t = part.GetType(); t != null && t.Assembly == typeof(GameManager).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				object value = f.GetValue(part);
				// (Fields of a character's parts point at the characters the match makes, never at a scene object.)
				if (!(f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false)) || ft.IsAbstract || ft == typeof(Component)
					|| ft == typeof(Character) || ft == typeof(CharacterSkill) || typeof(CharacterBehaviour).IsAssignableFrom(ft))
				{
					if (value is Component && ((Component)value).GetComponent<Character>() != null)
					{
						Object.DestroyImmediate(((Component)value).gameObject);
						f.SetValue(part, null);
					}
					continue;
				}
				if (ft.IsClass && ft.IsSerializable && ft.Assembly == t.Assembly && !typeof(Object).IsAssignableFrom(ft))
				{
					if (value == null && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						f.SetValue(part, value = Activator.CreateInstance(ft));
					}
					if (value != null)
					{
						Fill(value, owner, seen, depth + 1);
					}
					continue;
				}
				if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
				{
					continue;
				}
				if (value == null)
				{
					// A placeholder in the scene: it adds a component asked of it, as the stand-in's placeholders do.
					GameObject go = (GameObject)Object.Instantiate(Object.CreatePlaceholder(typeof(GameObject), f.Name), owner.transform);
					go.name = f.Name;
					f.SetValue(part, value = ft == typeof(GameObject) ? go : ft == typeof(Transform) ? go.transform : go.GetComponent(ft) ?? go.AddComponent(ft));
				}
				if (value is MonoBehaviour && ft.Assembly == t.Assembly)
				{
					Fill(value, ((Component)value).gameObject, seen, depth + 1);
				}
			}
		}
	}
}

// The match scene ("Game", loaded by FBInGameTempJump and the debug lobby): the objects the scene holds, made as
// the scene file would. The stage scene (StageNNN) and bundles are not here: GameManager's own path for a stage
// that does not load goes on, and the stand-in gives blank placeholders for the prefabs the scene references.
using System;
using System.Collections.Generic;
using System.Reflection;
using FB;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameScene
{
	public static void Build()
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
		List<Component> parts = new List<Component> { manager.AddComponent<GameManager>() };
		foreach (Type part in new[] { typeof(HostController), typeof(CharacterManager), typeof(ReplayManager), typeof(AIManager),
			typeof(CameraManager), typeof(SoundManager), typeof(Ball) })
		{
			parts.Add(Make(part.Name, scene).AddComponent(part));
		}
		// The ball holds its controls, one a BallBehaviour.ID, and the referee's counting machine.
		foreach (Type control in new[] { typeof(PhysicsBallControl), typeof(CharacterBallControl), typeof(PassBallControl), typeof(ShootBallControl),
			typeof(ManualBallControl), typeof(CountingMachine) })
		{
			parts[parts.Count - 1].gameObject.AddComponent(control);
		}
		HashSet<object> seen = new HashSet<object>();
		foreach (Component part in parts)
		{
			Fill(part, part.gameObject, seen, 0);
		}
		// What the scene's templates hold inside: the rows the UI clones read two texts each.
		foreach (UIPresentCondition condition in scene.GetComponentsInChildren<UIPresentCondition>(true))
		{
			// The rows in UpdateCondition's order.
			condition.labels = new[] { "score", "rebound", "steal", "threepoints", "block", "loose", "points", "assist" };
			Texts(condition.item, 2);
		}
		foreach (UIChatView chat in scene.GetComponentsInChildren<UIChatView>(true))
		{
			Texts(chat.chatViewListThread, 2);
		}
		foreach (UIScoreboard board in scene.GetComponentsInChildren<UIScoreboard>(true))
		{
			board.gaugeGradation = new[] { Color.white };
		}
		scene.SetActive(true);
		Debug.Log("start: game scene built");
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
	static void Fill(object part, GameObject owner, HashSet<object> seen, int depth)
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
				if (!(f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false)) || ft.IsAbstract || ft == typeof(Component))
				{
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
					GameObject go = Make(f.Name, owner);
					f.SetValue(part, value = ft == typeof(GameObject) ? (object)go : ft == typeof(Transform) ? go.transform : go.GetComponent(ft) ?? go.AddComponent(ft));
				}
				if (value is MonoBehaviour && ft.Assembly == t.Assembly)
				{
					Fill(value, ((Component)value).gameObject, seen, depth + 1);
				}
			}
		}
	}
}

// The additive scenes GameManager loads for its training modes (SetTraining, SetTutorial, SetBasicTraining): the
// objects each scene holds, made as the scene file would. Values the scene files set on the lessons (their groups,
// dialogue keys) are not here.
using System;
using System.Collections.Generic;
using FB;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class TrainingScenes
{
	public static void Register()
	{
		SceneManager.RegisterBuilder("Training", () => Build("TrainingManager", null, typeof(Recorder), typeof(TrainingAIController), typeof(TrainingManager)));
		SceneManager.RegisterBuilder("Tutorial", () => Build("TutorialManager", new[] { typeof(FreeTutorial), typeof(JoystickTutorial),
			typeof(TwopointShotTutorial), typeof(ThreepointShotTutorial), typeof(DunkTutorial), typeof(DriveinFakeJumpshotTutorial),
			typeof(BallClearTutorial), typeof(VersusTutorial) }, typeof(TutorialManager)));
		SceneManager.RegisterBuilder("BasicTraining", () => Build("BasicTrainingManager", new[] { typeof(BasicTrainingCharacterMove),
			typeof(BasicTrainingTwopointShot), typeof(BasicTrainingThreepointShot), typeof(BasicTrainingLayup), typeof(BasicTrainingDunk),
			typeof(BasicTrainingPass), typeof(BasicTrainingDrivein), typeof(BasicTrainingDriveinFakeJumpshot), typeof(BasicTrainingRebound),
			typeof(BasicTrainingSteal), typeof(BasicTrainingBlock), typeof(BasicTrainingDefstance), typeof(BasicTrainingAutoDefstance),
			typeof(BasicTrainingOffenceScreen), typeof(BasicTrainingContrast) }, typeof(BasicTrainingPrefs), typeof(BasicTrainingManager)));
	}

	// The manager's object holds its parts; the lessons sit on its "fsm" child, which the manager reads in Awake.
	// The UI the parts and lessons reference is nested as GameScene makes the match's.
	static void Build(string name, Type[] lessons, params Type[] parts)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		GameObject fsm = new GameObject("fsm");
		fsm.transform.SetParent(root.transform, false);
		HashSet<object> seen = new HashSet<object>();
		foreach (Type lesson in lessons ?? Type.EmptyTypes)
		{
			GameScene.Fill(fsm.AddComponent(lesson), fsm, seen, 0);
		}
		foreach (Type part in parts)
		{
			Component c = root.AddComponent(part);
			if (lessons != null && part.GetField("fsm") != null)
			{
				part.GetField("fsm").SetValue(c, fsm);
			}
			GameScene.Fill(c, root, seen, 0);
		}
		root.SetActive(true);
		Debug.Log("start: " + name + " scene built");
	}
}

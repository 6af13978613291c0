// The control layout editor's scene ("ButtonComposition", CompositionSystem.ButtonCompositionSceneName), made as the
// scene file would hold it: the editor (isolate state) on a screen-sized canvas whose corner is the screen's (0, 0), one
// button a CompositionTarget in the order of the match's controls (UIControl.ControlID), then chat; the allowed area,
// the excluded top-left corner, the size slider and text, the buttons' outline and the message panel. The settings
// window's Lua loads it over the lobby; --scene ButtonComposition opens it as a development build's first scene.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ButtonType = CompositionTarget.ButtonType;

public static class ControlScenes
{
	public static void Register()
	{
		SceneManager.RegisterBuilder(CompositionSystem.ButtonCompositionSceneName, Build);
	}

	// Joystick (Move), shoot (Circle), pass (Cross), dribble (Rectangle), post-up (Triangle), fever, control change;
	// chat has no control of UIControl.
	static readonly ButtonType[] s_Types = { ButtonType.joyStick, ButtonType.shoot, ButtonType.pass, ButtonType.dribble,
		ButtonType.postup, ButtonType.fever, ButtonType.controlChange, ButtonType.chat };
	static readonly Vector2[] s_Places = { new Vector2(-440f, -160f), new Vector2(540f, -260f), new Vector2(400f, -260f),
		new Vector2(540f, -120f), new Vector2(400f, -120f), new Vector2(260f, -260f), new Vector2(540f, 20f), new Vector2(540f, 160f) };

	static void Build()
	{
		GameObject root = Make("ButtonComposition", null, new Vector2(Screen.width, Screen.height));
		root.SetActive(false);
		((RectTransform)root.transform).anchoredPosition = new Vector2(Screen.width, Screen.height) * 0.5f;
		CompositionSystem system = root.AddComponent<CompositionSystem>();
		system.state = CompositionSystem.State.isolate;
		system.layoutUI = Make("Layout", root, new Vector2(Screen.width, Screen.height));
		system.buttons = new RectTransform[s_Types.Length];
		for (int i = 0; i < s_Types.Length; i++)
		{
			float size = s_Types[i] == ButtonType.joyStick ? 240f : 120f;
			GameObject button = Make(s_Types[i].ToString(), system.layoutUI, new Vector2(size, size));
			button.AddComponent<Image>();
			button.AddComponent<CompositionTarget>().buttonType = s_Types[i];
			system.buttons[i] = (RectTransform)button.transform;
			system.buttons[i].anchoredPosition = s_Places[i];
		}
		system.boundsMask = (RectTransform)Make("Bounds", root, new Vector2(Screen.width, Screen.height)).transform;
		system.excludeBoundsMask = (RectTransform)Make("ExcludeBounds", root, new Vector2(Screen.width, Screen.height) * 0.5f).transform;
		system.excludeBoundsMask.anchoredPosition = new Vector2(-Screen.width, Screen.height) * 0.25f;
		system.boundsPrefab = Make("ButtonBounds", root, Vector2.zero);
		system.boundsPrefab.AddComponent<Image>().material = new Material(Shader.Find("UI/Default"));
		system.boundsPrefab.SetActive(false);
		system.boundsPellet = root.AddComponent<ButtonBoundsColorPellet>();

		system.scaleUIGroup = Make("Scale", root, Vector2.zero);
		system.targetScaleTextView = Make("ScaleText", system.scaleUIGroup, Vector2.zero).AddComponent<Text>();
		system.targetScaleSliderview = Make("ScaleSlider", system.scaleUIGroup, Vector2.zero).AddComponent<Slider>();
		system.targetScaleSliderview.onValueChanged.AddListener(value => system.OnSliderValueChanged());
		system.buttonDescriptionText = Make("Description", root, Vector2.zero).AddComponent<Text>();

		system.saveButton = MakeButton(root, "Save", system.OnSaveButtonPress);
		Make("Text", system.saveButton.gameObject, Vector2.zero).AddComponent<Text>();
		system.previewButton = MakeButton(root, "Preview", system.OnPreviewButtonPress);
		MakeButton(root, "Reset", system.OnResetButtonPress);
		MakeButton(root, "Exit", system.OnExitButtonPress);

		GameObject panel = Make("OptionPanel", root, Vector2.zero);
		panel.SetActive(false);
		system.optionPanel = panel.AddComponent<CompositionOptionPanel>();
		system.optionPanel.contentText = Make("Content", panel, Vector2.zero).AddComponent<Text>();
		system.optionPanel.positiveButton = MakeButton(panel, "Positive", null);
		system.optionPanel.positiveText = Make("Text", system.optionPanel.positiveButton.gameObject, Vector2.zero).AddComponent<Text>();
		system.optionPanel.negativeButton = MakeButton(panel, "Negative", null);
		system.optionPanel.negativeText = Make("Text", system.optionPanel.negativeButton.gameObject, Vector2.zero).AddComponent<Text>();
		root.SetActive(true);
	}

	static GameObject Make(string name, GameObject parent, Vector2 size)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		((RectTransform)go.transform).sizeDelta = size;
		return go;
	}

	static Button MakeButton(GameObject parent, string name, UnityEngine.Events.UnityAction press)
	{
		Button button = Make(name, parent, Vector2.zero).AddComponent<Button>();
		if (press != null)
		{
			button.onClick.AddListener(press);
		}
		return button;
	}
}

// The debug lobby scene, the first scene of a development build: UIDummyLobby with its panels, the slot row
// and replay row templates, and the controls' events set in the scene to its handlers. Its controls are named after
// the fields that hold them, so the start's --pick NAME=OPTION, --type NAME=TEXT and --tap NAME reach them as a user's.
using FB;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class DummyLobbyScene
{
	public static void Register()
	{
		SceneManager.RegisterBuilder("DummyLobby", Build);
	}

	static void Build()
	{
		// The scene's framework object starts the facade (managers, Lua), as the title does in a full start.
		AppFacade.Instance.StartUp();
		GameObject root = new GameObject("DummyLobby");
		root.SetActive(false);
		HashSet<object> seen = new HashSet<object>();
		// The slot row: its dropdowns, the nickname and the skill view with its toggle template.
		GameObject slot = Make("SlotInfo", root);
		UISlotInfo slotInfo = slot.AddComponent<UISlotInfo>();
		GameScene.Fill(slotInfo, slot, seen, 0);
		GameScene.Fill(slotInfo.skillView.prefab.GetComponent<UISkillToggle>() ?? slotInfo.skillView.prefab.AddComponent<UISkillToggle>(), slotInfo.skillView.prefab, seen, 0);
		// The replay row: its label and buttons.
		GameObject replay = Make("ReplayFile", root);
		Make("Text", replay).AddComponent<Text>();
		GameScene.Fill(replay.AddComponent<UIReplayFile>(), replay, seen, 0);

		UIDummyLobby lobby = root.AddComponent<UIDummyLobby>();
		lobby.slotInfoPrefab = slot;
		lobby.replayFilePrefab = replay;
		GameScene.Fill(lobby, root, seen, 0);
		lobby.gameModeDropdown.onValueChanged.AddListener(v => lobby.OnGameModeSelected());
		lobby.serverSelectDropdown.onValueChanged.AddListener(v => lobby.OnServerSelected());
		lobby.slotCountInput.onEndEdit.AddListener(v => lobby.OnSlotCountChanged());
		lobby.gameTimeInput.onEndEdit.AddListener(v => lobby.OnGameTimeChanged());
		foreach (string button in new[] { "Start", "Save" })
		{
			Button b = Make(button, root).AddComponent<Button>();
			b.onClick.AddListener(button == "Start" ? lobby.OnStartButtonClick : lobby.OnSaveButtonClick);
		}
		root.SetActive(true);
		Debug.Log("start: debug lobby scene built");
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// A user's pick: PATH names a dropdown or input field (a number in the path is the n-th child, for the slot rows
	// the lobby clones), VALUE an option's text or the text typed.
	public static bool Pick(string pick)
	{
		int eq = pick.IndexOf('=');
		Transform t = null;
		foreach (string part in pick.Substring(0, eq).Split('/'))
		{
			int n;
			GameObject go = t == null ? GameObject.Find(part) : null;
			t = t == null ? (go != null ? go.transform : null) : int.TryParse(part, out n) ? (n < t.childCount ? t.GetChild(n) : null) : t.Find(part);
			if (t == null)
			{
				return false;
			}
		}
		string value = pick.Substring(eq + 1);
		// (GetComponents: a placeholder's GetComponent would add the control asked for.)
		Dropdown dropdown = t.GetComponents<Dropdown>().FirstOrDefault();
		InputField input = t.GetComponents<InputField>().FirstOrDefault();
		if (dropdown != null)
		{
			int option = dropdown.options.FindIndex(o => o.text == value);
			if (option < 0 && !int.TryParse(value, out option) || option >= dropdown.options.Count)
			{
				return false;
			}
			dropdown.value = option;
		}
		else if (input != null)
		{
			input.text = value;
			input.onEndEdit.Invoke(value);
		}
		else
		{
			return false;
		}
		System.Console.WriteLine("start: picking " + pick);
		return true;
	}
}

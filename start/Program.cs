// The program's start: Unity is the host and is not here, so this does the host's part and no more. It serves the
// patch folder (stubs/patch) on 127.0.0.1, registers the builders of the scenes the game loads, builds the launcher
// scene's objects as the scene holds them, and runs frames until the game quits or --frames N is reached.
// The game servers' stand-ins (stubs/GameServer, ports in its servers.txt, --server KEY=VALUE overrides one) run
// beside it; the client's settings point at them. The user's input: --tap, --call, --type, --pick (Input.cs).
// --scene NAME opens that scene first, as a development build's first scene would (e.g. DummyLobby, the debug lobby).
// --join makes a second player's client: it starts no servers and uses those of the start already running.
// The screen is its Text objects: each change of an active Text is printed; the speaker, each clip a source starts.
// A message box waits for the user (y/n on the console); where the run is not interactive, its OK button is clicked
// and that is logged.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using LocalServers;
using L10.Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Program
{
	public const int PATCH_PORT = 8731;
	static readonly Dictionary<Text, string> s_Shown = new Dictionary<Text, string>();
	static readonly HashSet<string> s_Played = new HashSet<string>();

	public static int Main(string[] args)
	{
		int frames = int.MaxValue;
		int i = Array.IndexOf(args, "--frames");
		if (i >= 0)
		{
			frames = int.Parse(args[i + 1]);
		}
		// --match-server PORT: this process is the match server (MatchServer.cs).
		i = Array.IndexOf(args, "--match-server");
		if (i >= 0)
		{
			return MatchServer.Run(int.Parse(args[i + 1]), frames);
		}
		List<Func<bool>> input = ReadInput(args);
		// --scene NAME opens that scene first, as a development build's first scene would (e.g. DummyLobby).
		i = Array.IndexOf(args, "--scene");
		string first = i >= 0 ? args[i + 1] : "launcher";
		ServerSettings settings = new ServerSettings("stubs/GameServer/servers.txt");
		for (i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--server")
			{
				settings.Set(args[i + 1]);
			}
		}
		// --join: a second player's client, of the servers that a start already running in this network namespace serves.
		bool join = Array.IndexOf(args, "--join") >= 0;
		// The patch server is the launcher's: a development build's first scene does not patch.
		using (first == "launcher" && !join ? new PatchServer("stubs/patch", PATCH_PORT) : null)
		using (GameServers servers = join ? null : new GameServers(settings))
		{
			PlayerPrefs.SetString("ChannelServer", "127.0.0.1:" + (join ? settings.Int("CHANNEL_PORT") : servers.channelPort));
			if (!join)
			{
				PlayerPrefs.SetString("SauthUrl", servers.signIn.Url);
			}
			PlayerPrefs.SetString("NewGameServerIP", "127.0.0.1");
			PlayerPrefs.SetInt("NewGameServerPort", settings.Int("MATCH_PORT"));
			// The match server (TCP and ENet, for either MATCH_PROTOCOL) runs as a process of this program and ends with it.
			Process match = !join ? MatchServer.Launch(settings.Int("MATCH_PORT")) : null;
			RegisterScenes();
			AudioSource.started += ShowSound;
			SceneManager.LoadScene(first);
			try
			{
				for (int frame = 0; frame < frames && !PlayerLoop.quitting; frame++)
				{
					PlayerLoop.Run(1);
					ShowScreen();
					AnswerMessageBox();
					DoInput(input);
				}
			}
			finally
			{
				if (match != null)
				{
					match.Kill();
				}
			}
		}
		return 0;
	}

	public static void RegisterScenes()
	{
		SceneManager.RegisterBuilder("launcher", BuildLauncher);
		RegisterTitleScenes();
		RegisterPanels();
		RegisterPrefabs();
		RegisterHeroScenes();
		RegisterLobbyScenes();
		RegisterShopScenes();
		RegisterTeamScenes();
		GameScene.Register();
		DummyLobbyScene.Register();
		TrainingScenes.Register();
		ControlScenes.Register();
	}

	static void BuildLauncher()
	{
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		GameObject root = Make("LaunchRoot", canvas);
		root.SetActive(false);
		CSplash splash = new GameObject("Splash").AddComponent<CSplash>();
		splash.activeWhenDone = new GameObject[] { root };
		splash.deactiveWhenDone = new GameObject[0];

		CLaunchProgressBar bar = Make("ProgressBar", root).AddComponent<CLaunchProgressBar>();
		Wire(bar, "m_Mask", Make("Mask", bar.gameObject).AddComponent<Image>());
		Wire(bar, "m_ProgressText", MakeText("ProgressText", bar.gameObject));

		CLaunchMessageBox box = Make("MessageBox", root).AddComponent<CLaunchMessageBox>();
		box.gameObject.SetActive(false);
		Wire(box, "m_MessageText", MakeText("MessageText", box.gameObject));
		Wire(box, "m_TitleText", MakeText("TitleText", box.gameObject));
		Wire(box, "m_OkButton", MakeButton("OkButton", box.gameObject));
		Wire(box, "m_CancelButton", MakeButton("CancelButton", box.gameObject));

		CLaunchPatchWnd wnd = Make("LaunchPatchWnd", root).AddComponent<CLaunchPatchWnd>();
		wnd.gameObject.AddComponent<RectTransform>();
		Wire(wnd, "m_PatchMessageText", MakeText("PatchMessage", wnd.gameObject));
		Wire(wnd, "m_MessageBox", box);
		Wire(wnd, "m_ProgressBar", bar);
		Wire(wnd, "m_Root", root);
		// The scene's string table; its keys are the English strings, so an empty English table shows them as they are.
		wnd.languageInternal = new TextAsset("en\n");

		CLaunchCtrl ctrl = root.AddComponent<CLaunchCtrl>();
		foreach (string image in new string[] { "m_miveto", "m_dravoro", "m_dravoro_2", "m_alranex" })
		{
			Wire(ctrl, image, Make(image.Substring(2), root).AddComponent<RawImage>());
		}
		Wire(ctrl, "m_LaunchWnd", wnd);
		Wire(ctrl, "m_LaunchProgressBar", bar);
		Wire(ctrl, "m_logoImg", Make("Logo", root));
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Text MakeText(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static CLaunchButton MakeButton(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		CLaunchButton button = go.AddComponent<CLaunchButton>();
		Wire(button, "m_Text", MakeText("Text", go));
		Wire(button, "m_Button", go.AddComponent<Button>());
		go.SetActive(true);
		return button;
	}

	// Sets a serialized field as the scene file would, dropping the blank placeholder the stand-in put there.
	static void Wire(Component target, string field, object value)
	{
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		object old = f.GetValue(target);
		GameObject placeholder = old is Component ? ((Component)old).gameObject : old as GameObject;
		if (placeholder != null && placeholder.name == field && placeholder.transform.parent == target.transform)
		{
			Object.DestroyImmediate(placeholder);
		}
		f.SetValue(target, value);
	}

	static object Field(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static void ShowScreen()
	{
		foreach (Text text in Object.FindObjectsOfType<Text>())
		{
			string shown;
			if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text) && (!s_Shown.TryGetValue(text, out shown) || shown != text.text))
			{
				s_Shown[text] = text.text;
				Console.WriteLine("screen: [" + text.name + "] " + text.text);
			}
		}
	}

	// The speaker: a clip a source starts, the first time that source plays it (the sounds are blank clips of no length,
	// so a clip ends at once, and music that asks for its next track when one ends would fill the output).
	static void ShowSound(AudioSource source, AudioClip clip)
	{
		if (s_Played.Add(source.name + "/" + clip.name))
		{
			Console.WriteLine("sound: [" + source.name + "] " + clip.name);
		}
	}

	static void AnswerMessageBox()
	{
		CLaunchMessageBox box = Object.FindObjectOfType<CLaunchMessageBox>();
		if (box == null || !box.gameObject.activeInHierarchy)
		{
			return;
		}
		bool ok = true;
		if (Console.IsInputRedirected)
		{
			Console.WriteLine("start: not interactive, clicking OK of the message box");
		}
		else
		{
			Console.Write("start: message box: OK? [y/n] ");
			ok = (Console.ReadLine() ?? "").Trim().ToLowerInvariant() != "n";
		}
		Button button = (Button)Field(Field(box, ok ? "m_OkButton" : "m_CancelButton"), "m_Button");
		button.onClick.Invoke();
	}
}

// The host's part, which the Unity editor and the game's scenes play in Unity: builds the objects
// the boot and main scenes hold, with their fields set before activation as a scene sets them,
// and carries out the commands that stand in for the player's hands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Roots made by Create, in creation order. BuildScene clears the list first, so a second build
	/// tracks only its own roots, and activates them at the end, once every field is set.
	/// </summary>
	static readonly List<GameObject> s_Roots = new List<GameObject>();

	public static string DataPath
	{
		// Reads the assembly's metadata attribute with the key "DataPath" and makes it absolute
		// against the current directory; First throws when no such attribute is present.
		get { return Path.GetFullPath(typeof(Host).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(data => data.Key == "DataPath").Value); }
	}

	/// <summary>
	/// A root object is created inactive, so that its components wait for the scene's activation.
	/// </summary>
	static GameObject Create(string i_Name, Transform i_Parent = null)
	{
		GameObject created = new GameObject(i_Name);
		// Only a root is deactivated and recorded. A child stays active itself but is inactive in
		// the hierarchy until its root is activated.
		if (i_Parent == null)
		{
			created.SetActive(false);
			s_Roots.Add(created);
		}
		else
			created.transform.SetParent(i_Parent);
		return created;
	}

	static T Create<T>(string i_Name, Transform i_Parent = null) where T : Component
	{
		return Create(i_Name, i_Parent).AddComponent<T>();
	}

	public static void BuildScene()
	{
		Application.dataPath = DataPath;
		s_Roots.Clear();

		// LifeCycleManager is created first, so its root is the first one activated, ahead of
		// every attacher root below.
		Create<LifeCycleManager>("LifeCycleManager");
		Create<EventLog>("EventLog");
		// The managers are children of Managers, so they all activate with that one root.
		Transform managers = Create<Managers>("Managers").transform;
		GameManager game = Create<GameManager>("GameManager", managers);
		Create<AdsManager>("AdsManager", managers);
		Create<RemoteSettingsManager>("RemoteSettingsManager", managers);
		Create<LevelManager>("LevelManager", managers);
		// Fields set here are in place before any Awake or OnEnable runs, as a scene's serialized
		// values would be.
		Create<StorageManager>("StorageManager", managers).StorageData.Diamonds = 103;
		Create<InputManager>("InputManager", managers);
		Create<AnalyticsManager>("AnalyticsManager", managers);
		Create<GameSceneManager>("GameSceneManager", managers).IsSceneDebuggingEnabled = true;
		Create<SocialManagerBase>("SocialManager", managers);
		Create<GoogleAnalyticsV4>("GoogleAnalyticsV4", managers);

		game.Refs.Ball = Create<Ball>("Ball");
		BoxCollider cushion = Create<BoxCollider>("Cushion");
		// The layer is looked up by the enum member's name, so eLayers.Cushion has to match a
		// layer name in the project settings.
		cushion.gameObject.layer = LayerMask.NameToLayer(eLayers.Cushion.ToString());
		cushion.transform.position = new Vector3(0, 0, 0.6f);
		cushion.size = new Vector3(20, 1, 0.2f);

		TrajectoryDesigner trajectory = Create<TrajectoryDesigner>("TrajectoryDesigner");
		trajectory.DotsParent = Create("Dots", trajectory.transform).transform;
		for (int i = 0; i < 10; i++)
			Create<MeshRenderer>("Dot " + i, trajectory.DotsParent);
		trajectory.DotsMaterial = new Material();
		trajectory.DotsOffset = 5;
		trajectory.InitDistance = 4;

		Transform buttons = Create("Buttons").transform;
		// GetMethods on an interface type yields only its own methods, so this adds 8 game-loop
		// buttons, 3 ads buttons and 4 core-loop buttons, each named after its method for the
		// click command.
		addEventButtons<GameLoopEventsBehaviour>(typeof(IGameLoopEvents), buttons);
		addEventButtons<AdsMediationEventsBehaviour>(typeof(IAdsEvents), buttons);
		addEventButtons<InitializationEventsBehaviour>(typeof(ICoreLoopEvents), buttons);

		Screen_About about = addScreen<Screen_About>(buttons);
		foreach (string store in new[] { "Website", "Store", "Store 2", "Store 3" })
		{
			GameObject storeButton = Create(store, about.Screen);
			storeButton.AddComponent<Image>();
			storeButton.AddComponent<Button>();
		}
		Screen_Continue1 continue1 = addScreen<Screen_Continue1>(buttons);
		Create<Text>("Score Text", continue1.Screen);
		Create<Text>("HighScore Text", continue1.Screen);
		Screen_Continue2 continue2 = addScreen<Screen_Continue2>(buttons);
		// Continue2 and Continue3 both hold an "Ads Video Button", so a command reaches each one
		// by a path such as "Screen_Continue3/Ads Video Button".
		Create<Button>("Ads Video Button", continue2.Screen);
		Create<Image>("Progress Bar", continue2.Screen);
		Screen_Continue3 continue3 = addScreen<Screen_Continue3>(buttons);
		Create<Button>("Ads Video Button", continue3.Screen);
		Create<Image>("Progress Bar", continue3.Screen);
		// The backgrounds are children of the screen object itself, not of its Screen child.
		continue3.Background = Create<Image>("Background", continue3.transform);
		continue3.Background.color = new Color(0, 0, 0, 0.8f);
		continue3.EndPos = -10;
		// GameManager opens this screen at pre-over while continues remain.
		game.Refs.ContinueScreen = continue3;
		Screen_ContinueFromHighestLevel fromHighest = addScreen<Screen_ContinueFromHighestLevel>(buttons);
		Create<Button>("Continue With Diamonds", fromHighest.Screen);
		Create<Button>("Continue With Video", fromHighest.Screen);
		Create<Text>("Diamonds Amount", fromHighest.Screen).text = "x{0}";
		Create<Text>("Level Text", fromHighest.Screen);
		fromHighest.Background = Create<Image>("Background", fromHighest.transform);
		fromHighest.Background.color = new Color(0, 0, 0, 0.8f);
		fromHighest.EndPos = -10;

		Gift gift = Create<Gift>("Gift");
		gift.GiftIntervalSeconds = 30;
		gift.Text = Create<Text>("Text", gift.transform);
		gift.Progress = Create<Image>("Progress", gift.transform);
		gift.Glow = Create<Image>("Glow", gift.transform);

		foreach (GameObject root in s_Roots)
			root.SetActive(true);
	}

	/// <summary>
	/// One button per method of the events interface, each with its event behaviour.
	/// </summary>
	static void addEventButtons<T>(Type i_Events, Transform i_Parent) where T : ButtonBehaviour
	{
		foreach (MethodInfo method in i_Events.GetMethods())
		{
			GameObject button = Create(method.Name, i_Parent);
			button.AddComponent<Button>();
			Create<Text>("Text", button.transform);
			button.AddComponent<T>().FunctionName = method.Name;
		}
	}

	/// <summary>
	/// A screen with its CanvasGroup, Screen and Close Button, and an "Open ..." button wired to
	/// Open. Screen is set here so that the caller can add the screen's own children to it.
	/// </summary>
	static T addScreen<T>(Transform i_Buttons) where T : MenuScreenBase
	{
		// The object is named after the screen type, so a command can find it by names like
		// "Screen_Continue2".
		T screen = Create<CanvasGroup>(typeof(T).Name).gameObject.AddComponent<T>();
		screen.Screen = Create("Screen", screen.transform).transform;
		Create<Button>("Close Button", screen.Screen);
		// The opener sits under Buttons, named "Open " plus the type name, for example "Open
		// Screen_About"; clicking it calls that screen's Open.
		Create<Button>("Open " + typeof(T).Name, i_Buttons).onClick.AddListener(screen.Open);
		return screen;
	}

	/// <summary>
	/// An object by name, or a path of names ("Screen_Continue2/Close Button") for a descendant.
	/// </summary>
	public static GameObject Find(string i_Path)
	{
		string[] names = i_Path.Split('/');
		// FindObjectsOfTypeAll also returns inactive objects, so lookups work on hidden screens;
		// when several objects share the first name, the first one returned wins.
		GameObject found = Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(gameObject => gameObject.name == names[0]);
		foreach (string name in names.Skip(1))
			found = found?.transform.FindDeepChild(name)?.gameObject;
		return found ?? throw new ArgumentException("No object named " + i_Path);
	}

	public static void Execute(string i_Command)
	{
		// Splits at the first space only: "invoke Screen_About Open" gives the word "invoke" and
		// the argument "Screen_About Open".
		string[] words = i_Command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				// Invariant culture makes "0.5" parse the same under any system locale.
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "click":
				Find(argument).GetComponent<Button>().onClick.Invoke();
				break;
			case "press":
			case "move":
				float[] position = argument.Split(' ').Select(value => float.Parse(value, CultureInfo.InvariantCulture)).ToArray();
				// "press 100 200" puts the pointer at (100, 200, 0) with the button held. A move
				// keeps whatever held state Input reports, so a move after press drags and a move
				// after release only hovers.
				Engine.SetMouse(new Vector3(position[0], position[1], 0), words[0] == "press" || Input.GetMouseButton(0));
				break;
			case "release":
				// Keeps the current pointer position and only lifts the button.
				Engine.SetMouse(Input.mousePosition, false);
				break;
			case "show":
				show(Find(argument).transform, "");
				break;
			case "invoke":
				int split = argument.LastIndexOf(' ');
				// Splits at the last space, so the object path may hold spaces: "invoke Ads Video
				// Button Open" gives the path "Ads Video Button" and the method "Open".
				invoke(Find(argument.Substring(0, split)), argument.Substring(split + 1));
				break;
			// A line that is blank or only spaces reaches here after Trim and does nothing.
			case "":
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	static void show(Transform i_Transform, string i_Indent)
	{
		GameObject shown = i_Transform.gameObject;
		// Each line holds the indent, the name, the active state in the hierarchy and the world
		// position, followed by one part for each of the checked components present.
		List<string> parts = new List<string> { i_Indent + shown.name, shown.activeInHierarchy ? "active" : "inactive", i_Transform.position.ToString() };
		if (i_Transform.localScale != Vector3.one)
			parts.Add("scale " + i_Transform.localScale);
		Text text = shown.GetComponent<Text>();
		if (text != null)
			parts.Add($"text \"{text.text}\"");
		Image image = shown.GetComponent<Image>();
		if (image != null)
			parts.Add(string.Format(CultureInfo.InvariantCulture, "image {0} fill {1:F2} {2}", image.enabled ? "on" : "off", image.fillAmount, image.color));
		MeshRenderer renderer = shown.GetComponent<MeshRenderer>();
		if (renderer != null)
			parts.Add(renderer.enabled ? "shown" : "hidden");
		CanvasGroup group = shown.GetComponent<CanvasGroup>();
		if (group != null)
			parts.Add(string.Format(CultureInfo.InvariantCulture, "alpha {0:F2} {1}", group.alpha, group.interactable ? "interactable" : "not interactable"));
		Console.WriteLine(string.Join(" ", parts));
		// Children print two spaces deeper, depth first, so the indentation mirrors the tree.
		for (int i = 0; i < i_Transform.childCount; i++)
			show(i_Transform.GetChild(i), i_Indent + "  ");
	}

	/// <summary>
	/// A parameterless method of a component of that object, as the inspector's buttons call it.
	/// </summary>
	static void invoke(GameObject i_Target, string i_MethodName)
	{
		// Looks at all components of the target, inactive ones included; only the first one that
		// has a matching method is called.
		foreach (Component component in Resources.FindObjectsOfTypeAll<Component>().Where(component => component.gameObject == i_Target))
		{
			// Type.EmptyTypes matches only a parameterless overload, and public and non-public
			// instance methods both qualify. An exception thrown inside the method arrives
			// wrapped, and Program unwraps it through InnerException.
			MethodInfo method = component.GetType().GetMethod(i_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(component, null);
				return;
			}
		}
		Console.WriteLine($"No method {i_MethodName} on {i_Target.name}");
	}
}

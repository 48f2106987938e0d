// The start: builds the scene once and plays the commands a player gives, frame by frame.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Session
{
	/// <summary>platform: a RuntimePlatform name; prefs: the PlayerPrefs file, or null to keep them in memory.</summary>
	public Session(string platform = "WindowsPlayer", string prefs = null, int seed = 0)
	{
		Host.Reset();
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		PlayerPrefs.Load(prefs);
		UnityEngine.Random.seed = seed;
		GameScene.Build();
		Host.Load();
		Host.Step();
	}

	bool Touching { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

	// One frame with the finger or mouse at pos, or lifted.
	void Pointer(Vector2? pos)
	{
		if (Touching)
			Input.touches = pos.HasValue ? new[] { new Touch { position = pos.Value } } : new Touch[0];
		Input.mouseDown = !Touching && pos.HasValue;
		if (pos.HasValue) Input.mousePosition = new Vector3(pos.Value.x, pos.Value.y, 0);
		Host.Step();
	}

	static GameObject Named(string name)
	{
		GameObject go = Host.Objects.FirstOrDefault(g => g.name == name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	// A click on a button of the scene, which acts only while the button is on screen.
	static void Press(string name)
	{
		if (Host.Objects.Any(g => g.name == name && g.active) && GameScene.Buttons.ContainsKey(name)) GameScene.Buttons[name]();
		else Console.WriteLine(name + " is not on screen");
	}

	public void Do(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		Vector2 at = new Vector2(400, 300);
		switch (w[0])
		{
			case "wait": Host.Run(num(1)); break;
			case "tap": Pointer(at); Pointer(null); break;
			case "swipe":
				Vector2 d = w[1] == "left" ? new Vector2(-100, 0) : w[1] == "right" ? new Vector2(100, 0) : w[1] == "up" ? new Vector2(0, 100) : new Vector2(0, -100);
				Pointer(at); Pointer(new Vector2(at.x + d.x, at.y + d.y)); Pointer(null);
				break;
			case "tilt": Input.acceleration = new Vector3(num(1), 0, 0); break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.keys.Add(key); Host.Run(num(2)); Input.keys.Remove(key);
				break;
			case "click": Host.Click = new Vector2(num(1), num(2)); Host.Step(); break;
			case "press":
				if (w.Length == 2) Press(w[1]);
				else if (w.Length > 3) Named(w[1]).SendMessage(w[2], num(3)); else Named(w[1]).SendMessage(w[2]);
				break;
			case "show": Named(w[1]).SetActiveRecursively(true); break;
			case "hide": Named(w[1]).SetActiveRecursively(false); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	/// <summary>What the screen shows: the current panel, every text in view, the hero and the road.</summary>
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		UIPanel panel = GameUIController.m_pIns.m_PanelManager.CurrentPanel;
		sb.AppendLine("panel: " + (panel != null ? panel.name : "none"));
		foreach (GameObject go in Host.Objects.Where(g => g.active && g.GetComponent<TextMesh>() != null).OrderBy(g => g.name))
			sb.AppendLine("  " + go.name + ": " + go.GetComponent<TextMesh>().text);
		Transform hero = RoleControl.m_pIns.transform;
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "hero: {0} heading {1:F0} road: {2}", hero.position, hero.rotation.yaw, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name));
		return sb.ToString();
	}
}

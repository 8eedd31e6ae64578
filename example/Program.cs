// The player: does Unity's part. It loads scene 0, then plays the commands read from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static bool quit;

	static Program()
	{
		Application.levels = Scenes.levels;
		Application.quitting += () => quit = true;
	}

	public static void Main()
	{
		Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start()
	{
		// A fresh install, with time running.
		quit = false;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.LoadLevel(0);
		Application.Load();
	}

	// One command; each plays at least one frame of 0.1 s.
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string name = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
		switch (words[0])
		{
			case "wait":
				for (int i = Math.Max(1, (int)Math.Round(float.Parse(name) * 10)); i > 0 && !quit; i--)
					Application.Frame(.1f);
				return;
			case "show":
				Application.Frame(.1f);
				Show(name);
				return;
			case "key":
				Input.keyUp = Enum.Parse<KeyCode>(name);
				break;
			case "tap":
				Input.mouseDown = true;
				break;
			case "trigger":
				Car().SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
				break;
			case "leave":
				Car().SendMessage("OnTriggerExit", GameObject.Find(name).GetComponent<Collider>());
				break;
			case "hit":
				Car().SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });
				break;
			default:
				// A button press: the public method of the behaviour in the scene that has it.
				MonoBehaviour handler = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[0]) != null);
				if (handler)
					handler.gameObject.SendMessage(words[0], name == null ? null : GameObject.Find(name)?.GetComponent<Button>());
				else
					Console.WriteLine("No " + words[0] + " in this scene");
				break;
		}
		Application.Frame(.1f);
	}

	static GameObject Car()
	{
		return GameObject.Find("Car" + PlayerPrefs.GetInt("CarID"));
	}

	// PlayerPrefs, then the active objects (or the subtree of the object named).
	static void Show(string name)
	{
		Console.WriteLine(string.Join(" ", new[] { "CarID", "LevelID", "UnlockedLevel", "CallRU", "RateUs", "removeads" }.Select(k => k + "=" + PlayerPrefs.GetInt(k))) + " GameOver=" + PlayerPrefs.GetString("GameOver"));
		if (name != null && !GameObject.Find(name))
			Console.WriteLine("No active " + name);
		else
			foreach (Transform root in name == null ? Object.FindObjectsOfType<Transform>().Where(t => t.parent == null) : new[] { GameObject.Find(name).transform })
				Print(root, "");
	}

	static void Print(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		// Positions, rotations, sprites and colours are left out where they are the default.
		string line = indent + t.name;
		if (!t.position.Equals(new Vector3()))
			line += " at " + t.position;
		if (!t.eulerAngles.Equals(new Vector3()))
			line += " rot " + t.eulerAngles;
		Text text = t.GetComponent<Text>();
		if (text)
			line += " text \"" + text.text + "\"";
		Image image = t.GetComponent<Image>();
		if (image && image.sprite)
			line += " sprite " + image.sprite.name;
		if (image && !image.color.Equals(Color.white))
			line += " " + image.color;
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Print(t.GetChild(i), indent + "  ");
	}
}

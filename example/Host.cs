// The example host: it does the part of the Unity player that scenes and EasyTouch do. It starts
// at level 1, reads one command a line from standard input until the input ends or the game
// quits, and shows the scene as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start()
	{
		Engine.buildLevel = Levels.Build;
		Engine.quit = false;
		Engine.Load(1);
	}

	/// <summary>Carries out one command; an input command is followed by one frame.</summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		float number = 0;
		bool numbered = words.Length > 1 && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (command == "level" && numbered && words.Length == 2)
			Engine.Load((int)number);
		else if (command == "wait" && numbered && words.Length == 2)
			Engine.Wait(number);
		else if (command == "tap" && words.Length == 2)
			Touch(words[1], "On_SimpleTap", new Gesture());
		else if (command == "down" && words.Length == 2)
			Touch(words[1], "On_TouchDown", new Gesture());
		else if (command == "up" && words.Length == 2)
			Touch(words[1], "On_TouchUp", new Gesture());
		else if (command == "drag" && numbered && words.Length == 3)
			Touch(words[1], "On_Drag", new Gesture { swipeVector = new Vector2(0, number) });
		else if (command == "key" && words.Length == 2 && words[1] == "escape")
		{
			Engine.Press(KeyCode.Escape);
			Engine.Frame();
		}
		else if (command == "hit" && words.Length == 3)
			Hit(words[1], words[2]);
		else if (command == "look" && words.Length == 1)
			Look();
		else if (words.Length > 0)
			Console.WriteLine("unknown command: " + line);
	}

	/// <summary>EasyTouch sends a touch to the object whose collider it falls on.</summary>
	static void Touch(string tag, string message, Gesture gesture)
	{
		GameObject target = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => g.collider != null && g.collider.enabled);
		if (target == null)
			Console.WriteLine("nothing to touch tagged " + tag);
		else
		{
			target.SendMessage(message, gesture);
			Engine.Frame();
		}
	}

	static void Hit(string tag, string otherTag)
	{
		GameObject target = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
		GameObject other = GameObject.FindGameObjectsWithTag(otherTag).FirstOrDefault();
		if (target == null || other == null)
			Console.WriteLine("no active object tagged " + (target == null ? tag : otherTag));
		else
		{
			target.SendMessage("OnTriggerEnter", other.collider);
			Engine.Frame();
		}
	}

	static void Look()
	{
		Console.WriteLine("level " + Application.loadedLevel + ", " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
		foreach (GameObject go in Engine.scene.Where(g => g.activeInHierarchy))
		{
			Vector3 p = go.transform.position;
			var sprite = go.GetComponent<tk2dSprite>();
			bool shown = (go.renderer == null || go.renderer.enabled) && (sprite == null || sprite.scale.x != 0);
			var text = go.GetComponent<tk2dTextMesh>();
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] ({2:0.##}, {3:0.##}, {4:0.##}) {5}{6}",
				go.name, go.tag, p.x, p.y, p.z, shown ? "shown" : "hidden", text == null ? "" : " \"" + text.shownText + "\""));
		}
	}
}

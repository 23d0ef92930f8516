using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host afresh, as a new run of the program, and reads what it
/// prints.</summary>
public abstract class Session : IDisposable
{
	readonly TextWriter standardOutput = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected Session()
	{
		PlayerPrefs.DeleteAll();
		BestFallDownScript.alive = true;
		BestFallDownScript.dynoButtonPressed = false;
		BestFallDownScript.coinPoints = 0;
		coinCollisionScript.coinCount = 0;
		coinCollisionScript.hasShield = false;
		coinCollisionScript.dynoVisible = false;
		buttonScript.lbDown = buttonScript.rbDown = false;
		Console.SetOut(output);
		Host.Start();
	}

	public void Dispose() => Console.SetOut(standardOutput);

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Do(command);
	}

	/// <summary>What the program printed since the last call.</summary>
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected static int Count(string said, string line) => Regex.Matches(said, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

	protected static GameObject Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
	protected static GameObject Named(string name) => Engine.scene.First(g => g.name == name);
	protected static Vector3 At(string name) => Named(name).transform.position;
	protected static string Shown(string name) => Named(name).GetComponent<tk2dTextMesh>().shownText;
	protected static BestFallDownScript Game => Tagged("MainCamera").GetComponent<BestFallDownScript>();

	/// <summary>Drops an item of the game's own prefab beside the player, as coinGenerate does.</summary>
	protected static void Drop(Transform prefab)
	{
		UnityEngine.Object.Instantiate(prefab, new Vector3(5, -9.3f, 0), Quaternion.identity);
		Engine.Frame();
	}
}

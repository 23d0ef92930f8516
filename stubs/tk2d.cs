// Stand-in for 2D Toolkit's text mesh and sprite: they keep what the scripts give them, and draw
// nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>The text that shows: the one given at the last Commit.</summary>
	public string shownText { get; private set; } = "";

	public void Commit() { shownText = text; }
}

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = new Vector3(1, 1, 1);
}

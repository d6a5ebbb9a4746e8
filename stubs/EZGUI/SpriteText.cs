// Stand-in for EZ GUI's SpriteText: a text label; its Text is what the screen shows.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
}

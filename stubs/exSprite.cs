// Stand-in for the ex2D sprite renderer's exSprite: plain; it keeps whether it is shown, its scale
// and its colour, and draws nothing.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
	public Color color = Color.white;
}

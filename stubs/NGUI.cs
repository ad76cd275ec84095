// Stand-in for NGUI's widgets: a label keeps its text and a sprite its sprite name; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

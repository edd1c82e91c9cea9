// Stand-in for NGUI (Tasharen's UI plugin for Unity): the label, root, 2D sprite and NGUITools calls
// the game makes. Nothing is drawn; labels hold their text for the host's show command.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIRoot : MonoBehaviour { }

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

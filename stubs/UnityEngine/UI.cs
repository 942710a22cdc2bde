// Stand-in of Unity's UI (UnityEngine.UI: Text, Image, Button) and RectTransform.
using System;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 offsetMin;
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	/// <summary>
	/// Empty in this stub, unlike Unity's Button, which has an onClick event.
	/// </summary>
	public class Button : Behaviour { }
}

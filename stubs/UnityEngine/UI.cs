// Stand-in for Unity's UI package (Image, Text) and the SceneManagement namespace that src/ names.
using System;

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.UI
{
	public class Image : Component
	{
		float fill = 1;
		public Sprite overrideSprite;

		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Text : Component
	{
		public string text = "";
	}
}

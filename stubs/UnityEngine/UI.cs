// Stand-in for the Unity engine's UI, which can't run here: the values the scripts set are kept;
// nothing is drawn. EventSystem.current.currentSelectedGameObject is the button the host pressed.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		float fill = 1;

		public Sprite sprite;

		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount
		{
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class ScrollRect : Component
	{
		public float horizontalNormalizedPosition;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();

		public GameObject currentSelectedGameObject;
	}
}

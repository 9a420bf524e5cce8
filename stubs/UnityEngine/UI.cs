// Stands in for the Unity engine's UI (not rebuilt here): graphics keep their text and alpha,
// and buttons call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class CanvasRenderer
	{
		private float alpha = 1;

		public float GetAlpha() => alpha;

		public void SetAlpha(float value)
		{
			alpha = value;
		}
	}

	public class Graphic : MonoBehaviour
	{
		public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
		private float from;
		private float to;
		private float duration;
		private float elapsed;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			from = canvasRenderer.GetAlpha();
			to = alpha;
			this.duration = duration;
			elapsed = 0;
		}

		/// <summary>
		/// Moves the alpha a frame's share of the way from where the fade began to its target.
		/// </summary>
		protected void Update()
		{
			if (elapsed < duration)
			{
				elapsed = Math.Min(elapsed + Time.deltaTime, duration);
				canvasRenderer.SetAlpha(from + (to - from) * elapsed / duration);
			}
		}
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class UnityEvent
	{
		private readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			listeners.ForEach(call => call());
		}
	}

	public class Button : MonoBehaviour
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}
}

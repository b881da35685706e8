// Stand-in for the rest of Unity 4's UnityEngine that the scripts call: sound, animation, particles,
// lights, lines, renderers, cameras, textures and the immediate-mode GUI. Nothing is drawn and no
// sound is heard: a one-shot writes the clip's name to Host.Output, and GUI.Label's text is kept in
// Host.Labels.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float level = 1;

		/// <summary>Kept within 0..1.</summary>
		public float volume
		{
			get => level;
			set => level = Mathf.Clamp01(value);
		}

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

		public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Output("sound: " + clip.name);

		public void Stop()
		{
		}
	}

	/// <summary>Holds the parameters that the scripts set; an animation controller would read them.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;

		internal override void Cloned(Dictionary<Object, Object> map) => parameters = new Dictionary<string, object>(parameters);
	}

	public class Animation : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Light : Behaviour
	{
		public float range = 10;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length)
				System.Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}

		internal override void Cloned(Dictionary<Object, Object> map) => positions = (Vector3[])positions.Clone();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main =>
			(Camera)Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent(typeof(Camera)) != null)?.GetComponent(typeof(Camera));
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public enum ScaleMode { StretchToFit }

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;

		public static void DrawTexture(Rect position, Texture2D image)
		{
		}

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
		}

		/// <summary>Each group must be closed by an EndGroup in the same OnGUI.</summary>
		public static void BeginGroup(Rect position) => Host.guiGroups++;

		public static void EndGroup() => Host.guiGroups--;

		public static void Label(Rect position, string text) => Host.Labels.Add(text);
	}
}

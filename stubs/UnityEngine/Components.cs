// Stand-in for the Unity engine: audio, animation, navigation, rendering and UI components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public int timesPlayed;

		/// <summary>
		/// In this stub, Play only counts the call; Unity plays the clip.
		/// </summary>
		public void Play()
		{
			timesPlayed++;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			timesPlayed++;
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			Bools[name] = value;
		}
	}

	public class Animation : Behaviour
	{
		public string played;

		public void Play(string animation)
		{
			played = animation;
		}
	}

	// Moves its object straight toward the destination at its speed while it is enabled.
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		private Vector3? destination;

		/// <summary>
		/// Unity's agent follows a path over a baked navigation mesh; this stub needs no mesh.
		/// </summary>
		public void SetDestination(Vector3 target)
		{
			destination = target;
		}

		private void Update()
		{
			if (destination.HasValue)
			{
				Vector3 way = destination.Value - transform.position;
				float step = speed * Time.deltaTime;
				transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class GUIStyle
	{
		public int fontSize;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float maxValue;
	}
}

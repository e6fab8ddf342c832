// Stands in for the Unity engine: its values, the components that the scripts read, and the
// namespaces that they name.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				Vector3 v = this;
				v.Normalize ();
				return v;
			}
		}

		public void Normalize ()
		{
			float m = magnitude;
			this = m > 1E-05f ? new Vector3 (x / m, y / m, z / m) : zero;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}
	}

	/// <summary>
	/// Holds no fields in this stub, unlike Unity's Vector2, which holds x and y.
	/// </summary>
	public struct Vector2
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	/// <summary>
	/// Has no members in this stub, unlike Unity's Debug, which offers Log.
	/// </summary>
	public static class Debug
	{
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic;
	}

	// Plays nothing: there is no sound device here.
	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public enum KeyCode
	{
		Escape
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseInputModule : Behaviour
	{
	}

	public class TouchInputModule : BaseInputModule
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Has no members in this stub, unlike Unity's SceneManager, which loads scenes.
	/// </summary>
	public static class SceneManager
	{
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}

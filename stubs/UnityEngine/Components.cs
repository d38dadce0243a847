// Stand-in for the Unity engine (not Unity itself): the built-in components and assets. They hold
// their values; nothing is drawn, played or simulated. Physics2D.Linecast tests enabled boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Format and mip flag are ignored, and no pixels exist, unlike in Unity's texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = 100f };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class TextAsset : Object
	{
		public string text { get; set; }
	}

	public class AudioClip : Object { }

	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController { }

	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds bounds;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		/// <summary>
		/// Camera rotation and the viewport rect are ignored, and the screen's aspect is used;
		/// Unity applies all three from the camera.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = position - transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(p.x / (orthographicSize * aspect * 2) + 0.5f, p.y / (orthographicSize * 2) + 0.5f, p.z);
		}
	}

	/// <summary>Keeps its parameters and the state asked by Play; no clips.</summary>
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public string playing { get; private set; }
		public double time { get; private set; }

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void Play(string stateName) { playing = stateName; }
		public void SetTime(double time) { this.time = time; }
	}

	/// <summary>Holds clip, volume and loop, and records what plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		/// <summary>
		/// isPlaying stays true until Stop, while Unity clears it when a non-looping clip ends;
		/// PlayOneShot below ignores volumeScale.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>
		/// Velocity changes at once by force / mass; Unity's default force mode spreads the force
		/// over the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * (1f / mass); }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The first enabled box on the mask's layers that the segment crosses.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 s = box.transform.lossyScale;
				Vector2 c = (Vector2)box.transform.position + new Vector2(box.offset.x * s.x, box.offset.y * s.y);
				float hx = Math.Abs(box.size.x * s.x) / 2, hy = Math.Abs(box.size.y * s.y) / 2;
				if (Crosses(start, end, c.x - hx, c.x + hx, c.y - hy, c.y + hy)) return new RaycastHit2D { collider = box };
			}
			return new RaycastHit2D();
		}

		static bool Crosses(Vector2 a, Vector2 b, float minX, float maxX, float minY, float maxY)
		{
			float t0 = 0, t1 = 1;
			float[] p = { a.x - b.x, b.x - a.x, a.y - b.y, b.y - a.y };
			float[] q = { a.x - minX, maxX - a.x, a.y - minY, maxY - a.y };
			for (int i = 0; i < 4; i++)
			{
				if (p[i] == 0) { if (q[i] < 0) return false; continue; }
				float r = q[i] / p[i];
				if (p[i] < 0) t0 = Math.Max(t0, r); else t1 = Math.Min(t1, r);
				if (t0 > t1) return false;
			}
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors;
	}

	public class Button : Selectable { }

	public class RectMask2D : Behaviour { }
}

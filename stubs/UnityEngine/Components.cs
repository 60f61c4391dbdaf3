// Stand-in for the Unity engine's built-in components: cameras (orthographic, on a 960 x 640
// screen), colliders and raycasts, rigidbodies, renderers, text meshes, particle emitters, audio and
// immediate-mode GUI labels.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, unlike Unity, where Screen.width and Screen.height
		/// report the current screen or window size.
		/// </summary>
		public const int width = 960, height = 640;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = (float)Screen.width / Screen.height;
		public float depth;

		/// <summary>The enabled cameras of active objects, the highest depth first.</summary>
		internal static IEnumerable<Camera> All() => Engine.Live().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).OrderByDescending(c => c.depth);

		public static Camera main => All().FirstOrDefault(c => c.tag == "MainCamera");
		[Obsolete("use Camera.main")] public static Camera mainCamera => main;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var pos = transform.position;
			return new Vector3(pos.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				pos.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, pos.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var pos = transform.position;
			return new Vector3(((w.x - pos.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - pos.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - pos.z);
		}

		/// <summary>
		/// The ray always points along +z from the point under the screen position, so camera
		/// rotation and perspective projection are ignored here, unlike Unity, which builds the ray
		/// from the camera's full projection.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform => collider?.transform;
	}

	public class Collider : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;
		internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);

		internal bool Overlaps(Collider other)
		{
			var (a0, a1) = Bounds;
			var (b0, b1) = other.Bounds;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override (Vector3 min, Vector3 max) Bounds
		{
			get
			{
				var s = transform.lossyScale;
				var c = transform.position + Vector3.Scale(s, center);
				var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
				return (c - half, c + half);
			}
		}
	}

	/// <summary>
	/// Empty in this stub: a body has no mass, velocity or gravity and nothing moves it, unlike
	/// Unity's Rigidbody, which the physics engine simulates; here it only marks which colliders
	/// get trigger checks.
	/// </summary>
	public class Rigidbody : Component { }

	public static class Physics
	{
		/// <summary>Casts a ray along +z (orthographic cameras) against enabled colliders; the nearest hit wins.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			float best = float.PositiveInfinity;
			foreach (var c in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
			{
				var (min, max) = c.Bounds;
				var o = ray.origin;
				// The ray's direction is never read, so every cast runs along +z whatever
				// direction was given, unlike Unity, which follows the ray's direction.
				if (min.x >= max.x || min.y >= max.y || o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z) continue;
				float d = Math.Max(0, min.z - o.z);
				if (d < best && d <= distance)
				{
					best = d;
					hit = new RaycastHit { collider = c, distance = d, point = new Vector3(o.x, o.y, o.z + d) };
				}
			}
			return !(hit.collider is null);
		}
	}

	[Serializable]
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material material = new Material();
	}

	[RequireComponent(typeof(Renderer))]
	public class TextMesh : Component
	{
		public string text = "";
	}

	[RequireComponent(typeof(Renderer))]
	public class ParticleEmitter : Component
	{
		public float maxEnergy = 1;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays for its clip's length on the real clock (audio does not follow timeScale), or until stopped when looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float startedAt = float.NegativeInfinity;
		bool playing;

		public bool isPlaying => playing && !(clip is null) && (loop || Time.realtimeSinceStartup - startedAt < clip.length);
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>The labels drawn this frame.</summary>
		public static readonly List<string> labels = new List<string>();
		/// <summary>
		/// Only the text is recorded; nothing is drawn, and position and style are ignored, unlike
		/// Unity's GUI.Label, which draws the label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
	}
}

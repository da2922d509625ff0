// Stand-in for the Unity engine's built-in components (renderers, camera, text mesh, particles, animator, audio, collider, gizmos); no drawing and no sound, they hold what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		// Visible when enabled on an active object whose bounds overlap the view of an enabled camera.
		public bool isVisible {
			get {
				// The result is computed on each read from orthographic bounds with rotation
				// ignored, while Unity reports whether any camera, the scene view included,
				// rendered the object in the last frame.
				if (!isEnabled || !gameObject.activeInHierarchy) return false;
				foreach (Object o in EngineHost.FindAll(typeof(Camera))) if (((Camera)o).Sees(transform.position, Extents())) return true;
				return false;
			}
		}

		internal virtual Vector3 Extents() { return Vector3.zero; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
		public bool flipX { get; set; }

		internal override Vector3 Extents()
		{
			if (sprite == null) return Vector3.zero;
			Vector3 scale = transform.lossyScale;
			return new Vector3(sprite.rect.width / 200f * Mathf.Abs(scale.x), sprite.rect.height / 200f * Mathf.Abs(scale.y), 0f);
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth { get; set; } = 1f;
		public float time { get; set; } = 5f;
	}

	public sealed class Camera : Behaviour
	{
		private Rect viewport = new Rect(0f, 0f, 1f, 1f);

		public Rect rect { get { return viewport; } set { viewport = value; } }
		public float depth { get; set; }
		public float orthographicSize { get; set; } = 5f;

		// Unity's rule: the first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.gameObjects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		private float PixelWidth { get { return viewport.width * Screen.width; } }
		private float PixelHeight { get { return viewport.height * Screen.height; } }
		/// <summary>
		/// Every camera is treated here as orthographic and unrotated, so points map differently
		/// for perspective or rotated cameras, which Unity supports.
		/// </summary>
		private float HalfWidth { get { return orthographicSize * PixelWidth / PixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float vx = (position.x - viewport.x * Screen.width) / PixelWidth, vy = (position.y - viewport.y * Screen.height) / PixelHeight;
			return new Vector3(c.x + (vx * 2f - 1f) * HalfWidth, c.y + (vy * 2f - 1f) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float vx = ((position.x - c.x) / HalfWidth + 1f) / 2f, vy = ((position.y - c.y) / orthographicSize + 1f) / 2f;
			return new Vector3(viewport.x * Screen.width + vx * PixelWidth, viewport.y * Screen.height + vy * PixelHeight, position.z - c.z);
		}

		internal bool Sees(Vector3 center, Vector3 extents)
		{
			if (!enabled) return false;
			Vector3 c = transform.position;
			return Mathf.Abs(center.x - c.x) <= HalfWidth + extents.x && Mathf.Abs(center.y - c.y) <= orthographicSize + extents.y;
		}
	}

	public sealed class TextMesh : Component
	{
		public float characterSize { get; set; } = 1f;
		public string text { get; set; } = string.Empty;
	}

	// Particles are counted, not drawn: a playing system emits rate particles a second, each living five seconds (Unity's defaults).
	public sealed class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constantMax;
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem system;

			public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
		}

		internal MinMaxCurve emissionRate = new MinMaxCurve { constantMax = 10f }, velocityX;
		internal bool playing;
		private float toEmit;
		private List<float> deaths = new List<float>();

		internal ParticleSystem() { EngineHost.particleSystems.Add(this); }

		public float startRotation { get; set; }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { system = this }; } }
		public int particleCount { get { return deaths.Count; } }

		public void Play()
		{
			playing = true;
			foreach (Transform child in transform.children) {
				ParticleSystem p = child.GetComponent<ParticleSystem>();
				if (p != null) p.Play();
			}
		}

		internal void Tick(float deltaTime)
		{
			deaths.RemoveAll(t => t <= Time.time);
			if (!playing || !gameObject.activeInHierarchy) return;
			for (toEmit += emissionRate.constantMax * deltaTime; toEmit >= 1f; toEmit -= 1f) deaths.Add(Time.time + 5f);
		}
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>
		/// Both overloads do nothing here, while Unity's Animator switches to the named state.
		/// </summary>
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioSource : AudioBehaviour
	{
		private bool playing, paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public float time { get; set; }
		public float volume { get; set; } = 1f;
		/// <summary>
		/// time never advances here and a clip never ends, so isPlaying stays true until Stop,
		/// unlike Unity, where it turns false when a non-looping clip finishes.
		/// </summary>
		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { playing = true; paused = false; time = 0f; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	public class Collider : Component
	{
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}

// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Built-in components and assets: Rigidbody, Collider, Collision, Renderer, Material, Shader, AudioSource,
// AudioClip, ParticleEmitter, Camera, Texture, Texture2D, TextAsset, Physics, RaycastHit.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	// No gravity, no collision world: the host moves bodies by velocity and reports contacts.
	public class Rigidbody : Component
	{
		internal Vector3 force;
		internal float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode) {
				case ForceMode.Force: this.force = this.force + force; break;
				case ForceMode.Acceleration: this.force = this.force + force * mass; break;
				case ForceMode.Impulse: velocity = velocity + force / mass; break;
				case ForceMode.VelocityChange: velocity = velocity + force; break;
			}
		}

		internal void Step(float dt)
		{
			if (!isKinematic) {
				velocity = velocity + force / mass * dt;
				position = position + velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		GameObject other;
		internal Collision(GameObject other) { this.other = other; }
		public Transform transform { get { return other.transform; } }
		public GameObject gameObject { get { return other; } }
		public Rigidbody rigidbody { get { return other.GetComponent<Rigidbody>(); } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material;
		public Material material { get { return m_material ?? (m_material = new Material { name = name + " (Instance)" }); } set { m_material = value; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool loop;
		bool playing;
		int playFrame;
		// The clips here are blank, with no length: a clip ends with the frame it started in,
		// unless it loops.
		public bool isPlaying { get { return playing && (loop || playFrame == Engine.FrameCount); } }
		public void Play()
		{
			Host.Sounds.Add(clip == null ? "(none)" : clip.name);
			playing = true;
			playFrame = Engine.FrameCount;
		}
		public void Stop() { playing = false; }
	}

	// Legacy particle emitter: keeps its settings; nothing is drawn, so Emit has nothing to do.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
		public float minEmission, maxEmission, minSize, maxSize, minEnergy, maxEnergy;
		public Vector3 rndVelocity;
		public void Emit(int count) { }
	}

	public class Camera : Behaviour
	{
		Rect m_pixelRect;
		bool m_pixelRectSet;
		public Rect pixelRect
		{
			get { return m_pixelRectSet ? m_pixelRect : new Rect(0, 0, Screen.width, Screen.height); }
			set { m_pixelRect = value; m_pixelRectSet = true; }
		}
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}

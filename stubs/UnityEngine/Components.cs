// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Built-in components and assets: Rigidbody, Collider, Collision, Renderer, Material, Shader, AudioSource,
// AudioClip, ParticleEmitter, Camera, Texture, Texture2D, TextAsset, Physics, RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	// No gravity and no collision response: the host moves bodies by velocity and reports contacts.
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

	// Every active collider is a box, as Unity's default cube: centred on its object, the object's scale
	// in size and turned with it. Every object is on layer 0.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return SphereCast(origin, 0, direction, out hitInfo, distance, layerMask);
		}

		// The nearest box that the sphere (the ray, at radius 0) meets within distance; as in Unity, a
		// box that already holds or overlaps the start is skipped.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if ((layerMask & 1) == 0) return false;
			bool found = false;
			direction = direction.normalized;
			foreach (GameObject go in Engine.objects) {
				Collider box = go.GetComponent<Collider>();
				if (box != null && !go.destroyed && go.activeInHierarchy && Sweep(box, origin, radius, direction, ref distance, ref hitInfo))
					found = true;
			}
			return found;
		}

		// In the box's frame, the squared distance from the sphere's centre to the box is a sum of one
		// square for each axis the centre is outside of: a quadratic in t between the times it crosses
		// a face's plane. The first t where it comes down to radius² is where the sphere meets the box.
		static bool Sweep(Collider box, Vector3 origin, float radius, Vector3 direction, ref float distance, ref RaycastHit hit)
		{
			Transform tr = box.transform;
			Quaternion back = new Quaternion(-tr.rotation.x, -tr.rotation.y, -tr.rotation.z, tr.rotation.w);
			Vector3 from = back * (origin - tr.position), way = back * direction;
			float[] o = Axes(from), d = Axes(way), h = Axes(tr.localScale * 0.5f);
			List<float> times = new List<float> { 0, distance };
			for (int i = 0; i < 3; i++) {
				h[i] = Math.Abs(h[i]);
				if (d[i] != 0) { times.Add((h[i] - o[i]) / d[i]); times.Add((-h[i] - o[i]) / d[i]); }
			}
			if (Gap(o, d, h, 0).magnitude <= radius) return false;
			times.Sort();
			for (int k = 0; k + 1 < times.Count; k++) {
				float t0 = Math.Max(times[k], 0), t1 = Math.Min(times[k + 1], distance);
				if (t0 >= t1) continue;
				float A = 0, B = 0, C = -radius * radius, at = t0;
				for (int i = 0; i < 3; i++) {
					float p = o[i] + d[i] * (t0 + t1) / 2;
					if (Math.Abs(p) > h[i]) {
						float a = o[i] - Math.Sign(p) * h[i];
						A += d[i] * d[i]; B += 2 * a * d[i]; C += a * a;
					}
				}
				if ((A * t0 + B) * t0 + C > 0) {
					float disc = B * B - 4 * A * C;
					if (A == 0 || disc < 0) continue;
					at = (-B - (float)Math.Sqrt(disc)) / (2 * A);
					if (at < t0 || at > t1) continue;
				}
				Vector3 gap = Gap(o, d, h, at), point = from + way * at - gap;
				hit = new RaycastHit { collider = box, point = tr.position + tr.rotation * point, normal = tr.rotation * (radius > 0 ? gap / gap.magnitude : Face(point, h)) };
				distance = at;
				return true;
			}
			return false;
		}

		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }

		// From the nearest point of the box to the centre at time t (zero inside the box).
		static Vector3 Gap(float[] o, float[] d, float[] h, float t)
		{
			float[] g = new float[3];
			for (int i = 0; i < 3; i++) {
				float p = o[i] + d[i] * t;
				g[i] = p - Mathf.Clamp(p, -h[i], h[i]);
			}
			return new Vector3(g[0], g[1], g[2]);
		}

		// The outward normal of the face that a point on the box lies on.
		static Vector3 Face(Vector3 point, float[] h)
		{
			float[] p = Axes(point), n = new float[3];
			int f = 0;
			for (int i = 1; i < 3; i++)
				if (Math.Abs(p[i]) - h[i] > Math.Abs(p[f]) - h[f]) f = i;
			n[f] = p[f] < 0 ? -1 : 1;
			return new Vector3(n[0], n[1], n[2]);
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

// Stand-in for the engine's built-in components and services (time, input, camera, plain physics, and
// renderers, sounds and animators that keep what is set and draw or play nothing). Not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Host.FrameTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum KeyCode { None, Space }

	public static class Input
	{
		internal static bool held, down, up;
		internal static KeyCode key;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;

		internal static void Clear()
		{
			down = up = false;
			key = KeyCode.None;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed portrait size in this stub, unlike Unity, which reports the real window.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = ".";
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main => Host.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

		float PixelsPerUnit => Screen.height / (2 * orthographicSize);

		/// <summary>
		/// Always projects orthographically, whatever orthographic is set to, unlike Unity, which
		/// uses a perspective projection when it is false.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + local.x * PixelsPerUnit, Screen.height / 2f + local.y * PixelsPerUnit, local.z);
		}

	}

	// ---- plain physics: gravity, and one ground plane at y = 0 ----

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, sleepThreshold = 0.005f;
		public bool useGravity = true;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		internal Vector3 force, torque;
		internal bool touching;

		public void AddForce(Vector3 value) => force += value / mass;

		/// <summary>
		/// Torque goes straight into angular velocity here, with no inertia tensor, unlike Unity,
		/// where the body's inertia scales the result.
		/// </summary>
		public void AddTorque(Vector3 value) => torque += value;
	}

	public sealed class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material;
	}

	public sealed class BoxCollider : Collider { }

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public sealed class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>The ground plane at y = 0; the host names its collider.</summary>
		public static Collider ground;
		const float BounceThreshold = 2;

		internal static void Step(float dt)
		{
			foreach (var body in Host.components.OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy).ToList())
			{
				body.velocity += (body.force + (body.useGravity ? gravity : Vector3.zero)) * dt;
				body.angularVelocity += body.torque * dt;
				Transform t = body.transform;
				t.position += body.velocity * dt;
				float turn = body.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (turn > 0) t.rotation = Quaternion.AngleAxis(turn, body.angularVelocity.normalized) * t.rotation;
				body.force = body.torque = Vector3.zero;
				Land(body);
			}
		}

		static void Land(Rigidbody body)
		{
			var sphere = body.GetComponent<SphereCollider>();
			if (ground == null || sphere == null || !sphere.enabled) return;
			Transform t = body.transform;
			float radius = sphere.radius * Mathf.Abs(t.lossyScale.y), height = t.position.y - radius;
			if (height > 0.01f)
			{
				body.touching = false;
				return;
			}
			if (height < 0) t.position = new Vector3(t.position.x, radius, t.position.z);
			if (body.velocity.y >= 0) return;
			float bounciness = sphere.material != null ? sphere.material.bounciness : 0;
			body.velocity = new Vector3(body.velocity.x, -body.velocity.y > BounceThreshold ? -body.velocity.y * bounciness : 0, body.velocity.z);
			if (body.touching) return;
			body.touching = true;
			foreach (var b in body.GetComponents<MonoBehaviour>()) Host.Send(b, "OnCollisionEnter", new Collision(ground));
		}
	}

	// ---- what draws or plays: keeps what is set ----

	public class Texture : Object { }

	public sealed class RenderTexture : Texture { }

	public sealed class Sprite : Object { }

	public sealed class AudioClip : Object { }

	public sealed class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Texture mainTexture;

		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0;
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies nothing in this stub, unlike Unity, which renders source into dest through the
		/// material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;

		/// <summary>
		/// The getter returns the very material assigned, so edits reach every renderer sharing it,
		/// unlike Unity, which gives each renderer its own copy on first access.
		/// </summary>
		public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
		public Material trailMaterial;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		public bool isPlaying => playing && isActiveAndEnabled;

		public void Play()
		{
			if (isActiveAndEnabled) playing = true;
		}

		public void Stop() => playing = false;

		public void PlayOneShot(AudioClip oneShot) { }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
	}
}

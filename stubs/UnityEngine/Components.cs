// Stand-in for Unity 3's UnityEngine: assets (Material, Texture, AudioClip) and the components that only keep their values
// (renderers, audio, particles, camera, rigidbody, colliders, constant force). Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// No sound: the source keeps its state; Play and PlayOneShot record the clip in lastPlayed (and count in playCount).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake;
		public AudioClip lastPlayed;
		public int playCount;
		bool playing;

		// Clips have no length here: a source plays from Play until Stop.
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; lastPlayed = clip; playCount++; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { lastPlayed = oneShot; playCount++; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material[] materials = new Material[0];
		public bool castShadows, receiveShadows;

		public Material sharedMaterial { get { return material; } set { material = value; } }
		// Nothing is culled: visible while enabled on an object active in the scene.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f, endWidth = 1f, time = 5f;
	}

	public class ParticleRenderer : Renderer { }

	// No particles are simulated: Emit calls are counted in emitted.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public bool useWorldSpace;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEnergy = 3f, maxEnergy = 3f;
		public float minEmission = 50f, maxEmission = 50f;
		public int emitted;

		public int particleCount { get { return 0; } }
		public void Emit() { emitted++; }
		public void Emit(int count) { emitted++; }
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public bool doesAnimateColor = true;
		public bool autodestruct;
	}

	// Orthographic only: orthographicSize is half the view's height in world units; the screen origin is bottom-left.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 10f;
		public float fieldOfView = 60f;
		public float depth;
		public Color backgroundColor = Color.black;

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 cam = transform.position;
			float k = PixelsPerUnit;
			return new Vector3(Screen.width / 2f + (world.x - cam.x) * k, Screen.height / 2f + (world.y - cam.y) * k, world.z - cam.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 cam = transform.position;
			float k = PixelsPerUnit;
			return new Vector3(cam.x + (screen.x - Screen.width / 2f) / k, cam.y + (screen.y - Screen.height / 2f) / k, cam.z + screen.z);
		}

		// The first enabled camera tagged "MainCamera" active in the scene.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// Rotation is not simulated: torques only accumulate here.
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		// Turning detection off drops the body's contacts, even when it is turned on again before the next step.
		public bool detectCollisions { get { return detect; } set { detect = value; if (!value) contactsDropped = true; } }
		bool detect = true;
		internal bool contactsDropped;
		public bool freezeRotation;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		internal Vector3 pendingForce;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void AddForce(Vector3 force) { pendingForce += force; }
		public void AddRelativeForce(Vector3 force) { pendingForce += force; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Engine.Step; }
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += torque / mass * Engine.Step; }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}

	// Every collider is an axis-aligned box at its transform's position (rotation ignored), scaled by its own localScale.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Material material;

		// The rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.localScale;
			Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
			Vector3 size = Vector3.Scale(LocalSize, s);
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	// Treated as its bounding box.
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (2 * radius); } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}
}

// Stand-in for Unity 3's UnityEngine: assets (Material, Texture, AudioClip) and the components that only keep their values
// (renderers, audio, particles, camera, rigidbody, colliders, constant force). Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	// Nothing is drawn: the material keeps its colours.
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
	}

	public class AudioClip : Object { }

	// No sound: the source keeps its state; Play and PlayOneShot record the clip in lastPlayed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public AudioClip lastPlayed;
		bool playing;

		// Clips have no length here: a source plays from Play until Stop.
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; lastPlayed = clip; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// Nothing is culled: visible while enabled on an object active in the scene.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f, endWidth = 1f;
	}

	public class ParticleRenderer : Renderer { }

	// No particles are simulated.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public bool useWorldSpace;
		public Vector3 worldVelocity;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEmission = 50f, maxEmission = 50f;

		public void Emit() { }
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public bool autodestruct;
	}

	// Orthographic only: the view is 20 world units high; the screen origin is bottom-left.
	public class Camera : Behaviour
	{
		float PixelsPerUnit { get { return Screen.height / 20f; } }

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
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		// Turning detection off drops the body's contacts, even when it is turned on again before the next step.
		public bool detectCollisions { get { return detect; } set { detect = value; if (!value) contactsDropped = true; } }
		bool detect = true;
		internal bool contactsDropped;
		public float angularDrag = 0.05f;

		// Rotation is not simulated.
		public void AddRelativeTorque(Vector3 torque) { }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	// Every collider is an axis-aligned box at its transform's position (rotation ignored), scaled by its own localScale.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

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

		internal virtual Vector3 LocalCenter { get { return new Vector3(); } }
		internal virtual Vector3 LocalSize { get { return new Vector3(1, 1, 1); } }

		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.localScale, lc = LocalCenter, ls = LocalSize;
			Vector3 c = transform.position + new Vector3(lc.x * s.x, lc.y * s.y, lc.z * s.z);
			Vector3 half = new Vector3(Mathf.Abs(ls.x * s.x), Mathf.Abs(ls.y * s.y), Mathf.Abs(ls.z * s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}

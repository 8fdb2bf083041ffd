// A plain stand-in of the Unity engine's parts, not the engine: physics bodies that move by their
// velocities, joints, sounds, particles, renderers, texts, the camera and the UI's Text and Image.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None, FreezePositionX }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public RigidbodyConstraints2D constraints;

		public void AddForce (Vector2 force) { velocity += force; }
		public void AddTorque (float torque) { angularVelocity += torque; }

		// Moves and turns by its velocities unless frozen
		internal void step (float deltaTime)
		{
			if (constraints != RigidbodyConstraints2D.None)
				return;
			transform.position += (Vector3)(velocity * deltaTime);
			transform.rotation = Quaternion.Euler (0, 0, transform.rotation.eulerAngles.z + angularVelocity * deltaTime);
		}
	}

	public class WheelJoint2D : Behaviour {}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Collider2D : Component {}

	public class AudioSource : Component
	{
		// Every clip played, in order
		public static readonly List<AudioClip> played = new List<AudioClip> ();
		public float pitch = 1;
		public bool isPlaying;

		public void PlayOneShot (AudioClip clip) { played.Add (clip); }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Material
	{
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public void SetTexture (string name, Texture value) { textures [name] = value; }
		public void SetTextureOffset (string name, Vector2 value) { offsets [name] = value; }
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color;
	}

	public class Camera : Behaviour
	{
		// The object tagged MainCamera
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}
}

// bikeController imports it; nothing in it is used
namespace UnityEngine.Analytics
{
	class notUsed {}
}

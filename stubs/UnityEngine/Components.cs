// Stand-in for the Unity engine: the plain component and asset types.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// Integrated each fixed step by the engine, no gravity; both force modes used ignore mass.
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Unity divides Force and Impulse by the body's mass and also applies gravity. This
			// stub does neither, so results match Unity only for a mass of 1 without gravity.
			velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
		}
	}

	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		PhysicMaterial own;
		public PhysicMaterial material { get { return own ?? (own = new PhysicMaterial()); } set { own = value; } }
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
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual float Radius { get { return 0f; } }
		internal override void Cloned(Dictionary<object, object> map) { if (own != null) own = new PhysicMaterial { bounciness = own.bounciness }; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override float Radius { get { return radius; } }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		internal Collision(Collider other) { collider = other; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	/// Draws nothing; its bounds are a box of `size` around the object.
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		Material shared, own;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
		public Material material
		{
			get { if (own == null) own = shared != null ? new Material(shared) : new Material(); return own; }
			set { shared = value; own = null; }
		}
		/// <summary>
		/// Uses size as given, ignoring the transform's rotation and scale, whereas Unity's
		/// renderer bounds enclose the transformed mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
		internal override void Cloned(Dictionary<object, object> map) { if (own != null) own = new Material(own); }
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public float maxEmission;
		/// How many bursts Emit has sent (there is nothing to draw them).
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	/// A perspective camera with a vertical field of view.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfH = p.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((p.x / Screen.width * 2f - 1f) * halfW, (p.y / Screen.height * 2f - 1f) * halfH, p.z));
		}
	}

	/// A full-screen overlay in the given colour.
	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// A blank placeholder of the given size.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }
}

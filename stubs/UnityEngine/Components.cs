/*
 * Stand-in for the Unity engine, not the engine: its built-in components and assets. No rendering,
 * no sound and no real physics: colliders are boxes around their objects, a played clip is on for
 * one second of game time.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public class AnimationState
	{
		internal double playedAt = double.MinValue;

		public bool enabled { get { return Time.now - playedAt < 1; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		// Every clip is on the one layer, so a clip played stops the others.
		public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			foreach (AnimationState state in states.Values)
				state.playedAt = double.MinValue;
			this[animation].playedAt = Time.now;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play()
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials;

		// Read-only, as the engine's: the box of its object's mesh, where the object stands.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = filter && filter.mesh ? filter.mesh.bounds : new Bounds();
				return new Bounds(local.center + transform.position, local.size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds { get { return new Bounds(transform.position, Size); } }

		internal virtual Vector3 Size { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Size { get { return new Vector3(radius, radius, radius) * 2; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;

		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

		public void Move(Vector3 motion)
		{
			transform.position += motion;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class ParticleEmitter : Component
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUISkin : Object
	{
	}
}

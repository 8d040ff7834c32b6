// Stands in for Unity's built-in components and assets: renderer, material, text, physics holders, sound, camera, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds component and asset data for the other stub files, plus a camera projection and a box
	/// raycast over the engine's objects.
	/// </summary>
	public class Texture : Object { }
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, where an unknown name gives null.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		/// <summary>
		/// Only stored here: setting _Color leaves color as it was, unlike Unity.
		/// </summary>
		public void SetColor(string property, Color value) => colors[property] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material = new PhysicMaterial();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, mass = 1f;
		public bool useConeFriction;
		/// <summary>
		/// Moves at once here, unlike Unity, which moves the body at the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, useWorldSpace;
		public float minEmission, maxEmission;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect => Screen.width / (float)Screen.height;

		// The enabled camera on a live object tagged MainCamera.
		public static Camera main => Engine.objects.Find(o => o.live && o.tag == "MainCamera" && o.camera && o.camera.enabled)?.camera;
		public static Camera mainCamera => main;

		float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float nx = local.x / (local.z * TanHalf * aspect), ny = local.y / (local.z * TanHalf);
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, local.z);
		}
	}

	public static class Physics
	{
		// The nearest enabled collider on a live object whose box the ray enters within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject o in Engine.objects)
			{
				Collider c = o.collider;
				if (!o.live || !c || !c.enabled) continue;
				Quaternion inverse = Quaternion.Inverse(o.transform.rotation);
				Vector3 origin = inverse * (ray.origin - o.transform.position), dir = inverse * ray.direction;
				Vector3 half = o.transform.lossyScale * 0.5f;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float so = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float sd = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
					float h = Math.Abs(axis == 0 ? half.x : axis == 1 ? half.y : half.z);
					if (Math.Abs(sd) < 1e-8f) { miss = so < -h || so > h; continue; }
					float t1 = (-h - so) / sd, t2 = (h - so) / sd;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				float enter = Math.Max(near, 0f);
				if (miss || near > far || far < 0 || enter > best) continue;
				best = enter;
				hit = new RaycastHit { collider = c, distance = enter, point = ray.origin + ray.direction * enter };
			}
			return hit.collider != null;
		}
	}
}

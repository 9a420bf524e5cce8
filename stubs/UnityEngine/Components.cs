// Stands in for the Unity engine (not rebuilt here): camera, light, renderer, collider and audio
// source hold their settings; nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera looking along +z, its view orthographicSize high on each side of its
	/// centre.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public static Camera main => PlayerLoop.Active<Camera>().FirstOrDefault();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			return transform.position + new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
	}

	public class Light : Component
	{
		public float intensity;
	}

	public class Material
	{
		public Texture2D mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip
	{
	}

	/// <summary>
	/// Sound is a device: Play only marks the clip as playing.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public BoxCollider collider;
	}

	/// <summary>
	/// A box of the given size around its object's position, turned with the object.
	/// </summary>
	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The distance along the ray to where it enters the box, or -1 when it misses.
		/// </summary>
		internal float Cast(Ray ray)
		{
			Quaternion back = Quaternion.Inverse(transform.rotation);
			Vector3 o = back * (ray.origin - transform.position);
			Vector3 d = back * ray.direction;
			float near = 0;
			float far = float.MaxValue;
			bool hit = Slab(o.x, d.x, size.x / 2, ref near, ref far) && Slab(o.y, d.y, size.y / 2, ref near, ref far) && Slab(o.z, d.z, size.z / 2, ref near, ref far);
			return hit ? near : -1;
		}

		private static bool Slab(float origin, float direction, float half, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f)
			{
				return Math.Abs(origin) <= half;
			}
			float t1 = (-half - origin) / direction;
			float t2 = (half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest collider of an active object along the ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider box in PlayerLoop.Active<BoxCollider>())
			{
				float t = box.Cast(ray);
				if (t >= 0 && t < best)
				{
					best = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
}

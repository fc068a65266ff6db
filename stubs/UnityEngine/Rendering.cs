// Stand-in for UnityEngine.Renderer, MeshRenderer, Material, TextMesh, Texture, Texture2D, AudioClip, ParticleSystem,
// Animation and Camera (Unity engine). Nothing is drawn: they keep the values set on them and answer from them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_Material;
		private bool m_OwnsMaterial;

		// Created on first use when none was set.
		public Material sharedMaterial
		{
			get
			{
				if ((object)m_Material == null)
				{
					m_Material = new Material();
					m_Material.name = "Default-Material";
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_OwnsMaterial = false;
			}
		}

		// Like Unity, the first get gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!m_OwnsMaterial)
				{
					Material shared = sharedMaterial;
					m_Material = new Material(shared);
					m_Material.name = shared.name + " (Instance)";
					m_OwnsMaterial = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_OwnsMaterial = true;
			}
		}

		// The BoxCollider's size on the object if any, else a unit box; times the lossy scale, at the world position.
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				BoxCollider box = m_GameObject.GetComponent<BoxCollider>();
				Vector3 size = (object)box != null ? box.size : Vector3.one;
				Vector3 s = t.lossyScale;
				Bounds b = new Bounds();
				b.center = t.position;
				b.size = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z));
				return b;
			}
		}

		internal override void CopyEngineState(Component source)
		{
			m_Material = ((Renderer)source).m_Material;
			m_OwnsMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// Shader properties kept by name; colours are kept as vectors (r, g, b, a). "_Color" starts white.
	public class Material : Object
	{
		private readonly Dictionary<string, Vector4> properties = new Dictionary<string, Vector4>();

		internal Material()
		{
			properties["_Color"] = new Vector4(1f, 1f, 1f, 1f);
		}

		public Material(Material source)
		{
			if ((object)source != null)
			{
				foreach (KeyValuePair<string, Vector4> p in source.properties)
				{
					properties[p.Key] = p.Value;
				}
				name = source.name;
			}
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			return GetVector(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			return properties.TryGetValue(propertyName, out v) ? v : Vector4.zero;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			properties[propertyName] = vector;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// Blank placeholders that carry a name (the player makes them with new and sets name).
	public class Texture : Object
	{
		public Texture()
		{
		}
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
		public AudioClip()
		{
		}
	}

	// Plays for `duration` seconds of scaled game time after Play().
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		private bool m_Playing;
		private double m_EndTime;

		public void Play()
		{
			m_Playing = true;
			m_EndTime = Time.timeExact + duration;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public bool isPlaying
		{
			get
			{
				if (m_Playing && Time.timeExact >= m_EndTime - 1e-6)
				{
					m_Playing = false;
				}
				return m_Playing;
			}
		}
	}

	// Blend prints what it plays and remembers the last clip.
	public class Animation : Behaviour
	{
		internal string lastClip;
		internal float lastWeight;

		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
			lastClip = animation;
			lastWeight = targetWeight;
			Debug.Log("Animation " + name + ": blend " + animation + " " + targetWeight.ToString(CultureInfo.InvariantCulture));
		}
	}

	// The screen maps 1:1 onto world x, y: a screen point looks from the camera's z toward +z.
	public class Camera : Behaviour
	{
		// The first active, enabled camera tagged "MainCamera", else the first active, enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				List<GameObject> roots = Scene.roots;
				for (int i = 0; i < roots.Count; i++)
				{
					Camera tagged = FindCamera(roots[i], ref first);
					if ((object)tagged != null)
					{
						return tagged;
					}
				}
				return first;
			}
		}

		private static Camera FindCamera(GameObject go, ref Camera first)
		{
			if (!go.activeCached || go.destroyed)
			{
				return null;
			}
			Camera cam = go.GetComponent<Camera>();
			if ((object)cam != null && cam.enabled)
			{
				if (go.tag == "MainCamera")
				{
					return cam;
				}
				if ((object)first == null)
				{
					first = cam;
				}
			}
			List<Transform> children = go.transform.m_Children;
			for (int i = 0; i < children.Count; i++)
			{
				Camera found = FindCamera(children[i].m_GameObject, ref first);
				if ((object)found != null)
				{
					return found;
				}
			}
			return null;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}
}

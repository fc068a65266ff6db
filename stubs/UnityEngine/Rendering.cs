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
		}

		// The bounds of the BoxCollider on the object if any, else of a unit box.
		public Bounds bounds
		{
			get { return Collider.WorldBounds(transform, m_GameObject.GetComponent<BoxCollider>()); }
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

	// Blend prints what it plays.
	public class Animation : Behaviour
	{
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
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
				GameObject tagged = Scene.Walk(true, go =>
				{
					Camera cam = go.GetComponent<Camera>();
					if ((object)cam == null || !cam.enabled)
					{
						return false;
					}
					if ((object)first == null)
					{
						first = cam;
					}
					return go.tag == "MainCamera";
				});
				return (object)tagged != null ? tagged.GetComponent<Camera>() : first;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}
}

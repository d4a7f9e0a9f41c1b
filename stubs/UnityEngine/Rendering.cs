// Stands in for Unity's rendering types: Camera, Renderer family, Material, Mesh, MeshFilter, Texture,
// RenderTexture, Light, RenderSettings, QualitySettings, GUI, GUIText. Nothing is drawn; values are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> _cameras = new List<Camera>();

		internal Camera()
		{
			_cameras.Add(this);
		}

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				_cameras.RemoveAll(c => c._destroyed);
				foreach (Camera c in _cameras)
				{
					if (c._gameObject != null && !c._gameObject._isAsset && c.enabled && c._gameObject.active && c._gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		public float aspect
		{
			// Read-only here and set by Screen's fixed 960 by 640, so always 1.5, whereas Unity's
			// aspect can also be set per camera.
			get { return (float)Screen.width / Screen.height; }
		}

		public float orthographicSize { get; set; }
		public int cullingMask { get; set; }
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }

		public void Render()
		{
		}

		// No projection: screen points are taken as world points.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Ray r = new Ray();
			r.origin = position;
			r.direction = transform.forward;
			return r;
		}
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material _material;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Material material
		{
			get
			{
				if (_material == null)
				{
					_material = new Material();
				}
				return _material;
			}
			set { _material = value; }
		}

		public Material[] sharedMaterials
		{
			// Wraps the same instance that material returns, whereas Unity's material getter gives
			// a per-renderer copy of the shared one.
			get { return new Material[] { material }; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleRenderer : Renderer
	{
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();

		/// <summary>
		/// Kept apart from the named properties, so SetColor("_Color", ...) leaves color unchanged,
		/// whereas in Unity color is the "_Color" property.
		/// </summary>
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; }

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_props[propertyName + "_offset"] = offset;
		}

		public void SetFloat(string propertyName, float value)
		{
			_props[propertyName] = value;
		}

		public void SetColor(string propertyName, Color color)
		{
			_props[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			object c;
			return _props.TryGetValue(propertyName, out c) && c is Color ? (Color)c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			_props[propertyName] = texture;
		}
	}

	public sealed class Mesh : Object
	{
		public int subMeshCount { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } }
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
	}

	public sealed class RenderTexture : Texture
	{
		/// <summary>
		/// Width, height and depth are ignored, and Create returns true without making anything.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
		}

		public static RenderTexture active { get; set; }

		public bool Create()
		{
			return true;
		}
	}

	public sealed class Light : Behaviour
	{
		public Color color { get; set; }
		public float intensity { get; set; }
		public float range { get; set; }
		public LightRenderMode renderMode { get; set; }
	}

	public enum LightRenderMode
	{
		ForcePixel = 1,
		ForceVertex = 2
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
	}

	public static class QualitySettings
	{
		public static int pixelLightCount { get; set; }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			// Never reports a click, whereas Unity returns true on the frame the button is
			// clicked.
			return false;
		}
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; }
	}
}

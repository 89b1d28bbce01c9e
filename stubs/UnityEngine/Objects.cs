// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: only the scene
// objects, components, colour and frame time that this project calls. Nothing is drawn; the host
// (the example or a test) sets Time.deltaTime and sends the engine's messages itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Returns a copy of original; a GameObject is copied with its transform and components.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return original.Clone();
		}

		internal virtual Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		private List<Component> components = new List<Component>();

		public GameObject()
		{
			transform = Attach(new Transform());
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		private T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			return component;
		}

		internal override Object Clone()
		{
			GameObject copy = new GameObject();
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components)
			{
				copy.components.Add(copy.Attach((Component)component.Clone()));
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public class MonoBehaviour : Component
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the last frame, set by the host before each frame.
		/// </summary>
		public static float deltaTime;
	}
}

namespace UnityEngine.UI
{
}

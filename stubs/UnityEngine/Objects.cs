// Stand-in for the Unity engine: game objects and their components, with no renderer, no
// collision detection and no physics beyond a body moving by its velocity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones the object, its components and its children into the loaded level; its
		// behaviours get Awake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone(position, rotation);
			Engine.Add(clone);
			Engine.Wake();
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// The object leaves the level at once, unlike Unity, which destroys it after the
			// current frame's update loop; a component passed here throws InvalidCastException,
			// where Unity removes just that component.
			Engine.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, localRotation = Quaternion.identity };
		}

		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A tag never defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag).ToArray();

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				Engine.Call(component, methodName, value);
			}
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(name) { tag = tag };
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			foreach (Component component in components)
			{
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform.children)
			{
				clone.transform.children.Add(child.gameObject.Clone(position + rotation * (child.position - transform.position), rotation).transform);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: setting a parent's position leaves its children where they are, unlike
		/// Unity, where they move with it.
		/// </summary>
		public Vector3 position;

		public Quaternion localRotation;

		public List<Transform> children = new List<Transform>();

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			localRotation = turn * localRotation;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 angularVelocity;

		// Mass 1: an impulse adds to the velocity as it is.
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

		public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Texture : Object
	{
		public int width;

		public int height;
	}

	public class Texture2D : Texture
	{
	}

	public class GUIStyle
	{
		public string name;

		public int fontSize;
	}
}

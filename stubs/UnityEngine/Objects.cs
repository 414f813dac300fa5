// Stand-in for the Unity engine's object model (Object, GameObject, components, math types): a plain
// replacement, not the engine, with only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	internal bool destroyed;
	public virtual string name { get; set; }

	// As in Unity, false for null and for a destroyed object.
	public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

	// Clones a GameObject with its components and their field values.
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		var from = original as GameObject;
		var clone = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
		clone.components.Clear();
		foreach (var c in from.components)
		{
			var copy = (Component)c.MemberwiseClone();
			copy.gameObject = clone;
			clone.components.Add(copy);
		}
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		return clone as T;
	}

	public static void Destroy(Object o)
	{
		// Takes effect at once here, while Unity destroys the object after the current frame's
		// updates.
		o.destroyed = true;
		if (o is GameObject g)
		{
			g.SetActive(false);
			PlayerLoop.objects.Remove(g);
			g.components.ForEach(c => c.destroyed = true);
		}
	}
}

public class GameObject : Object
{
	public string tag = "Untagged";
	internal bool active = true;
	public readonly List<Component> components = new();

	public GameObject(string name)
	{
		this.name = name;
		AddComponent<Transform>();
		PlayerLoop.objects.Add(this);
	}

	public Transform transform => GetComponent<Transform>();
	public bool activeSelf => active;
	public bool CompareTag(string tag) => this.tag == tag;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public void SetActive(bool value)
	{
		bool changed = value != active;
		active = value;
		if (changed)
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.state > 0)) PlayerLoop.Call(b, value ? "OnEnable" : "OnDisable");
	}

	public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.active && o.tag == tag);

	// Calls the method on this object and on each of its components that has it.
	public void SendMessage(string method, params object[] args)
	{
		if (components.Prepend<object>(this).ToList().Count(c => PlayerLoop.Call(c, method, args) != PlayerLoop.Missing) == 0)
			Debug.LogError(name + " has no " + method + " that takes (" + string.Join(", ", args) + ")");
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public override string name => gameObject.name;
}

public class Transform : Component, IEnumerable
{
	public Vector3 position;
	public Quaternion rotation;
	readonly List<Transform> children = new();

	public void SetParent(Transform parent) => parent.children.Add(this);
	public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class MonoBehaviour : Component
{
	internal int state; // 0 new, 1 awake and enabled, 2 started

	public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));
	public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
	public static void print(object message) => Debug.Log(message);
}

public enum ForceMode { Impulse }

public class Rigidbody : Component
{
	public Vector3 velocity;

	/// <summary>
	/// Adds the full force whatever the mode and mass, while Unity divides an impulse by the body's
	/// mass.
	/// </summary>
	public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
}

public class Collider : Component { }

public class Texture2D(int width, int height) : Object
{
	public int width = width, height = height;
}

public class Sprite : Object
{
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { name = texture.name };
}

public struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;

	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Vector2
{
	public Vector2(float x, float y) { }
}

public struct Quaternion { }

public struct Rect
{
	public Rect(float x, float y, float width, float height) { }
}

public struct Color(float r, float g, float b, float a)
{
	public float r = r, g = g, b = b, a = a;

	public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

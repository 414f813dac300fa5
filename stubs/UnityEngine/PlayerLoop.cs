// Stand-in for the Unity engine's player loop, Time and Application (scene loading): the host program
// gives the build list, builds the scenes and drives the frames. Only what src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Time
{
	public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f;
	internal static double time; // scaled seconds since the start
}

public class AsyncOperation
{
	public float progress;
	public bool isDone;
	internal int level;
}

public class WaitForSeconds
{
	internal readonly double until;

	public WaitForSeconds(float seconds) => until = Time.time + seconds;
}

public static class Application
{
	// The host's part: the scene names in build order, and what builds a scene's objects.
	public static string[] levels;
	public static Action<string> build;
	public static bool hasQuit;
	public static int loadedLevel;
	internal static int? next;
	internal static AsyncOperation loading;

	public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));
	public static void LoadLevel(int index) => next = InBuild(index);
	public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(Array.IndexOf(levels, name));
	public static AsyncOperation LoadLevelAsync(int index) => loading = new AsyncOperation { level = InBuild(index) };
	public static void Quit() => hasQuit = true;

	static int InBuild(int index) => index >= 0 && index < levels.Length ? index : throw new ArgumentException("Level " + index + " is not in the build list");
}

public static class PlayerLoop
{
	public static readonly List<GameObject> objects = new();
	internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new();
	static readonly List<(MonoBehaviour owner, IEnumerator routine, object wait, int frame)> routines = new();
	internal static readonly object Missing = new object();
	static int frame;
	static double fixedTime;

	public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

	static IEnumerable<MonoBehaviour> Behaviours(int state) =>
		objects.ToList().Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b && b.state == state);

	// One frame of dt seconds of real time.
	public static void Frame(float dt)
	{
		frame++;
		Wake();
		Time.deltaTime = dt * Time.timeScale;
		Time.time += Time.deltaTime;
		var loading = Application.loading;
		if (loading != null) loading.isDone = (loading.progress = Math.Min(1, loading.progress + 0.25f)) == 1;
		for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			foreach (var b in Behaviours(2)) Call(b, "FixedUpdate");
		foreach (var b in Behaviours(2)) Call(b, "Update");
		routines.RemoveAll(r => !r.owner);
		foreach (var r in routines.ToList())
			if (r.frame < frame && (r.wait is WaitForSeconds w ? w.until <= Time.time : !(r.wait is AsyncOperation a) || a.isDone))
			{
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
		foreach (var i in invokes.ToList())
			if (i.at <= Time.time)
			{
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
		if (loading != null && loading.isDone)
		{
			Application.loading = null;
			Application.next = loading.level;
		}
		if (Application.next is int level) Load(level);
	}

	// Replaces the scene: the old objects are destroyed, the host builds the new ones.
	static void Load(int level)
	{
		Application.next = null;
		objects.ToList().ForEach(Object.Destroy);
		Application.loadedLevel = level;
		Application.build(Application.levels[level]);
		Wake();
	}

	static void Wake()
	{
		foreach (var b in Behaviours(0))
		{
			b.state = 1;
			Call(b, "Awake");
			Call(b, "OnEnable");
		}
		foreach (var b in Behaviours(1))
		{
			b.state = 2;
			if (Call(b, "Start") is IEnumerator routine) Resume(b, routine);
		}
	}

	internal static void Resume(MonoBehaviour owner, IEnumerator routine)
	{
		try { if (routine.MoveNext()) routines.Add((owner, routine, routine.Current, frame)); }
		catch (Exception e) { Log(e); }
	}

	// Calls a script's method as the engine does, converting text arguments (a Collider's by its
	// object's name); an exception is logged and the frame goes on. Missing when there is no such method.
	internal static object Call(object target, string method, params object[] args)
	{
		var candidates = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == method && m.GetParameters().Length == args.Length)
			.OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string)));
		foreach (var m in candidates)
		{
			object[] values;
			try { values = args.Select((a, i) => Convert(a, m.GetParameters()[i].ParameterType)).ToArray(); }
			catch { continue; }
			try { return m.Invoke(target, values); }
			catch (TargetInvocationException e) { Log(e.InnerException); return null; }
		}
		return Missing;
	}

	static object Convert(object arg, Type type) => arg is string text && type != typeof(string)
		? typeof(Component).IsAssignableFrom(type) ? Find(text).components.First(type.IsInstanceOfType) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture)
		: arg;

	static void Log(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);
}

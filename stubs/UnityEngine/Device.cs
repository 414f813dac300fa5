// Stand-in for the Unity engine's device side: PlayerPrefs (a key=value file in the working directory),
// WWW (a real HTTP GET), Input.location (the setting LOCATION="lat,lng" is the device's fix), and the
// console and scene view (Debug, Gizmos). Only what src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine;

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
	public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Gizmos
{
	public static Color color;

	public static void DrawWireSphere(Vector3 center, float radius) => Debug.Log("gizmo sphere " + color + " at " + center + " radius " + radius);
	public static void DrawWireCube(Vector3 center, Vector3 size) => Debug.Log("gizmo cube " + color + " at " + center + " size " + size);
	public static void DrawLine(Vector3 from, Vector3 to) => Debug.Log("gizmo line " + color + " from " + from + " to " + to);
}

public static class PlayerPrefs
{
	const string FileName = "PlayerPrefs.txt";

	static Dictionary<string, string> Read() => File.Exists(FileName)
		? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
		: new();

	public static bool HasKey(string key) => Read().ContainsKey(key);
	public static string GetString(string key) => Read().GetValueOrDefault(key, "");

	public static void SetString(string key, string value)
	{
		var prefs = Read();
		prefs[key] = value;
		File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public class WWW
{
	static readonly HttpClient http = new HttpClient();
	public string text = "", error;

	// The GET is made here, so the coroutine that yields this WWW resumes on the next frame.
	public WWW(string url)
	{
		try
		{
			var response = http.GetAsync(url.Contains("://") ? url : "http://" + url).Result;
			text = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
		}
		catch (Exception e)
		{
			error = e.GetBaseException().Message;
		}
	}

	public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
}

public class WWWForm { }

public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

public struct LocationInfo
{
	public float latitude, longitude;
}

public class LocationService
{
	static float[] Fix => Environment.GetEnvironmentVariable("LOCATION")?.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

	public LocationServiceStatus status;
	public bool isEnabledByUser => Fix != null;
	public LocationInfo lastData => new LocationInfo { latitude = Fix[0], longitude = Fix[1] };
	public void Start() => status = LocationServiceStatus.Running;
	public void Stop() => status = LocationServiceStatus.Stopped;
}

public static class Input
{
	public static readonly LocationService location = new LocationService();
}

// Stand-in for the Unity engine: Debug, Time, Application, Input, Screen, LayerMask, Camera, audio,
// Material and Shader, as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
	}

	public static class Time
	{
		internal static double ms_dTime;

		public static float time { get { return (float)ms_dTime; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum RuntimePlatform
	{
		Android = 11,
	}

	public static class Application
	{
		internal static bool ms_IsQuit;

		/// <summary>
		/// Always Android here; Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground { get; set; }

		// $OMOK_DATA_DIR, else <local application data>/Omok; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string tPath = Environment.GetEnvironmentVariable("OMOK_DATA_DIR");
				if (string.IsNullOrEmpty(tPath)) tPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Omok");
				Directory.CreateDirectory(tPath);
				return tPath;
			}
		}

		public static void Quit() { ms_IsQuit = true; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Input
	{
		internal static KeyCode ms_eKeyUp;

		public static bool GetKeyUp(KeyCode key) { return KeyCode.None != key && ms_eKeyUp == key; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed 800 by 480 here, unlike Unity's real screen size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "UI": return 8;
				case "OmokPanUI": return 9;
				case "UnVisible": return 13;
			}
			return -1;
		}
	}

	public class Camera : Behaviour
	{
		public float aspect { get; set; } = (float)Screen.width / Screen.height;
		public float orthographicSize { get; set; } = 1.0f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
	}

	public class Collider : Component
	{
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip() { }

		public bool isReadyToPlay { get { return true; } }
	}

	// Play prints "[sound] <clip name>" to stdout; a clip plays until Stop.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1.0f;
		public float volume { get; set; } = 1.0f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Ignores delay; isPlaying stays true until Stop, whereas Unity clears it when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play(ulong delay = 0)
		{
			if (null == clip) return;
			isPlaying = true;
			Console.Out.WriteLine("[sound] " + clip.name);
		}

		public void Stop() { isPlaying = false; }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here; Unity returns null for an unknown one.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_tColor = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }

		public void SetFloat(string propertyName, float value) { }
		public Color GetColor(string propertyName) { Color c; return m_tColor.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { m_tColor[propertyName] = color; }
	}
}

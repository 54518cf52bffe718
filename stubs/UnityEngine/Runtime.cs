// Stand-in for the Unity engine's runtime services, not the engine: time, input, scenes, preferences,
// resources and audio. No sound is rendered: an AudioSource only keeps time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public static class Debug {
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		// Stand-in setters: the example or a test says which gamepads are plugged in and where the axes stand.
		public static string[] joystickNames = new string[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string[] GetJoystickNames() { return joystickNames; }
		public static float GetAxis(string axisName) { float value; axes.TryGetValue(axisName, out value); return value; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// The objects of the scene left are destroyed at once; the new scene's come from the caller.
		public static void LoadLevel(string name) {
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.kept && !go.transform.parent) Object.Destroy(go);
			loadedLevelName = name;
			Engine.levelLoaded = true;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { int value; return values.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	// Reads the files under Resources/ beside the program: an AudioClip for each .wav file.
	public static class Resources {
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) {
			string file = Path.Combine(Root, path + ".wav");
			return File.Exists(file) ? AudioClip.FromWav(file) : null;
		}

		public static Object[] LoadAll(string folder) {
			string dir = Path.Combine(Root, folder);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.wav").OrderBy(f => f).Select(AudioClip.FromWav).ToArray() : new Object[0];
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		// The length is the data chunk's size over the byte rate in the WAV header.
		internal static AudioClip FromWav(string file) {
			byte[] wav = File.ReadAllBytes(file);
			int chunk = 12;
			while (Encoding.ASCII.GetString(wav, chunk, 4) != "data") chunk += 8 + BitConverter.ToInt32(wav, chunk + 4);
			return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)BitConverter.ToInt32(wav, chunk + 4) / BitConverter.ToInt32(wav, 28) };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && clip && (loop || Time.time < startedAt + clip.length); } }
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}
}

// Stand-in for the Unity engine's assets and devices (Resources, TextAsset, AudioClip, AudioSource,
// Microphone, PlayerPrefs): a plain replacement. AudioSource.Play prints the clip in place of the
// sound device; the microphone plays back the WAV file named by MICROPHONE_WAV.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class TextAsset : Object {
		public TextAsset() { }

		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}

	/// <summary>
	/// Samples are floats from -1 to 1, interleaved by channel.
	/// </summary>
	public class AudioClip : Object {
		private readonly float[] data;

		internal AudioClip(string name, int samples, int channels, int frequency) {
			this.name = name;
			this.samples = samples;
			this.channels = channels;
			this.frequency = frequency;
			data = new float[samples * channels];
		}

		public int samples { get; }

		public int channels { get; }

		public int frequency { get; }

		public float length { get { return (float)samples / frequency; } }

		/// <summary>
		/// Reads from offsetSamples on, wrapping round the clip's end.
		/// </summary>
		public bool GetData(float[] target, int offsetSamples) {
			for (int i = 0; i < target.Length; i++) {
				target[i] = data[(offsetSamples * channels + i) % data.Length];
			}
			return true;
		}

		public bool SetData(float[] source, int offsetSamples) {
			for (int i = 0; i < source.Length; i++) {
				data[(offsetSamples * channels + i) % data.Length] = source[i];
			}
			return true;
		}

		/// <summary>
		/// Reads a 16-bit PCM WAV file.
		/// </summary>
		internal static AudioClip FromWav(string path, string name) {
			byte[] bytes = File.ReadAllBytes(path);
			int channels = 1;
			int frequency = 44100;
			for (int pos = 12; pos + 8 <= bytes.Length;) {
				string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
				int size = BitConverter.ToInt32(bytes, pos + 4);
				if (id == "fmt ") {
					channels = BitConverter.ToInt16(bytes, pos + 10);
					frequency = BitConverter.ToInt32(bytes, pos + 12);
				}
				else if (id == "data") {
					size = Math.Min(size, bytes.Length - pos - 8);
					AudioClip clip = new AudioClip(name, size / 2 / channels, channels, frequency);
					for (int i = 0; i < clip.data.Length; i++) {
						clip.data[i] = BitConverter.ToInt16(bytes, pos + 8 + 2 * i) / 32768f;
					}
					return clip;
				}
				pos += 8 + size + (size & 1);
			}
			throw new InvalidDataException("No data chunk in " + path);
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			if (clip != null) {
				Console.WriteLine("[sound] " + clip.name + " (" + clip.length.ToString("0.##", CultureInfo.InvariantCulture) + " s)");
			}
		}
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: text from .xml or .txt, clips from .wav.
	/// </summary>
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(TextAsset)) {
				string found = new[] { file + ".xml", file + ".txt" }.FirstOrDefault(File.Exists);
				return found == null ? null : (T)(Object)new TextAsset(File.ReadAllText(found));
			}
			if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav")) {
				return (T)(Object)AudioClip.FromWav(file + ".wav", Path.GetFileName(path));
			}
			return null;
		}
	}

	/// <summary>
	/// The recording device: each Start gives a new looping clip that fills as simulated time
	/// passes with the WAV file named by MICROPHONE_WAV (its first channel), then silence.
	/// </summary>
	public static class Microphone {
		private static int count;
		private static AudioClip clip;
		private static AudioClip input;
		private static float startTime;
		private static int written;
		private static bool recording;

		internal static void Reset() {
			count = 0;
			recording = false;
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			count++;
			clip = new AudioClip("Microphone " + count, lengthSec * frequency, 1, frequency);
			string wav = Environment.GetEnvironmentVariable("MICROPHONE_WAV");
			input = string.IsNullOrEmpty(wav) ? null : AudioClip.FromWav(wav, "input");
			startTime = Time.time;
			written = 0;
			recording = true;
			return clip;
		}

		public static int GetPosition(string deviceName) {
			Fill();
			return recording ? written % clip.samples : 0;
		}

		public static void End(string deviceName) {
			Fill();
			recording = false;
		}

		private static void Fill() {
			if (!recording) {
				return;
			}
			int target = (int)((Time.time - startTime) * clip.frequency);
			float[] sample = new float[1];
			float[] frame = new float[input == null ? 1 : input.channels];
			for (; written < target; written++) {
				long index = input == null ? -1 : (long)written * input.frequency / clip.frequency;
				if (index >= 0 && index < input.samples) {
					input.GetData(frame, (int)index);
				}
				sample[0] = index >= 0 && index < input.samples ? frame[0] : 0;
				clip.SetData(sample, written);
			}
		}
	}

	/// <summary>
	/// Kept as key=value lines in the file named by PLAYERPREFS_FILE (PlayerPrefs.txt in the
	/// working folder by default), written at each change.
	/// </summary>
	public static class PlayerPrefs {
		private static string FilePath {
			get {
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(file) ? "PlayerPrefs.txt" : file;
			}
		}

		private static Dictionary<string, string> Read() {
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					int i = line.IndexOf('=');
					if (i > 0) {
						values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
			return values;
		}

		private static void Write(string key, string value) {
			Dictionary<string, string> values = Read();
			values[key] = value;
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static void SetInt(string key, int value) {
			Write(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key) {
			return Read().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		}

		public static void SetFloat(string key, float value) {
			Write(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key) {
			return Read().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
		}
	}
}

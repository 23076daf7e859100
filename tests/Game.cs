using System;
using System.IO;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example host's scenes as a player would, capturing what they print.
/// </summary>
public sealed class Game : IDisposable {
	public static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "language-cafe-tests-prefs.txt");
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly Host host;
	public readonly string opening;

	public Game(string scene, string microphoneWav = null, bool keepPrefs = false) {
		Console.SetOut(output);
		Environment.SetEnvironmentVariable("MICROPHONE_WAV", microphoneWav);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		if (!keepPrefs) {
			File.Delete(prefsFile);
		}
		GameProperties.microphoneSensibility = 1;
		GameProperties.userLanguage = Language.ENGLISH;
		GameProperties.taughtLanguage = Language.FRENCH;
		host = new Host(scene);
		opening = output.ToString();
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	public string Do(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string command in commands) {
			host.Command(command);
		}
		return output.ToString();
	}

	/// <summary>
	/// Picks the answer, lets the recording end in silence and validates it; returns what the
	/// validation printed.
	/// </summary>
	public string Pick(string answer) {
		Do("look " + answer, "wait 7");
		return Do("look ValidateButton");
	}

	/// <summary>
	/// Waits in steps of 1/8 s until the screen shows the text; returns the seconds waited.
	/// </summary>
	public float SecondsUntil(string text) {
		for (float seconds = 0.125f; seconds < 30; seconds += 0.125f) {
			if (Do("wait 0.125").Contains(text)) {
				return seconds;
			}
		}
		throw new Xunit.Sdk.XunitException("The screen never showed " + text);
	}

	/// <summary>
	/// Writes a 440 Hz tone of the given length and amplitude as a 16-bit WAV file.
	/// </summary>
	public static string Tone(float seconds, float amplitude) {
		string path = Path.Combine(Path.GetTempPath(), $"language-cafe-tone-{seconds}-{amplitude}.wav");
		int rate = 8000;
		int samples = (int)(seconds * rate);
		using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
			w.Write("RIFF".ToCharArray());
			w.Write(36 + samples * 2);
			w.Write("WAVEfmt ".ToCharArray());
			w.Write(16);
			w.Write((short)1);
			w.Write((short)1);
			w.Write(rate);
			w.Write(rate * 2);
			w.Write((short)2);
			w.Write((short)16);
			w.Write("data".ToCharArray());
			w.Write(samples * 2);
			for (int i = 0; i < samples; i++) {
				w.Write((short)(amplitude * 32767 * Math.Sin(2 * Math.PI * 440 * i / rate)));
			}
		}
		return path;
	}

	public void Dispose() {
		Console.SetOut(console);
	}
}

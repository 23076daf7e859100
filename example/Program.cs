using System;

/// <summary>
/// Plays the host's part: starts in the scene named by the first argument (Menu by default) and
/// reads gaze commands, one a line, until the game quits or the input ends.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Host host = new Host(args.Length > 0 ? args[0] : "Menu");
		string line;
		while (!host.stopped && (line = Console.ReadLine()) != null) {
			host.Command(line);
		}
		if (!host.stopped) {
			// End of input: the player keeps still a moment, so what was started (a fade, a save,
			// a quit) finishes.
			host.Command("wait 2");
		}
	}
}

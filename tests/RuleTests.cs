/*
 * Drives the café scene's InterfaceManager, ColorFadeController and item label directly, using
 * dialogs parsed from inline XML, and measures recording lengths across several Games to check the
 * rules the café jobs rest on. After each call the test waits 0.1 s or more, so a frame runs and
 * the screen shows the effect.
 */
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the interface's next action, the recording's end, the fade and
/// the item names, through the café scene's own objects.
/// </summary>
public class RuleTests {
	/// <summary>
	/// Wraps the nodes in a scenario holding one dialog and returns that dialog.
	/// </summary>
	private static Dialog Parse(string nodes) {
		XmlDocument document = new XmlDocument();
		document.LoadXml("<scenario><dialog id='Rules'>" + nodes + "</dialog></scenario>");
		return new XMLScenarioParser().Parse(document)[0];
	}

	/// <summary>
	/// The start node has one line from Lucy and two answers; the first leads to Silent and the
	/// second to End.
	/// </summary>
	private const string start = @"<node id='Start'>
		<scripts><script speaker='Lucy'><text>Une ligne</text><audio>lucy_hello</audio></script></scripts>
		<answers>
			<answer><text>Vers le silence</text><displayedText>Silence</displayedText><audio>player_yes</audio><next>Silent</next></answer>
			<answer><text>Vers la fin</text><displayedText>Fin</displayedText><audio>player_no</audio><next>End</next></answer>
		</answers>
	</node>";

	[Fact]
	public void NextActionShowsTheAnswersThenRecordsThenFollowsTheAnswerAndANodeWithNoLinesEndsTheDialog() {
		using (Game game = new Game("Cafe")) {
			InterfaceManager manager = InterfaceManager.GetInstance();
			manager.LaunchDialog(Parse(start + "<node id='Silent'/>"));
			Assert.Contains("LucyCanvas/Panel/Text: Une ligne", game.Do("wait 0.1"));

			// Action 0 after a line shows the answers. Action 1 then picks the second answer and
			// opens its recording panel with its text. Action 0 after that follows the answer, and
			// the dialog's end sends the scenario on, so the waiter walks.
			manager.NextAction(0);
			string answers = game.Do("wait 0.1");
			Assert.Contains("Answer1/Text: Silence", answers);
			Assert.DoesNotContain("LucyCanvas", answers);

			manager.NextAction(1);
			Assert.Contains("PlayerCanvas/RecordingPanel/Text: Vers la fin", game.Do("wait 0.1"));

			manager.NextAction(0);
			Assert.Contains("Waiter: Walk", game.Do("wait 0.1"));
		}
	}

	[Fact]
	public void TheEndNodeHandsOnToTheScenarioWhateverActionWasPlanned() {
		using (Game game = new Game("Cafe")) {
			Dialog dialog = Parse(start);
			InterfaceManager.GetInstance().LaunchDialog(dialog);
			// Moving the dialog to End outside the manager makes the next action end the dialog
			// instead of showing the answers.
			dialog.GetNextNode(1);
			InterfaceManager.GetInstance().NextAction(0);
			string screen = game.Do("wait 0.1");
			Assert.Contains("Waiter: Walk", screen);
			Assert.DoesNotContain("Answers", screen);
		}
	}

	/// <summary>
	/// Seconds from the pick's end until the record panel's buttons show.
	/// </summary>
	private static float RecordingLength(string microphoneWav, float sensibility) {
		using (Game game = new Game("Cafe", microphoneWav)) {
			// This is set after the Game is created, because its constructor resets sensitivity to
			// 1.
			GameProperties.microphoneSensibility = sensibility;
			game.Do("look ScriptButton", "look ScriptButton", "look Answer1");
			return game.SecondsUntil("ValidateButton");
		}
	}

	[Fact]
	public void TheRecordingStopsLaterForLongerOrLouderInputAndAHigherSensitivity() {
		float silence = RecordingLength(null, 1);
		float shortSpeech = RecordingLength(Game.Tone(5, 0.3f), 1);
		float longSpeech = RecordingLength(Game.Tone(8, 0.3f), 1);
		float quietSpeech = RecordingLength(Game.Tone(8, 0.03f), 1);
		float quietSpeechSensitive = RecordingLength(Game.Tone(8, 0.03f), 3);
		// Silence stops first, and a 5 s then an 8 s tone stop later. The same 8 s tone at a tenth
		// of the amplitude stops sooner, and later again at sensitivity 3.
		Assert.True(silence < shortSpeech && shortSpeech < longSpeech, $"{silence} {shortSpeech} {longSpeech}");
		Assert.True(quietSpeech < longSpeech && quietSpeech < quietSpeechSensitive, $"{quietSpeech} {longSpeech} {quietSpeechSensitive}");
	}

	[Fact]
	public void TheFadeRisesOverItsFadeInHoldsThenClearsOverItsFadeOut() {
		using (Game game = new Game("Cafe")) {
			// Waiting 2.5 s lets the opening fade from black clear first.
			game.Do("wait 2.5");
			ColorFadeController.instance.ColorFade(1, 2, 0.5f, Color.black);
			// The checks fit a 1 s rise, a 0.5 s hold and a 2 s clear: alpha is near 0.5 at 0.5 s,
			// 1 at 1.25 s, near 0.5 at 2.5 s (halfway down from 1.5 s), and gone at 3.75 s.
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.(48|49|5)\)", game.Do("wait 0.5"));
			Assert.Contains("ColorFadeController: image RGBA(0, 0, 0, 1)", game.Do("wait 0.75"));
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.(5|51)\)", game.Do("wait 1.25"));
			Assert.DoesNotContain("ColorFadeController", game.Do("wait 1.25"));
		}
	}

	[Fact]
	public void ItemNamesFollowTheTaughtAndUserLanguagesAndFallBackToEnglish() {
		using (Game game = new Game("Cafe")) {
			GameProperties.userLanguage = Language.SPANISH;
			Assert.Contains("Main Camera/ItemText: tasse - taza", game.Do("turn 45"));
			// A value that names no language logs an error, and the taught name falls back to
			// English while the user name stays Spanish. Turn 0 keeps the camera on the cup, so
			// the label prints again.
			GameProperties.taughtLanguage = (Language)9;
			string fallback = game.Do("turn 0");
			Assert.Contains("[error] Unrecognized language.", fallback);
			Assert.Contains("Main Camera/ItemText: cup - taza", fallback);
		}
	}
}

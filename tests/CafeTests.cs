/*
 * Plays the café level through Game, which feeds look, wait, turn and key commands to the host and
 * returns what each one printed, then checks that screen text for each job: the opening fade and
 * blinks, the script button, the paged answers, recording, the record panel, the three dialogs
 * with the waiter, the recap and quitting. Each test opens a fresh Game, so the prefs file and
 * GameProperties start over. The two helpers replay the answer sequence that later tests build on,
 * and their waits are sized to the timings the tests below check.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The café level's jobs, played through the example host's Cafe scene.
/// </summary>
public class CafeTests {
	/// <summary>
	/// These are prefixes of the printed lines for Lucy's speech panel and for the player's
	/// recording panel; each screen line starts with the object's path and a colon.
	/// </summary>
	private const string lucyText = "LucyCanvas/Panel/Text: ";
	private const string recordText = "PlayerCanvas/RecordingPanel/Text: ";

	/// <summary>
	/// Plays dialog 0 (Greetings) with the first answers, to the start of dialog 1.
	/// </summary>
	private static void PlayFirstDialog(Game game) {
		// The first look shows Lucy's second line and the second look brings up the answers. Each
		// Pick records in silence for 7 s and validates, and after that one look shows the answers
		// to Lucy's reply.
		game.Do("look ScriptButton", "look ScriptButton");
		game.Pick("Answer1");
		game.Do("look ScriptButton");
		game.Pick("Answer1");
		// Four seconds covers the waiter's walk and his order, which the dialog test below sees
		// 3.5 s after the validation, so dialog 1 has begun when this returns.
		game.Do("wait 4");
	}

	/// <summary>
	/// Plays the whole level, picking the first answer each time, to the end-level panel.
	/// </summary>
	private static void PlayToTheEnd(Game game) {
		PlayFirstDialog(game);
		// Two picks finish dialog 1 and two finish dialog 2. Together with the two picks of dialog
		// 0, they make the six saved answers the recap test expects; the last of them is the
		// second choice, J'étudie l'informatique.
		foreach (string answer in new[] { "Answer1", "Answer1", "Answer1", "Answer2" }) {
			game.Do("look ScriptButton");
			game.Pick(answer);
		}
	}

	[Fact]
	public void TheLevelOpensOnLucysFirstLineFadingInFromBlack() {
		using (Game game = new Game("Cafe")) {
			Assert.Contains("[sound] lucy_hello (0.5 s)", game.opening);
			Assert.Contains(lucyText + "Salut ! Je m'appelle Lucy.", game.opening);
			Assert.Contains("LucyCanvas/Panel/Translation: Hi! My name is Lucy.", game.opening);
			Assert.Contains("ColorFadeController: image RGBA(0, 0, 0, 1)", game.opening);
			Assert.Contains("Lucy: idle at (-44.6, 15.58, 8.2), blend shapes 0=80", game.opening);
			Assert.DoesNotContain("WaiterCanvas", game.opening);
			// One second into the fade from black, alpha is about 0.5, and the optional digit
			// allows for frame steps. By 2.5 s the overlay is gone and prints nothing.
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.5\d?\)", game.Do("wait 1"));
			Assert.DoesNotContain("ColorFadeController", game.Do("wait 1.5"));

			bool lucyBlinked = false;
			bool waiterBlinked = false;
			// Eighty waits of 1/16 s sample 5 s of play. Each character must reach 100 on the
			// named blend shape at least once, whenever its blink happens to fall.
			for (int i = 0; i < 80; i++) {
				string screen = game.Do("wait 0.0625");
				lucyBlinked |= Regex.IsMatch(screen, "Lucy: .* 7=100");
				waiterBlinked |= Regex.IsMatch(screen, "Waiter: .* 0=100");
			}
			Assert.True(lucyBlinked && waiterBlinked);
		}
	}

	[Fact]
	public void TheScriptButtonShowsTheNextLineThenTheAnswersAndLookingAwayCancels() {
		using (Game game = new Game("Cafe")) {
			// A 0.5 s look is too short to press the button, so no sound plays; the full look that
			// follows advances to Lucy's second line.
			Assert.DoesNotContain("[sound]", game.Do("look ScriptButton 0.5"));
			string second = game.Do("look ScriptButton");
			Assert.Contains("[sound] lucy_welcome", second);
			Assert.Contains(lucyText + "Bienvenue dans mon café préféré. Comment vas-tu ?", second);
			// The audio button replays the current line, and a 0.75 s look on it falls short of a
			// press.
			Assert.Contains("[sound] lucy_welcome", game.Do("look AudioButton"));
			Assert.DoesNotContain("[sound]", game.Do("look AudioButton 0.75"));

			string answers = game.Do("look ScriptButton");
			Assert.DoesNotContain(lucyText, answers);
			Assert.Contains("PlayerCanvas/Panel/Answers/Answer3/Text: Pas très bien.", answers);
			Assert.Contains("PlayerCanvas/Panel/Answers/Answer3/Translation: Not very well.", answers);
			// With only three answers there is one page, so both paging buttons are disabled.
			Assert.Contains("PrevButton (disabled), NextButton (disabled)", answers);
		}
	}

	[Fact]
	public void AnswersPageRoundByThreesAndAreHeardAndPickedByTheirPlaceInTheFullList() {
		using (Game game = new Game("Cafe")) {
			PlayFirstDialog(game);
			string page1 = game.Do("look ScriptButton");
			Assert.Contains("Answers/Answer3/Text: Un chocolat chaud, s'il vous plaît.", page1);
			// The eight targets are the three answers, each with its hear button, plus the paging
			// pair.
			Assert.Contains("targets: Answer1, Hear1, Answer2, Hear2, Answer3, Hear3, PrevButton, NextButton", page1);

			// The second page holds the last two answers. A further Next wraps back to the first
			// page, and Prev from there wraps to the last page.
			string page2 = game.Do("look NextButton");
			Assert.Contains("Answers/Answer1/Text: Un jus d'orange, s'il vous plaît.", page2);
			Assert.Contains("Answers/Answer2/Translation: Nothing, thanks.", page2);
			Assert.DoesNotContain("Answer3", page2);
			Assert.Contains("Answer1/Text: Un café", game.Do("look NextButton"));
			Assert.Contains("Answer1/Text: Un jus d'orange", game.Do("look PrevButton"));

			// Hear2 and Answer2 on page two address the fifth answer in the full list, playing its
			// audio and showing its text for recording.
			Assert.Contains("[sound] player_nothing", game.Do("look Hear2"));
			Assert.Contains(recordText + "Rien pour moi, merci.", game.Do("look Answer2"));
			// Seven seconds of silent input ends the recording. After that, the model button
			// replays the picked answer, and validating moves on to Lucy's next line.
			game.Do("wait 7");
			Assert.Contains("[sound] player_nothing", game.Do("look ModeleButton"));
			Assert.Contains("LucyCanvas/Panel/Text: Alors, qu'est-ce que tu fais dans la vie ?", game.Do("look ValidateButton"));
		}
	}

	[Fact]
	public void RecordingStartsAfterThePopAndStopsOnceThePlayerFallsSilent() {
		using (Game game = new Game("Cafe", Game.Tone(5, 0.5f))) {
			// The 5 s tone at half amplitude stands for the player speaking into the microphone.
			game.Do("look ScriptButton", "look ScriptButton");
			string panel = game.Do("look Answer1");
			Assert.Contains(recordText + "Je vais bien, merci.", panel);
			Assert.Contains("PlayerCanvas/RecordingPanel/Translation: I am fine, thank you.", panel);
			Assert.Contains("MicrophoneIcon: image RGBA(1, 1, 1, 1), scale 0", panel);
			// The \r is stripped so that the empty target list matches under either newline
			// convention.
			Assert.Contains("targets: \n", panel.Replace("\r", ""));
			// At 1.5 s the icon is still popping and nothing is being recorded; by 2 s it is red
			// at full scale and waves show.
			Assert.Contains("MicrophoneWaves: 0 waves", game.Do("wait 1.5"));

			string recording = game.Do("wait 0.5");
			Assert.Contains("MicrophoneIcon: image RGBA(0.9, 0.1, 0.1, 1), scale 1", recording);
			Assert.Matches("MicrophoneWaves: [1-9] waves", recording);
			Assert.Contains("MicrophoneIcon: image RGBA(0.9, 0.1, 0.1, 1)", game.Do("wait 4"));
			// At 7.5 s, after the 5 s tone has ended, the icon is fading out of red but the record
			// panel's buttons are still hidden. At 9 s the recording has stopped and all four
			// buttons show.
			string fading = game.Do("wait 1.5");
			Assert.DoesNotContain("RGBA(0.9, 0.1, 0.1, 1)", fading);
			Assert.DoesNotContain("ValidateButton", fading);

			string stopped = game.Do("wait 1.5");
			Assert.Contains("MicrophoneIcon: image RGBA(0.3, 0.3, 0.3, 1)", stopped);
			Assert.Contains("targets: ModeleButton, ListeningButton, RecordButton, ValidateButton", stopped);
			Assert.Contains("MicrophoneWaves: 0 waves", game.Do("wait 1"));
		}
	}

	[Fact]
	public void TheRecordPanelPlaysTheModelAndTheTakeRecordsAgainAndValidatesAlongTheAnswer() {
		using (Game game = new Game("Cafe")) {
			// Answer3 is Pas très bien, and the silent 7 s wait ends its first take, Microphone 1.
			game.Do("look ScriptButton", "look ScriptButton", "look Answer3", "wait 7");
			Assert.Contains("[sound] player_not_well", game.Do("look ModeleButton"));
			Assert.Contains("[sound] Microphone 1 (30 s)", game.Do("look ListeningButton"));
			// Recording again hides Validate until the new take, Microphone 2, ends in silence.
			Assert.DoesNotContain("ValidateButton", game.Do("look RecordButton"));
			game.Do("wait 6");
			Assert.Contains("[sound] Microphone 2 (30 s)", game.Do("look ListeningButton"));

			string next = game.Do("look ValidateButton");
			Assert.Contains(lucyText + "Oh non ! Un bon café va t'aider.", next);
			Assert.DoesNotContain("RecordingPanel", next);
			// Only the last take is kept for the answer.
			Assert.Equal(new[] { "Microphone 2" }, AudioRecord.GetInstance().GetVoiceRecords().ConvertAll(c => c.name));
			game.Do("look ScriptButton");
			// Validating the last answer of dialog 0 sends the waiter walking.
			Assert.Contains("Waiter: Walk", game.Pick("Answer1"));
		}
	}

	[Fact]
	public void DialogsFollowOneAnotherWhileTheWaiterComesAndGoesThenTheLevelEnds() {
		using (Game game = new Game("Cafe")) {
			game.Do("look ScriptButton", "look ScriptButton", "look Answer1", "wait 7", "look ValidateButton", "look ScriptButton", "look Answer1", "wait 7");
			string walking = game.Do("look ValidateButton");
			// Validating the second answer ends dialog 0: the panels clear and the waiter starts
			// walking from near x -43.6, z 3, the spot he returns to after dialog 1.
			Assert.Matches(@"Waiter: Walk at \(-43.6\d?, 15.58, 3.\d+\)", walking);
			Assert.DoesNotContain("Panel/Text", walking);
			// Lucy looks up 0.5 s in, and the waiter's order is heard by 3.5 s; 2 s later he
			// stands writing at the table.
			Assert.Contains("Lucy: HeadUp", game.Do("wait 0.5"));
			string order = game.Do("wait 3");
			Assert.Contains("[sound] waiter_order", order);
			Assert.Contains("WaiterCanvas/Panel/Text: Bonjour. Qu'est-ce que je vous sers ?", order);
			Assert.Contains("Waiter: Write at (-44.1, 15.58, 7.2)", game.Do("wait 2"));

			game.Do("look ScriptButton");
			game.Pick("Answer1");
			game.Do("look ScriptButton");
			string chat = game.Pick("Answer1");
			// The second pick of dialog 1 brings Lucy's next question with her head down while the
			// waiter leaves; he is back at z 3 within 5 s.
			Assert.Contains(lucyText + "Alors, qu'est-ce que tu fais dans la vie ?", chat);
			Assert.Contains("Lucy: HeadDown", chat);
			Assert.Contains("Waiter: Walk", chat);
			Assert.Contains("Waiter: Write at (-43.6, 15.58, 3)", game.Do("wait 5"));

			game.Do("look ScriptButton");
			game.Pick("Answer1");
			game.Do("look ScriptButton");
			string end = game.Pick("Answer1");
			// After dialog 2's second pick no panel is left, only the recap and quit buttons.
			Assert.DoesNotContain("Panel", end);
			Assert.Contains("targets: RecapButton, QuitButton", end);
		}
	}

	[Fact]
	public void TheRecapListsEverySavedAnswerInPagesWithItsModelAndTheTake() {
		using (Game game = new Game("Cafe")) {
			PlayToTheEnd(game);
			string page1 = game.Do("look RecapButton");
			Assert.Contains("Line1/TextTaught: Je vais bien, merci.", page1);
			Assert.Contains("Line1/TextTranslated: I am fine, thank you.", page1);
			Assert.Contains("Line3/TextTaught: Je voudrais un café, s'il vous plaît.", page1);
			// The recap shows three lines per page. Unlike the answer pages it does not wrap, so
			// Previous is disabled on page one and Next on page two, and looking at either leaves
			// the page unchanged.
			Assert.Contains("targets: ButtonPrevious (disabled), ButtonNext, Native1", page1);
			Assert.Contains("Line1/TextTaught: Je vais bien", game.Do("look ButtonPrevious"));
			Assert.DoesNotContain("RecapButton", page1);
			// Native plays the answer's model audio and User plays the player's take; User3 on
			// page two is the sixth take, Microphone 6.
			Assert.Contains("[sound] player_yes", game.Do("look Native2"));
			Assert.Contains("[sound] Microphone 2 (30 s)", game.Do("look User2"));

			string page2 = game.Do("look ButtonNext");
			Assert.Contains("Line1/TextTaught: C'est tout, merci.", page2);
			Assert.Contains("Line3/TextTaught: J'étudie l'informatique.", page2);
			Assert.Contains("targets: ButtonPrevious, ButtonNext (disabled)", page2);
			Assert.Contains("[sound] player_computing", game.Do("look Native3"));
			Assert.Contains("[sound] Microphone 6 (30 s)", game.Do("look User3"));
			Assert.Contains("Line1/TextTaught: C'est tout", game.Do("look ButtonNext"));
			Assert.Contains("Line1/TextTaught: Je vais bien", game.Do("look ButtonPrevious"));
		}
	}

	[Fact]
	public void QuittingFromTheEndLevelFadesSavesAndEnds() {
		using (Game game = new Game("Cafe")) {
			PlayToTheEnd(game);
			// This is set after the level is played, so the value saved at quit is the one the
			// test checks.
			GameProperties.microphoneSensibility = 2;
			string fading = game.Do("look QuitButton");
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.2\d?\)", fading);
			// The prefs file is written only once the fade ends and the application quits.
			Assert.False(File.Exists(Game.prefsFile));
			Assert.Contains("[application quit]", game.Do("wait 1"));
			Assert.Contains("microphoneSensibility=2", File.ReadAllText(Game.prefsFile));
		}
	}

	[Fact]
	public void KeyAPopsTheMicrophoneIconAgain() {
		using (Game game = new Game("Cafe")) {
			game.Do("look ScriptButton", "look ScriptButton", "look Answer1", "wait 7");
			// Key A restarts the icon's pop from scale 0, in grey since recording has stopped; it
			// reaches 0.5 after 0.5 s and 1 after 1 s. The \n after each scale keeps scale 0 from
			// also matching 0.5.
			Assert.Contains("MicrophoneIcon: image RGBA(0.3, 0.3, 0.3, 1), scale 0\n", game.Do("key A").Replace("\r", ""));
			Assert.Contains("MicrophoneIcon: image RGBA(0.3, 0.3, 0.3, 1), scale 0.5\n", game.Do("wait 0.5").Replace("\r", ""));
			Assert.Contains("MicrophoneIcon: image RGBA(0.3, 0.3, 0.3, 1), scale 1\n", game.Do("wait 0.5").Replace("\r", ""));
		}
	}

	[Fact]
	public void TheCameraTestLogsTheRotationAtStart() {
		using (Game game = new Game("Cafe")) {
			Assert.Contains("[log] Rotation y camera test 0", game.opening);
			// The rotation is logged once at start, and not again after the camera turns.
			Assert.DoesNotContain("camera test", game.Do("turn 90", "wait 1"));
		}
	}
}

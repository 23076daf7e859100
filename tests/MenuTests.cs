/*
 * Checks the menu scene's play, exit, sensitivity, age and credits controls, along with the café's
 * item label, through Game's printed screens. A look given a number of seconds holds the look on
 * that button for that long.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The menu's jobs and the café's item names, played through the example host's scenes.
/// </summary>
public class MenuTests {
	/// <summary>
	/// Reads the first age slider value on the screen using the invariant culture, so a dot is the
	/// decimal mark whatever the machine's locale.
	/// </summary>
	private static float Age(string screen) {
		return float.Parse(Regex.Match(screen, @"Age/Slider: slider ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void PlayFadesAndLoadsTheCafe() {
		using (Game game = new Game("Menu")) {
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.3\d?\)", game.Do("look PlayButton"));
			string cafe = game.Do("wait 1");
			Assert.Contains("LucyCanvas/Panel/Text: Salut ! Je m'appelle Lucy.", cafe);
			Assert.DoesNotContain("PlayButton", cafe);
		}
	}

	[Fact]
	public void TheHeldSensitivityStaysWithinRangeIsSavedOnExitAndLoadedAtTheNextStart() {
		using (Game game = new Game("Menu")) {
			Assert.Contains("MicrophoneSensibility/Slider: slider 1", game.opening);
			// Held for 3 s the value reaches 3. Then 1.5 s down leaves 3 - 65/64 = 1.984375, which
			// prints as 1.98 and is checked exactly after reloading.
			Assert.Contains("MicrophoneSensibility/Slider: slider 3", game.Do("look MicPlus 3"));
			Assert.Contains("MicrophoneSensibility/Slider: slider 1.98", game.Do("look MicMinus 1.5"));
			Assert.Matches(@"ColorFadeController: image RGBA\(0, 0, 0, 0.2\d?\)", game.Do("look ExitButton"));
			// Nothing is saved until the exit fade ends and the application quits. The second Game
			// keeps that file, so the saved value comes back at start.
			Assert.False(File.Exists(Game.prefsFile));
			Assert.Contains("[application quit]", game.Do("wait 1"));
		}
		using (Game game = new Game("Menu", keepPrefs: true)) {
			Assert.Contains("MicrophoneSensibility/Slider: slider 1.98", game.opening);
			Assert.Equal(3 - 65 / 64f, GameProperties.microphoneSensibility);
		}
	}

	[Fact]
	public void TheAgeSliderMovesFasterTheLongerItIsHeld() {
		using (Game game = new Game("Menu")) {
			Assert.Contains("Age/Text: 20 ans", game.opening);
			float oneSecond = Age(game.Do("look AgePlus 1")) - 20;
			string screen = game.Do("look AgePlus 2");
			float twoSeconds = Age(screen) - 20 - oneSecond;
			// The first second adds more than one year, and the next two seconds add more than
			// three times as much, so the rate grows the longer the button is held; the label
			// shows the rounded age.
			Assert.True(oneSecond > 1 && twoSeconds > 3 * oneSecond);
			Assert.Contains("Age/Text: " + System.Math.Round(Age(screen)) + " ans", screen);
			Assert.True(Age(game.Do("look AgeMinus 1")) < Age(screen));
		}
	}

	[Fact]
	public void CreditsPagesChangeAfterTheDwellAndLookingAwayFirstCancels() {
		using (Game game = new Game("Menu")) {
			// A 0.5 s look leaves page 1 showing, while a full look turns the page; Back returns
			// the same way.
			Assert.Contains("Credits/Page1/Text", game.Do("look CreditsNext 0.5"));
			string second = game.Do("look CreditsNext");
			Assert.Contains("Credits/Page2/Text: Credits, page 2 (placeholder)", second);
			Assert.DoesNotContain("Page1", second);
			Assert.Contains("Credits/Page2/Text", game.Do("look CreditsBack 0.5"));
			Assert.Contains("Credits/Page1/Text", game.Do("look CreditsBack"));
		}
	}

	[Fact]
	public void TurningOntoAnItemShowsItsTaughtAndUserNamesAndOffItNothing() {
		using (Game game = new Game("Cafe")) {
			Assert.DoesNotContain("ItemText", game.opening);
			// Turns add up: 45 faces the cup, -60 the menu card and -30 nothing. Each label gives
			// the taught name first, then the user's.
			Assert.Contains("Main Camera/ItemText: tasse - cup", game.Do("turn 45"));
			Assert.Contains("Main Camera/ItemText: carte - menu", game.Do("turn -105"));
			Assert.DoesNotContain("ItemText", game.Do("turn 30"));
		}
	}
}

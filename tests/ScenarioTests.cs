/*
 * Tests that an XML scenario parses into one dialog whose nodes, scripts and answers can be
 * walked. Each test parses its own copy and checks the texts and how the dialog and node cursors
 * move.
 */
using System.Collections.Generic;
using System.Xml;
using Xunit;

public class ScenarioTests {
	/// <summary>
	/// Start has one script and two answers, Second has two scripts by different speakers, and End
	/// is empty so the end of the dialog can be reached.
	/// </summary>
	private const string scenario = @"<scenario><dialog id='D'>
		<node id='Start'>
			<scripts><script speaker='Lucy'><text>Salut</text><translation>Hi</translation><audio>a</audio></script></scripts>
			<answers>
				<answer><text>Oui</text><translation>Yes</translation><audio>b</audio><next>Second</next></answer>
				<answer><text>Non</text><translation>No</translation><audio>c</audio><next>End</next></answer>
			</answers>
		</node>
		<node id='Second'>
			<scripts>
				<script speaker='Lucy'><text>Un</text></script>
				<script speaker='Waiter'><text>Deux</text></script>
			</scripts>
			<answers><answer><text>Fin</text><next>End</next></answer></answers>
		</node>
		<node id='End'/>
	</dialog></scenario>";

	private static Dialog Parse() {
		XmlDocument document = new XmlDocument();
		document.LoadXml(scenario);
		// Assert.Single fails the test unless exactly one dialog comes back.
		List<Dialog> dialogs = new XMLScenarioParser().Parse(document);
		Assert.Single(dialogs);
		return dialogs[0];
	}

	[Fact]
	public void TheParsedDialogWalksFromStartAlongTheChosenAnswerToItsEnd() {
		Dialog dialog = Parse();
		Assert.Equal("D", dialog.GetId());
		Script first = dialog.GetCurrentNode().GetCurrentScript();
		Assert.Equal(new[] { "Lucy", "Salut", "Hi", "a" }, new[] { first.GetSpeaker(), first.GetText(), first.GetTranslation(), first.GetAudioFile() });
		Assert.Equal("Yes", dialog.GetCurrentNode().GetAnswer(0).GetTranslation());

		// Answer 0 of Start names Second as next.
		Node second = dialog.GetNextNode(0);
		Assert.Equal("Second", second.GetId());
		Assert.False(dialog.IsEnd());
		// Answer 0 of Second leads to End, which has no scripts, so its current script is expected
		// to be null and the dialog to end only after this step.
		Assert.Null(dialog.GetNextNode(0).GetCurrentScript());
		Assert.True(dialog.IsEnd());
	}

	[Fact]
	public void ANodesLinesPlayInOrderBeforeItsAnswers() {
		Node node = Parse().GetNodes()["Second"];
		Assert.True(node.HasNext());
		// The cursor starts on "Un", so the first NextScript yields "Deux".
		Assert.Equal("Deux", node.NextScript().GetText());
		Assert.False(node.HasNext());
		// Past the last line NextScript returns null, but the current script stays on "Deux".
		Assert.Null(node.NextScript());
		Assert.Equal("Deux", node.GetCurrentScript().GetText());
	}
}

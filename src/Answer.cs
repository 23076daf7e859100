/// <summary>
/// One reply the player can choose. The displayed fields are for the answer button, and the plain
/// ones for the record panel and recap.
/// </summary>
public class Answer
{
	// This is the text in the targeted language.
	private string text;
	// This is the text shown on the answer button.
	private string displayedText;
	// This is the translated text.
	private string translation;
	// This is the translation shown on the answer button.
	private string displayedTranslation;
	// This is the name of the related file.
	private string audioFile;
	// This is the next node corresponding to this answer.
	private string nextNode;
	
	public string GetText(){
		return text; }

	public void SetText(string text){
		this.text = text; }

	public string GetDisplayedText(){
		return displayedText; }
	
	public void SetDisplayedText(string displayedText){
		this.displayedText = displayedText; }

	public string GetTranslation(){
		return translation; }

	public void SetTranslation(string translation){
		this.translation = translation; }

	public string GetDisplayedTranslation(){
		return displayedTranslation; }

	public void SetDisplayedTranslation(string displayedTranslation){
		this.displayedTranslation = displayedTranslation; }

	public string GetAudioFile(){
		return audioFile; }

	public void SetAudioFile(string audioFile){
		this.audioFile = audioFile; }

	public string GetNextNode(){
		return nextNode; }

	/// <summary>
	/// This value must be a node id in the same dialog, or "End". GetNextNode looks it up.
	/// </summary>
	public void SetNextNode(string nextNode){
		this.nextNode = nextNode; }
}

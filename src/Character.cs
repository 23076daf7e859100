/// <summary>
/// Serializable record tying a name to a CanvasManager; IsNamed uses exact, case-sensitive string
/// equality.
/// </summary>
[System.Serializable]
public class Character {

	public string name;
	public CanvasManager canvasManager;

	public string GetName() {
		return name;
	}

	public bool IsNamed(string name) {
		return this.name == name;
	}

	public CanvasManager GetCanvasManager(){
		return canvasManager;
	}

}

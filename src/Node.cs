using System.Collections.Generic;

/*
 * This class represents a node in the graph of the scene it's a part of.
 */

public class Node
{
	// This is the node unique id.
	private string id;
	// This point on the script giving possible responses.
	private List<Script> scripts;
    private int currentScript;
	// This is the different responses.
	private List<Answer> answers;

	public Node(){
		scripts = new List<Script> ();
        currentScript = 0;
		answers = new List<Answer> ();
	}

	public string GetId()
	{
		return id;
	}
	
	public void SetId(string id)
	{
		this.id = id;
	}
	
	public List<Script> GetScripts()
	{
		return scripts;
	}	
	public void AddScript(Script s)
	{
		scripts.Add(s);
	}
	
	public List<Answer> GetAnswers()
	{
		return answers;
	}
	
	public void AddAnswer(Answer a)
	{
		answers.Add(a);			
	}
	public Answer GetAnswer(int answerNum){
		return answers[answerNum];
	}

    public bool HasNext(){
        // True while the node still has a line after the current one.
        return scripts.Count > currentScript+1;
    }

	public Script GetCurrentScript(){
        // An empty node has no current script and returns null.
        if(scripts.Count == 0){
            return null;
        }
        return scripts[currentScript];
	}
	
	public Script NextScript(){
        if(currentScript < scripts.Count - 1){
			// This moves the cursor, and nothing shown resets it back to the first line.
			return scripts[currentScript+=1];
		}
		return null;
	}
}

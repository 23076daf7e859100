using System.Collections.Generic;

/*
 * This class represents a full dialog on a given level.
 */

public class Dialog {
	// This is the dialog unique id.
	private string id;
	// This is the nodes composing the dialog.
	private Dictionary<string, Node> nodes;
	// This is the current node id.
	private string currentNode;
	
	public Dialog(){
		nodes = new Dictionary <string, Node>();
		InitCurrentNode ();
	}

	public void InitCurrentNode(){
		// Every dialog must contain a node with the id "Start".
		currentNode = "Start";
	}
	
	public void SetId(string id){
		this.id = id;
	}
	
	public string GetId(){
		return id;
	}
	
	public void AddNode(Node n){
		// Node ids must be unique. A duplicate id throws.
		nodes.Add(n.GetId(), n);
	}

	public Dictionary<string, Node> GetNodes(){
		return nodes;
	}

	public Node GetCurrentNode(){
		return nodes [currentNode];
	}

	/// <summary>
	/// This moves the current node along, so calling it twice skips ahead.
	/// </summary>
	public Node GetNextNode(int answerNum){
		Answer a = GetCurrentNode().GetAnswer (answerNum);
		currentNode = a.GetNextNode ();
		// An empty node stands for the "End" id when the dialog holds no such node.
		if (IsEnd () && !nodes.ContainsKey (currentNode)) {
			return new Node ();
		}
		return GetCurrentNode();
	}

	public bool IsEnd(){
		// The "End" id marks the end of the dialog. It needs no real node.
		return currentNode == "End";
	}
}

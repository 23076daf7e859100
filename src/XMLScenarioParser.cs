/*
 * Converts a scenario XML document into a list of Dialog objects, one per child of the root, each
 * holding Node objects built from that child's children. Parse walks the tree depth-first, filling
 * Script objects from a node's scripts element and Answer objects from its answers element, and
 * keeps document order at every level. Callers such as CafeScenarioScript index the result by
 * position. Element names it does not know are skipped without error.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class XMLScenarioParser
{
    public XMLScenarioParser()
    {
    }

    public List<Dialog> Parse(XmlDocument doc)
    {
        List<Dialog> dialogs = new List<Dialog>();
        
        // Each child of the root must be an element with an id attribute. A missing attribute, or
        // a comment or text node here, leads to a NullReferenceException.
        foreach (XmlNode dialog in doc.DocumentElement.ChildNodes)
        {
            Dialog currentDialog = new Dialog();
            currentDialog.SetId(dialog.Attributes["id"].InnerText);
            foreach (XmlNode node in dialog.ChildNodes)
            {
                Node currentNode = new Node();
                currentNode.SetId(node.Attributes["id"].InnerText);
                foreach (XmlNode nodeParts in node.ChildNodes)
                {
                    // A node's children are matched by name: scripts holds spoken lines, answers
                    // holds the answer options, and other names are ignored.
                    if(nodeParts.Name == "scripts")
                    {
                        foreach (XmlNode script in nodeParts.ChildNodes)
                        {
                            Script currentScript = new Script();
                            // Each script needs a speaker attribute. Its text, translation and
                            // audio come from child elements, all of them optional.
                            currentScript.SetSpeaker(script.Attributes["speaker"].InnerText);
                            foreach (XmlNode scriptTextParts in script.ChildNodes)
                            {
                                if (scriptTextParts.Name == "text")
                                {
                                    currentScript.SetText(scriptTextParts.InnerText);
                                }
                                else if (scriptTextParts.Name == "translation")
                                {
                                    currentScript.SetTranslation(scriptTextParts.InnerText);
                                }
                                else if (scriptTextParts.Name == "audio")
                                {
                                    currentScript.SetAudioFile(scriptTextParts.InnerText);
                                }
                            }
                            currentNode.AddScript(currentScript);
                        }
                    }
                    else if (nodeParts.Name == "answers")
                    {
                        foreach (XmlNode answer in nodeParts.ChildNodes)
                        {
                            Answer currentAnswer = new Answer();
                            // An answer has no attribute. It may carry text, displayedText,
                            // translation, displayedTranslation, audio and next, and next is
                            // passed to SetNextNode as raw text.
                            foreach (XmlNode answerTexts in answer.ChildNodes)
                            {
                                if (answerTexts.Name == "text")
                                {
                                    currentAnswer.SetText(answerTexts.InnerText);
                                }
                                else if (answerTexts.Name == "displayedText")
                                {
                                    currentAnswer.SetDisplayedText(answerTexts.InnerText);
                                }
                                else if (answerTexts.Name == "translation")
                                {
                                    currentAnswer.SetTranslation(answerTexts.InnerText);
                                }
                                else if (answerTexts.Name == "displayedTranslation")
                                {
                                    currentAnswer.SetDisplayedTranslation(answerTexts.InnerText);
                                }
                                else if (answerTexts.Name == "audio")
                                {
                                    currentAnswer.SetAudioFile(answerTexts.InnerText);
                                }
                                else if (answerTexts.Name == "next")
                                {
                                    currentAnswer.SetNextNode(answerTexts.InnerText);
                                }
                            }
                            currentNode.AddAnswer(currentAnswer);
                        }
                    }
                }
                // The node is added after all its scripts and answers, and dialogs keep nodes in
                // document order.
                currentDialog.AddNode(currentNode);
            }
            dialogs.Add(currentDialog);
        }
        return dialogs;
    }
}

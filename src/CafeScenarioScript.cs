/// <summary>
/// Scenario for the video cafe level
/// Please use this class even if your level doesn't require a scenario
/// </summary>
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// Plays the dialogs in XML order. Reaching dialog 1 or 2 also moves the waiter.
/// </summary>
public class CafeScenarioScript : ScenarioScript
{
    private List<Dialog> scenario;
    private int currentDialog;
    public CafeAnimationScript animationScript;

    // Use this for initialization
    void Start ()
    {
        //Parse XML file, getting dialogs
        XMLScenarioParser parser = new XMLScenarioParser();
        var scenario_textAsset = new TextAsset();
        // Path is relative to a Resources folder and has no extension.
        scenario_textAsset = Resources.Load<TextAsset>("XMLScenario/XML_CafeScene"); //removing file extension for loading
        XmlDocument scenario_document = new XmlDocument();
        scenario_document.LoadXml(scenario_textAsset.text);
        this.scenario = parser.Parse(scenario_document);
        this.currentDialog = 0;
        // The first dialog starts right away, so the scenario must contain at least one dialog.
        InterfaceManager.GetInstance().LaunchDialog(this.scenario[this.currentDialog]);
    }

    void Awake()
    {
    }

    void Update()
    {
    }

    //Override
    public override void SpeakAnimation(string character, float duration)
    {
        this.animationScript.StartMoveMouth(character, duration);
    }

    //Override
    public override void LaunchNext()
    {
        // Advances until the last dialog, then hides the panels and ends the level.
        if (this.currentDialog < this.scenario.Count - 1)
        {
            this.currentDialog++;
            if (this.currentDialog == 1)
            {
                // Dialog 1 appears 3.25 s later (0.75 + 2.5), while the waiter walks.
                this.StartCoroutine(this.LaunchPart2());
                this.animationScript.MoveWaiter(new Vector3(-44.1f, 15.584f, 7.2f), new Vector3(0, 0, 0), new Vector3(0, 45, 0));
            }
            else if (this.currentDialog == 2)
            {
                this.animationScript.MoveWaiter(new Vector3(-43.6f, 15.584f, 3f), new Vector3(0, 180, 0), new Vector3(0, 180, 0));
                this.animationScript.Animate("Lucy", "HeadDown");
                InterfaceManager.GetInstance().LaunchDialog(this.scenario[this.currentDialog]);
            }
            else
            {
                InterfaceManager.GetInstance().LaunchDialog(this.scenario[this.currentDialog]);
            }
        }
        else
        {
            InterfaceManager.GetInstance().HideAllPanels();
            InterfaceManager.GetInstance().EndLevel();
        }
    }

    //Let's say that the answer is given too quickly and requires a little break
    private IEnumerator LaunchPart2()
    {
        yield return new WaitForSeconds(0.75f);
        this.animationScript.Animate("Lucy", "HeadUp");
        yield return new WaitForSeconds(2.5f);
        // currentDialog is read after the waits, not when the coroutine started.
        InterfaceManager.GetInstance().LaunchDialog(this.scenario[this.currentDialog]);
    }
}

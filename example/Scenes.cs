/*
 * Builds the two playable scenes as object trees and assigns the fields and references the scripts
 * read, standing in for what loaded scene files would supply. It also registers each gaze target
 * with the enter and exit actions that headset pointer events would fire. Objects made without a
 * parent become roots, which Print walks in creation order. Behaviours join the engine's list as
 * they are added, so the first Frame wakes and starts them in this order. All wiring happens
 * before that first frame, so Awake and Start already see every reference set here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load: objects, names and fields wired as the scene files would.
/// Behaviours start in the order they are added here.
/// </summary>
public partial class Host {
	/// <summary>
	/// The menu opens with the fade panel and ButtonEvent, and each button's enter passes the fixed
	/// argument shown.
	/// </summary>
	private void BuildMenu() {
		ButtonEvent buttonEvent = Screen();
		// Added after ButtonEvent but ahead of the slider controllers, so its Awake and Start run
		// before theirs in the first frame.
		Make("GamePropertiesInitializer").AddComponent<GamePropertiesInitializer>();
		Gaze(Make("PlayButton"), () => buttonEvent.ButtonMenuLevelEntered("Cafe"), buttonEvent.ButtonExited);
		Gaze(Make("ExitButton"), () => buttonEvent.ButtonMenuGeneral(1), buttonEvent.ButtonExited);

		GameObject microphone = Make("MicrophoneSensibility");
		MicrophoneSensibilityGUI sensibility = microphone.AddComponent<MicrophoneSensibilityGUI>();
		// The slider is a child named Slider, so it prints as MicrophoneSensibility/Slider.
		sensibility.slider = Make("Slider", microphone).AddComponent<Slider>();
		Gaze(Make("MicPlus", microphone), () => sensibility.ChangeSensibilityButton(1), sensibility.ButtonExited);
		Gaze(Make("MicMinus", microphone), () => sensibility.ChangeSensibilityButton(-1), sensibility.ButtonExited);

		GameObject age = Make("Age");
		SliderController ageController = age.AddComponent<SliderController>();
		ageController.slider = Make("Slider", age).AddComponent<Slider>();
		// The range is set before the value, so 20 lies inside 5 to 99. The label starts as the
		// text for that value.
		ageController.slider.minValue = 5;
		ageController.slider.maxValue = 99;
		ageController.slider.value = 20;
		ageController.displayedText = Label("Text", age, "20 ans");
		Gaze(Make("AgePlus", age), () => ageController.ChangeValueButton(1), ageController.ButtonExited);
		Gaze(Make("AgeMinus", age), () => ageController.ChangeValueButton(-1), ageController.ButtonExited);

		GameObject credits = Make("Credits");
		CreditsController creditsController = credits.AddComponent<CreditsController>();
		creditsController.firstPage = Make("Page1", credits);
		Label("Text", creditsController.firstPage, "Credits, page 1 (placeholder)");
		// CreditsNext lives under Page1 and CreditsBack under Page2, so each is lookable only
		// while its page is active. Because Page2 starts inactive, look CreditsBack reports it
		// hidden until the page is switched.
		Gaze(Make("CreditsNext", creditsController.firstPage), creditsController.SecondPage, creditsController.ButtonExited);
		creditsController.secondPage = Make("Page2", credits);
		creditsController.secondPage.SetActive(false);
		Label("Text", creditsController.secondPage, "Credits, page 2 (placeholder)");
		Gaze(Make("CreditsBack", creditsController.secondPage), creditsController.FirstPage, creditsController.ButtonExited);
	}

	/// <summary>
	/// The café's script objects are created first and cross-linked before any frame runs. The rest
	/// of the tree is then hung off them.
	/// </summary>
	private void BuildCafe() {
		ButtonEvent buttonEvent = Screen();
		CafeAnimationScript animation = Make("CafeAnimationScript").AddComponent<CafeAnimationScript>();
		CafeScenarioScript scenario = Make("CafeScenarioScript").AddComponent<CafeScenarioScript>();
		InterfaceManager interfaceManager = Make("InterfaceManager").AddComponent<InterfaceManager>();
		AudioRecord audioRecord = Make("AudioRecord").AddComponent<AudioRecord>();
		scenario.animationScript = animation;
		interfaceManager.script = scenario;

		// The two people stand about 5 units apart along z, at 8.2 and 3. Print shows these
		// positions next to each animator's state.
		animation.lucyObject = Person("Lucy", new Vector3(-44.6f, 15.584f, 8.2f));
		animation.animLucy = animation.lucyObject.GetComponent<Animator>();
		animation.waiterObject = Person("Waiter", new Vector3(-43.6f, 15.584f, 3f));
		animation.animWaiter = animation.waiterObject.GetComponent<Animator>();
		// Each character pairs a name with a speaker canvas built the same way for both.
		interfaceManager.characters = new List<Character> {
			new Character { name = "Lucy", canvasManager = SpeakerCanvas("LucyCanvas", buttonEvent) },
			new Character { name = "Waiter", canvasManager = SpeakerCanvas("WaiterCanvas", buttonEvent) },
		};

		GameObject player = Make("PlayerCanvas");
		PlayerCanvasManager playerCanvas = player.AddComponent<PlayerCanvasManager>();
		playerCanvas.audioSource = player.AddComponent<AudioSource>();
		playerCanvas.btnEvent = buttonEvent;
		playerCanvas.panel = Make("Panel", player);
		GameObject answers = Make("Answers", playerCanvas.panel);
		// Slot copies i because every lambda made in a for loop shares its one variable. Capturing
		// i directly would hand 3 to every slot when gazed at later.
		for (int i = 0; i < 3; i++) {
			int slot = i;
			GameObject answer = Make("Answer" + (i + 1), answers);
			// The labels start empty, and Print skips empty text, so an answer shows only once
			// something fills it.
			Label("Text", answer, "");
			Label("Translation", answer, "");
			Gaze(answer, () => playerCanvas.AnswerButtonScriptEntered(slot), playerCanvas.AnswerButtonExited);
			Gaze(Make("Hear" + (i + 1), answer), () => playerCanvas.AnswerButtonAudioEntered(slot), playerCanvas.AnswerButtonExited);
		}
		// A Button is added only so Print can mark these as disabled when they are not
		// interactable.
		Gaze(Make("PrevButton", playerCanvas.panel), playerCanvas.ShowPrevAnswers, playerCanvas.AnswerButtonExited).AddComponent<Button>();
		Gaze(Make("NextButton", playerCanvas.panel), playerCanvas.ShowNextAnswers, playerCanvas.AnswerButtonExited).AddComponent<Button>();

		// The recording panel hangs under PlayerCanvas, not under Panel, so hiding the answer
		// panel leaves it visible.
		GameObject recording = Make("RecordingPanel", player);
		playerCanvas.recordingPanel = recording;
		RecordPanelManager recordPanel = recording.AddComponent<RecordPanelManager>();
		recordPanel.playerCanvas = playerCanvas;
		Label("Text", recording, "");
		Label("Translation", recording, "");
		Gaze(Make("ModeleButton", recording), recordPanel.ButtonPlayNativeEntered, recordPanel.ButtonExited);
		Gaze(Make("ListeningButton", recording), recordPanel.ButtonPlayRecordEntered, recordPanel.ButtonExited);
		Gaze(Make("RecordButton", recording), recordPanel.ButtonRecordAgainEntered, recordPanel.ButtonExited);
		Gaze(Make("ValidateButton", recording), recordPanel.ButtonSaveEntered, recordPanel.ButtonExited);
		GameObject icon = Make("MicrophoneIcon", recording);
		MicrophoneIcon microphoneIcon = icon.AddComponent<MicrophoneIcon>();
		// Print shows this image's colour while its alpha is above 0.
		icon.AddComponent<Image>();
		icon.AddComponent<PoppingObject>();
		microphoneIcon.micOnColor = new Color(0.9f, 0.1f, 0.1f);
		microphoneIcon.micOffColor = new Color(0.6f, 0.6f, 0.6f);
		microphoneIcon.micDisabledColor = new Color(0.3f, 0.3f, 0.3f);
		GameObject prefabs = Make("Prefabs");
		// The Wave template sits under an inactive root, so it is never printed, raycast or woken.
		// Its own active flag stays true, so a copy placed outside that root is active.
		prefabs.SetActive(false);
		Make("Wave", prefabs).AddComponent<SpriteRenderer>();
		MicrophoneWaves waves = Make("MicrophoneWaves", recording).AddComponent<MicrophoneWaves>();
		// Wave is the only child of Prefabs, so index 0 is it.
		waves.micWavePrefab = prefabs.transform.GetChild(0).gameObject;
		waves.startWaveSize = 1;
		waves.startWaveColor = Color.white;
		// The end colour is white with zero alpha.
		waves.endWaveColor = new Color(1, 1, 1, 0);
		// The player canvas is the only observer of the recorder.
		audioRecord.observers = new List<CanvasManager> { playerCanvas };
		audioRecord.microphoneIconScript = microphoneIcon;
		audioRecord.microphoneWavesScript = waves;
		audioRecord.iconCanvas = icon;
		interfaceManager.playerCanvas = playerCanvas;

		GameObject end = Make("EndLevel");
		EndLevel endLevel = end.AddComponent<EndLevel>();
		Gaze(Make("RecapButton", end), endLevel.ButtonRecapEntered, endLevel.ButtonExited);
		Gaze(Make("QuitButton", end), endLevel.ButtonQuitEntered, endLevel.ButtonExited);
		interfaceManager.endLevel = endLevel;

		GameObject recap = Make("RecapScreen");
		RecapScreen recapScreen = recap.AddComponent<RecapScreen>();
		recapScreen.btnEvent = buttonEvent;
		recapScreen.audioEmitter = recap.AddComponent<AudioSource>();
		GameObject page = Make("Panel", recap);
		// As with the answer buttons, a Button exists here for the disabled marker in Print.
		Gaze(Make("ButtonPrevious", page), recapScreen.ButtonPagePrevious, recapScreen.ButtonExited).AddComponent<Button>();
		Gaze(Make("ButtonNext", page), recapScreen.ButtonPageNext, recapScreen.ButtonExited).AddComponent<Button>();
		recapScreen.recapLinesContainer = Make("Lines", page);
		for (int i = 0; i < 3; i++) {
			int slot = i;
			// As above, slot fixes the index for each line's two lambdas.
			GameObject line = Make("Line" + (i + 1), recapScreen.recapLinesContainer);
			Label("TextTaught", line, "");
			Label("TextTranslated", line, "");
			Gaze(Make("Native" + (i + 1), line), () => recapScreen.ButtonHearNativeSound(slot), recapScreen.ButtonExited);
			Gaze(Make("User" + (i + 1), line), () => recapScreen.ButtonHearUserSound(slot), recapScreen.ButtonExited);
		}
		interfaceManager.recapScreen = recapScreen;

		// Turn rotates this transform. The label child ItemText prints whenever its text is not
		// empty.
		GameObject cameraObject = Make("Main Camera");
		mainCamera = cameraObject.transform;
		cameraObject.AddComponent<ItemTranslationController>().textUI = Label("ItemText", cameraObject, "");
		cameraObject.AddComponent<CameraTest>();
		// With the camera at the origin, turn 45 points its forward at the Cup; -60 from the start
		// faces the Menu item.
		Item("Cup", 45, "cup", "tasse", "taza");
		Item("Croissant", 90, "croissant", "croissant", "cruasán");
		Item("Menu", -60, "menu", "carte", "menú");
	}

	/// <summary>
	/// The fade panel and the ButtonEvent, which fades the scene in, that both scenes begin with.
	/// </summary>
	private ButtonEvent Screen() {
		// The fade panel's Image is what Print lists while its alpha is above 0.
		GameObject fade = Make("ColorFadeController");
		fade.AddComponent<ColorFadeController>().colorFadePanelImage = fade.AddComponent<Image>();
		return Make("ButtonEvent").AddComponent<ButtonEvent>();
	}

	/// <summary>
	/// Both speaker canvases make targets named ScriptButton and AudioButton, so look picks Lucy's
	/// while it is active, since hers is built first. Its enter always passes 0.
	/// </summary>
	private CanvasManager SpeakerCanvas(string name, ButtonEvent buttonEvent) {
		GameObject canvas = Make(name);
		CanvasManager canvasManager = canvas.AddComponent<CanvasManager>();
		canvasManager.audioSource = canvas.AddComponent<AudioSource>();
		canvasManager.panel = Make("Panel", canvas);
		Label("Text", canvasManager.panel, "");
		Label("Translation", canvasManager.panel, "");
		Gaze(Make("ScriptButton", canvasManager.panel), () => buttonEvent.ButtonScriptEntered(0), buttonEvent.ButtonExited);
		Gaze(Make("AudioButton", canvasManager.panel), buttonEvent.ButtonAudioEntered, buttonEvent.ButtonExited);
		return canvasManager;
	}

	/// <summary>
	/// The mesh is a child named after the person, such as LucyMesh, so Print can find it through
	/// GetComponentInChildren.
	/// </summary>
	private static GameObject Person(string name, Vector3 position) {
		GameObject person = Make(name);
		person.transform.localPosition = position;
		person.AddComponent<Animator>();
		Make(name + "Mesh", person).AddComponent<SkinnedMeshRenderer>();
		return person;
	}

	/// <summary>
	/// A café item 3 units from the camera, at the given yaw.
	/// </summary>
	private static void Item(string name, float yawDegrees, string english, string french, string spanish) {
		GameObject item = Make(name);
		// Rotating (0, 0, 3) by the yaw places the item 3 units out: for 45° it lands at about
		// (2.12, 0, 2.12), and for 90° at (3, 0, 0).
		item.transform.localPosition = Quaternion.Euler(0, yawDegrees, 0) * new Vector3(0, 0, 3);
		// The collider makes the item hittable by Physics.Raycast as a box of its world scale,
		// here 1 unit.
		item.AddComponent<BoxCollider>();
		ItemTranslation translation = item.AddComponent<ItemTranslation>();
		translation.englishName = english;
		translation.frenchName = french;
		translation.spanishName = spanish;
	}

	/// <summary>
	/// The GameObject constructor registers the object with the engine. A null parent leaves it a
	/// root.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent == null ? null : parent.transform);
		return o;
	}

	private static Text Label(string name, GameObject parent, string text) {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The target is returned so a caller can chain AddComponent on it.
	/// </summary>
	private GameObject Gaze(GameObject target, Action enter, Action exit) {
		targets.Add(new Target { gameObject = target, enter = enter, exit = exit });
		return target;
	}
}

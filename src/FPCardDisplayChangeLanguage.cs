/*
 * Language selection card. The label shows a display name, and previous/next step through the
 * progress manager's supportedLanguages by finding the label text and wrapping at both ends.
 * SetLang maps the display name to the localization's language name, stores it through
 * FPProgressManager and reloads the Main scene. Start fills the label from the current language.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPCardDisplayChangeLanguage : FPCardDisplay {

	public tk2dTextMesh textLanguage;

	// Use this for initialization
	void Start () {
		UpdateDisplay();
		textLanguage.text = MachineToHumanLang(I2.Loc.LocalizationManager.CurrentLanguage);
	}

	public void PrevLangSelect()
	{
		FPProgressManager manager = SingletonMonoBehaviour<FPProgressManager>.singleton;

		List<string> supportedLanguages = manager.supportedLanguages;
		// If the label is not in the list, the index stays 0, so Prev lands on the last entry and
		// Next on index 1.
		var currentIndex = 0;

		for (var i = 0; i < supportedLanguages.Count; i++)
		{
			// string.Equals is case-sensitive, so list entries must match the display names
			// exactly.
			if (supportedLanguages[i].Equals(textLanguage.text))
			{
				currentIndex = i;
				break;
			}
		}

		currentIndex -= 1;

		// Wraps backward: with four languages, index 0 becomes 3.
		if (currentIndex < 0) {
			currentIndex = supportedLanguages.Count - 1;
		}
		
		if (currentIndex > supportedLanguages.Count - 1) {
			currentIndex = 0;
		}
		
		string language = supportedLanguages[currentIndex];
		textLanguage.text = language;

	}

	public void NextLangSelect()
	{
		FPProgressManager manager = SingletonMonoBehaviour<FPProgressManager>.singleton;

		List<string> supportedLanguages = manager.supportedLanguages;
		var currentIndex = 0;
		for (var i = 0; i < supportedLanguages.Count; i++)
		{
			if (supportedLanguages[i].Equals(textLanguage.text))
			{
				currentIndex = i;
				break;
			}
		}

		currentIndex += 1;
		
		if (currentIndex < 0) {
			currentIndex = supportedLanguages.Count - 1;
		}
		
		// Wraps forward: with four languages, index 3 goes to 4, which becomes 0.
		if (currentIndex > supportedLanguages.Count - 1) {
			currentIndex = 0;
		}
		
		string language = supportedLanguages[currentIndex];
		textLanguage.text = language;

	}

	public string HumanLangToMachineLang(string lang)
	{
		// Must mirror MachineToHumanLang so a name survives the round trip. Unknown names fall
		// back to English (United States).
		if (lang.Equals("English"))
				return "English (United States)";
		if (lang.Equals("Japanese"))
			return "Japanese";
		if (lang.Equals("Russian"))
			return "Russian (Russia)";
		if (lang.Equals("Chinese"))
			return "Chinese (Chinese)";
		
		
		return "English (United States)";
	}
	
	public string MachineToHumanLang(string lang)
	{
		if (lang.Equals("English (United States)"))
			return "English";
		if (lang.Equals("Japanese"))
			return "Japanese";
		if (lang.Equals("Russian (Russia)"))
			return "Russian";
		if (lang.Equals("Chinese (Chinese)"))
			return "Chinese";
		
		return "English";
	}

	public void SetLang()
	{
		var lang = HumanLangToMachineLang(textLanguage.text);
		FPProgressManager.ChangeLanguage(lang);
		// Reloading Main lets the new language show on the next screen.
		FPSceneManager.TransitionToLevel("Main");
    }
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}	
	
	public override void Show()
	{
		base.Show();
		UpdateDisplay();
	}
	
	public override void Hide()
	{
		base.Hide();
	}

	public override void Awake()
	{
		base.Awake();
	}
	
	void OnDestroy() {
	}
	
	private void UpdateDisplay()
	{
	}
}

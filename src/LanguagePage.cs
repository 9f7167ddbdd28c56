/*
 * Drives the language selection page. Each button's GameObject name is used as a language key.
 * Clicking a button switches the localization to that key, refreshes the page title and restyles
 * the buttons so only the chosen one looks selected. Start applies the same styling for the
 * language already in use.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguagePage : MonoBehaviour {
    public GameObject parent;
    public Text languageTitle;
    public Sprite selectedLanguageButtonSprite;
    public Sprite deselectedLanguageButtonSprite;
    public GameObject[] buttons;
    public Color selectedTextColor;
    public Color deSelectedTextColor;
    public Color selectedFlagBg;
    public Color deSelectedFlagBg;

    void Start() {
        SelectAndDeselect(Localize.currentLanguage);
    }

    public void ChangeLanguage(GameObject g) {
        // The button's name is passed as the language key, so button names must match the keys
        // Localize accepts.
        Localize.Instance.ChangeLanguage(g.name);
        // Read after the switch so the title appears in the new language.
        languageTitle.text = Localize.Instance.GetTextValue("language");
        SelectAndDeselect(g);
    }

    /// <summary>
    /// Matches by object reference. Every button needs children "Button_Background", "Button_Text"
    /// and "Flag/Flag_Background"; if any is missing, Find returns null and the access throws.
    /// </summary>
    void SelectAndDeselect(GameObject selectedButton) {
        for (int i = 0; i < buttons.Length; i++) {
            GameObject button = buttons[i];

            if (selectedButton == button)
            {
                Image bg = button.transform.Find("Button_Background").gameObject.GetComponent<Image>();
                button.transform.Find("Button_Text").gameObject.GetComponent<Text>().color = selectedTextColor;
                button.transform.Find("Flag").transform.Find("Flag_Background").gameObject.GetComponent<Image>().color = selectedFlagBg;
                bg.sprite = selectedLanguageButtonSprite;
            }
            else {
                Image bg = button.transform.Find("Button_Background").gameObject.GetComponent<Image>();
                button.transform.Find("Button_Text").gameObject.GetComponent<Text>().color = deSelectedTextColor;
                button.transform.Find("Flag").transform.Find("Flag_Background").gameObject.GetComponent<Image>().color = deSelectedFlagBg;
                bg.sprite = deselectedLanguageButtonSprite;
            }
        }
    }

    /// <summary>
    /// Same styling, but each button is matched by its name instead of its reference. If no name
    /// matches, every button is shown deselected.
    /// </summary>
    void SelectAndDeselect(string selectedButtonName) {
        for (int i = 0; i < buttons.Length; i++) {
            GameObject button = buttons[i];

            if (selectedButtonName == button.name)
            {
                Image bg = button.transform.Find("Button_Background").gameObject.GetComponent<Image>();
                button.transform.Find("Button_Text").gameObject.GetComponent<Text>().color = selectedTextColor;
                button.transform.Find("Flag").transform.Find("Flag_Background").gameObject.GetComponent<Image>().color = selectedFlagBg;
                bg.sprite = selectedLanguageButtonSprite;
            }
            else {
                Image bg = button.transform.Find("Button_Background").gameObject.GetComponent<Image>();
                button.transform.Find("Button_Text").gameObject.GetComponent<Text>().color = deSelectedTextColor;
                button.transform.Find("Flag").transform.Find("Flag_Background").gameObject.GetComponent<Image>().color = deSelectedFlagBg;
                bg.sprite = deselectedLanguageButtonSprite;
            }
        }
    }
}

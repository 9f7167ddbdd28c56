using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Purchase (character shop), FortuneWheel (rubies for a video) and Language scenes.
/// </summary>
public static class OtherScenes
{
    public static void Purchase()
    {
        var main = Go("PurchaseScene");
        var buttons = main.AddComponent<Buttons>();
        var canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var itemHolder = Ui("Items", canvas.transform, 0, 0);
        itemHolder.AddComponent<Canvas>();
        itemHolder.AddComponent<Shaker>();
        main.AddComponent<CharacterRotation>();
        var manager = Add<PurchaseSceneManager>(main,
            ("currencyInfo", Label("RubyCount", canvas.transform, "", 400, 850)),
            ("restorePurchaseButton", Button("RestorePurchase", canvas.transform, buttons.RestorePurchase, 330, -800)));
        manager.removeAdButton = Button("RemoveAd", canvas.transform, buttons.RemoveAd, -330, -800);
        manager.itemHolder = itemHolder;
        Button("Back", canvas.transform, buttons.Back, -400, 850);
        Button("PlayFromPurchaseScene", canvas.transform, buttons.PlayFromPurchaseScene, 0, -650);
    }

    public static void FortuneWheel()
    {
        var main = Go("FortuneWheelScene");
        var buttons = main.AddComponent<Buttons>();
        var canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var header = Label("Header", canvas.transform, "Fortune Wheel");
        var spin = Ui("Spin", canvas.transform);
        spin.AddComponent<Image>();
        var home = Button("Back", canvas.transform, buttons.Back);
        var rubyForVideo = Ui("RubyForVideo", canvas.transform);
        var video = rubyForVideo.AddComponent<RubyForVideo>();
        var show = Button("ShowVideo", rubyForVideo.transform, null);
        show.GetComponent<Button>().onClick.AddListener(video.ShowVideo);
        video.button = show.GetComponent<Button>();
        video.buttonAnimation = show.GetComponent<ButtonAnimation>();
        video.disableImage = Ui("DisableImage", rubyForVideo.transform);
        video.disableImage.AddComponent<Image>();
        video.particle = Particle("Particle", rubyForVideo.transform).GetComponent<ParticleSystem>();
        var ui = main.AddComponent<UIManagerFortuneWheel>();
        ui.header = Rect(header.gameObject); ui.spin = Rect(spin); ui.home = Rect(home); ui.rubyForVideo = Rect(rubyForVideo);
        var youWin = Ui("YouWin", canvas.transform);
        var win = youWin.AddComponent<YouWin>();
        win.components = Ui("Components", youWin.transform);
        foreach (var panel in new[] { "Rubies", "Character" })
        {
            Label(panel, win.components.transform, "You win: " + panel).gameObject.SetActive(false);
        }
    }

    public static void Language()
    {
        var main = Go("LanguageScene");
        var buttons = main.AddComponent<Buttons>();
        var canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var page = main.AddComponent<LanguagePage>();
        page.parent = canvas;
        page.languageTitle = Label("LanguageTitle", canvas.transform, Localize.Instance.GetTextValue("language"), 0, 800);
        page.selectedLanguageButtonSprite = Sprite("selected");
        page.deselectedLanguageButtonSprite = Sprite("deselected");
        page.selectedTextColor = Color.white;
        page.deSelectedTextColor = new Color(0.5f, 0.5f, 0.5f);
        page.selectedFlagBg = new Color(1f, 0.8f, 0f);
        page.deSelectedFlagBg = Color.black;
        string[] languages = { "English", "Spanish" };
        page.buttons = new GameObject[languages.Length];
        for (int i = 0; i < languages.Length; i++)
        {
            var button = Button(languages[i], canvas.transform, null, 0, 300 - 200 * i);
            button.GetComponent<Button>().onClick.AddListener(() => page.ChangeLanguage(button));
            Ui("Button_Background", button.transform).AddComponent<Image>();
            Label("Button_Text", button.transform, languages[i]);
            Ui("Flag_Background", Ui("Flag", button.transform).transform).AddComponent<Image>();
            page.buttons[i] = button;
        }
        var ui = main.AddComponent<UIManagerLanguage>();
        ui.header = Rect(page.languageTitle.gameObject);
        ui.home = Rect(Button("Back", canvas.transform, buttons.Back));
    }
}

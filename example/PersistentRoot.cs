using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// What every scene uses, kept across scenes by DontDestroy. Gameplay builds it with each load;
/// DontDestroy removes the copy.
/// </summary>
public static class PersistentRoot
{
    public static readonly string[] CharacterNames =
        { "Rookie", "Ninja", "Robot", "Pirate", "Wizard", "Knight", "Alien", "Panda", "Viking", "Zombie", "Astronaut", "Chef", "King" };

    static readonly string[] Sounds =
    {
        "sound_Bg", "sound_Button", "sound_Celebration", "sound_RubyGet", "sound_HighScore", "sound_NotEnoughRuby", "sound_GameOver",
        "sound_spin_running", "sound_spin_stop", "sound_spin_youWin", "sound_spin_tick", "sound_jump", "sound_clone", "sound_power"
    };

    public static void Create()
    {
        var root = Go("Persistent");
        root.AddComponent<DontDestroy>();
        root.AddComponent<IStoreEvents>();
        root.AddComponent<AdExpert>();
        root.AddComponent<Navigation>();
        root.AddComponent<SocialService>();
        root.AddComponent<AchievementService>();
        root.AddComponent<ShareService>();
        root.AddComponent<Permission>();
        root.AddComponent<CurrencyManager>();
        root.AddComponent<RateApp>();
        root.AddComponent<Helper>();
        root.AddComponent<FacebookService>();
        Add<ThemeManager>(root, ("backgroundSprites", new[] { Sprite("background0"), Sprite("background1"), Sprite("background2") }), ("numberOfThemes", 3));
        Go("AndroidNativeActivity", root.transform).AddComponent<AndroidNativeActivity>();

        var sound = Add<SoundManager>(Go("SoundManager", root.transform));
        foreach (var s in Sounds) Set(sound, s, Go(s, sound.transform).AddComponent<AudioSource>());

        // The popup and the progress bar.
        var canvas = Ui("PopupCanvas", root.transform);
        canvas.AddComponent<Canvas>();
        var notify = Add<Notification.Notify>(canvas);
        notify.popUp = Ui("PopUp", canvas.transform);
        notify.title = Label("PopUpTitle", notify.popUp.transform, "", 0, 200);
        notify.message = Label("PopUpMessage", notify.popUp.transform, "", 0, 0);
        Button("ClosePopUp", notify.popUp.transform, notify.ClosePopUp, 0, -200);
        notify.popUp.SetActive(false);
        notify.progressBar = Ui("ProgressBar", canvas.transform);
        notify.progressBar.SetActive(false);

        // The 13 characters: a shop item each, with its three ball characters.
        var prefabs = PrefabHolder("Prefabs", root.transform);
        var items = new GameObject[CharacterNames.Length];
        for (int i = 0; i < items.Length; i++) items[i] = ShopItem(i, prefabs);
        Add<PurchaseManager>(root, ("purchaseableItems", items));
    }

    static GameObject ShopItem(int index, Transform prefabs)
    {
        string id = "char" + index;
        var item = Ui(id, prefabs);
        var data = Add<PlayerData>(item, ("touchArea", item.AddComponent<Image>()));
        item.AddComponent<Button>();
        data.characterView = Ui("CharacterView", item.transform, 0, 0);
        data.nameHolder = Label("NameHolder", item.transform, "", 0, -250).gameObject;
        data.priceHolder = Ui("PriceHolder", item.transform, 0, -320);
        Label("Text", data.priceHolder.transform);
        data.watchVideoAd = Ui("WatchVideoAd", item.transform, 0, -400);
        data.watchVideoAd.AddComponent<Image>();
        data.watchVideoAd.AddComponent<Button>();
        data.locker = Ui("Lock", item.transform);
        data.locker.AddComponent<Image>();
        var image = Ui("Image", item.transform);
        image.AddComponent<Image>();
        var press = item.AddComponent<ButtonAnimation2>();
        press.rect1 = Rect(image);
        press.rect2 = Rect(data.locker);
        data.name = CharacterNames[index];
        data.storeId = id;
        data.index = index;
        data.price = 100;
        data.firstCharacter = Character(id + "_ball1", prefabs);
        data.secondCharacter = Character(id + "_ball2", prefabs);
        data.thirdCharacter = Character(id + "_ball3", prefabs);
        return item;
    }

    /// <summary>A ball's character: body with its holder, two hands and the boost particle.</summary>
    public static GameObject Character(string name, Transform parent)
    {
        var go = Go(name, parent);
        var character = go.AddComponent<Character>();
        var body = Go("Body", go.transform);
        character.body = body.AddComponent<Body>();
        character.body.holder = Go("Holder", body.transform).transform;
        Go(name.Split('_')[0], character.body.holder);
        character.leftHand = Go("LeftHand", go.transform, -0.3f).AddComponent<Hand>();
        character.rightHand = Go("RightHand", go.transform, 0.3f).AddComponent<Hand>();
        character.powerupParticle = Particle("PowerupParticle", go.transform).GetComponent<ParticleSystem>();
        return go;
    }
}

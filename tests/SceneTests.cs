/*
 * Drives the Purchase, fortune-wheel and language screens through presses and drags. It checks the
 * store, the listing and the character worn back in Gameplay. Shop items are found by store id and
 * carry a PlayerData whose locker object is active while the item is locked. Dragging char0 by
 * larger negative offsets brings later characters into view.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The Purchase, FortuneWheel and Language scenes.</summary>
public class SceneTests
{
    /// <summary>
    /// Finds the shop item object named by its store id and returns its PlayerData, whose locker
    /// the tests read.
    /// </summary>
    static PlayerData Item(string id) => Find(id).GetComponent<PlayerData>();

    /// <summary>
    /// 150 rubies buy char1 for 100, leaving 50. The buy also makes char1 the last character and
    /// plays the celebration sound. PlayFromPurchaseScene starts a run whose first ball wears
    /// char1.
    /// </summary>
    [Fact]
    public void ShopBuysSelectsAndPlaysTheChosenCharacter()
    {
        Start();
        IStore.Give("vc", 150);
        Press("Purchase");
        Wait(0.1f);
        Assert.Contains("text RubyCount: 150", Show());
        Assert.Contains("text NameHolder: Rookie", Show());
        Assert.False(Item("char0").locker.activeSelf);
        Assert.True(Item("char1").locker.activeSelf);
        Cmd("drag char0 -300");
        Assert.Contains("text NameHolder: Ninja", Show());
        Assert.Contains("button char1", Show());
        Press("char1");
        Assert.Equal(50, Rubies);
        Assert.True(IStore.IsPurchased("char1"));
        Assert.False(Item("char1").locker.activeSelf);
        Assert.Equal("char1", PurchaseManager.instance.lastPlayerStoreId);
        Assert.True(Logged("sound: sound_Celebration"));
        Assert.Contains("text RubyCount: 50", Show());
        Press("PlayFromPurchaseScene");
        Wait(0.1f);
        Assert.Equal("Gameplay", Engine.sceneName);
        Assert.True(GlobalData.isInGamePlay);
        Assert.NotNull(BallManager.instance.ballScripts[0].character.body.holder.Find("char1"));
    }

    /// <summary>
    /// With no rubies, pressing char2 plays the not-enough sound and shifts the Items panel off
    /// zero. After 1.2 seconds of the video, char2 is given and selected and the panel is back at
    /// zero. Back returns to Gameplay with the ball wearing char2.
    /// </summary>
    [Fact]
    public void ShopShortOfRubiesShakesAndOffersTheCharacterForAVideo()
    {
        Start();
        Press("Purchase");
        Wait(0.1f);
        Cmd("drag char0 -650");
        Assert.Contains("text NameHolder: Robot", Show());
        Assert.Contains("button WatchVideoAd", Show());
        Press("char2");
        Assert.True(Logged("sound: sound_NotEnoughRuby"));
        Assert.NotEqual(Vector3.zero, Find("Items").transform.localPosition);
        Assert.False(IStore.IsPurchased("char2"));
        Press("WatchVideoAd");
        Wait(1.2f);
        Assert.True(IStore.IsPurchased("char2"));
        Assert.Equal("char2", PurchaseManager.instance.lastPlayerStoreId);
        Assert.Equal(Vector3.zero, Find("Items").transform.localPosition);
        Press("Back");
        Wait(0.1f);
        Assert.Equal("Gameplay", Engine.sceneName);
        Assert.NotNull(BallManager.instance.ballScripts[0].character.body.holder.Find("char2"));
    }

    /// <summary>
    /// A balance of 1 on char5 alone unlocks it, so ownership is read from the item name, and
    /// pressing it selects it without spending. Once the remove-ad item is paid and bought, its
    /// button is gone. Reopening the shop shows the selected character and still no button.
    /// </summary>
    [Fact]
    public void ShopChecksOwnershipByItemNameAndHidesRemoveAdOnceOwned()
    {
        Start();
        IStore.Give("char5", 1);
        Press("Purchase");
        Wait(0.1f);
        Assert.False(Item("char5").locker.activeSelf);
        Cmd("drag char0 -1600");
        Press("char5");
        Assert.Equal(0, Rubies);
        Assert.Equal("char5", PurchaseManager.instance.lastPlayerStoreId);
        Assert.Contains("button RemoveAd", Show());
        Market.MarkPaid(IStoreIDS.BUILD_ID + ".removead");
        Press("RemoveAd");
        Assert.DoesNotContain("button RemoveAd", Show());
        Press("Back");
        Press("Purchase");
        Wait(0.1f);
        Assert.Contains("text NameHolder: Knight", Show());
        Assert.DoesNotContain("button RemoveAd", Show());
    }

    /// <summary>
    /// The header must slide to a y between -176 and -160 within half a second. ShowVideo hides its
    /// button and pays 25 rubies after 1.1 seconds, with particles and sound. Topping the balance
    /// up to 100 keeps the button away after 4 seconds, while DisableImage is present.
    /// </summary>
    [Fact]
    public void FortuneWheelGivesRubiesForAVideoWhileUnderOneHundred()
    {
        Start();
        Press("FortuneWheel");
        Wait(0.5f);
        Assert.InRange(Find("Header").GetComponent<RectTransform>().anchoredPosition.y, -176f, -160f);
        Assert.Contains("button ShowVideo", Show());
        Press("ShowVideo");
        Assert.DoesNotContain("button ShowVideo", Show());
        Wait(1.1f);
        Assert.Equal(25, Rubies);
        Assert.True(Find("RubyForVideo").GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
        Assert.True(Logged("sound: sound_Celebration"));
        IStore.Give("vc", 75);
        Wait(4f);
        Assert.DoesNotContain("button ShowVideo", Show());
        Assert.NotNull(Find("DisableImage"));
        Press("Back");
        Wait(0.1f);
        Assert.Equal("Gameplay", Engine.sceneName);
    }

    /// <summary>
    /// BeginYouWin scales the panel to 1 within 0.3 seconds and titles it with the given name.
    /// EndYouWin scales it to 0 and deactivates it, so the name leaves the listing.
    /// </summary>
    [Fact]
    public void YouWinScalesTheNamedPanelInAndOut()
    {
        Start();
        Press("FortuneWheel");
        YouWin.instance.BeginYouWin("Rubies");
        Wait(0.3f);
        Assert.Equal(Vector3.one, YouWin.instance.components.transform.localScale);
        Assert.Contains("text Rubies: You win: Rubies", Show());
        YouWin.instance.EndYouWin();
        Wait(0.3f);
        Assert.Equal(Vector3.zero, YouWin.instance.components.transform.localScale);
        Assert.False(YouWin.instance.components.activeSelf);
        Assert.DoesNotContain("Rubies", Show());
    }

    /// <summary>
    /// The current language gets the selected background and the others the deselected one.
    /// Pressing Spanish switches the current language, retitles the screen and swaps the marks. The
    /// menu and the pause popup then show Spanish text.
    /// </summary>
    [Fact]
    public void LanguagePickerSwitchesAndTheGameFollows()
    {
        Start();
        Press("ShowSettings");
        Wait(1.5f);
        Press("Language");
        Wait(0.1f);
        Assert.Equal("selected", Find("English").transform.Find("Button_Background").GetComponent<Image>().sprite.name);
        Assert.Equal("deselected", Find("Spanish").transform.Find("Button_Background").GetComponent<Image>().sprite.name);
        Press("Spanish");
        Assert.Equal("Spanish", Localize.currentLanguage);
        Assert.Contains("text LanguageTitle: Idioma", Show());
        Assert.Equal("selected", Find("Spanish").transform.Find("Button_Background").GetComponent<Image>().sprite.name);
        Assert.Equal("deselected", Find("English").transform.Find("Button_Background").GetComponent<Image>().sprite.name);
        Press("Back");
        Wait(1.5f);
        Assert.Contains("text BestScore: MEJOR 0m", Show());
        Press("Play");
        Press("Pause");
        Assert.Contains("text PopUpTitle: Pausa", Show());
    }
}

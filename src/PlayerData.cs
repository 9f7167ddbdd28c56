/*
 * Drives one character entry in the purchase scene. Start fills the name and price labels, wires
 * the entry's button to Buy and the video-ad button to WatchVideoForPlayer, and hides the lock and
 * price once IStore reports storeId as purchased. Buy selects an owned character or buys an
 * affordable one with the "vc" balance; otherwise it shakes the screen and plays a sound. Both
 * purchase paths end in PurchaseManager.SelectPlayer, which copies this entry's three character
 * prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour
{
    [Header("For Purchase Scene")]
    public Image touchArea;
    public GameObject characterView;
    public string     name;
    public string     storeId;
    public int        index;
    public int        price;
    public GameObject priceHolder;
    public GameObject nameHolder;
    public GameObject watchVideoAd;
    public GameObject locker;

    [Header("For Instantiation in Gameplay")]
    public GameObject firstCharacter;
    public GameObject secondCharacter;
    public GameObject thirdCharacter;

    void Start()
    {
        // Reads the name field declared here, which hides the inherited Object.name. It needs a
        // child object named "NameHolder", and under priceHolder a child named "Text".
        this.transform.Find("NameHolder").GetComponent<Text>().text = this.name;
        this.priceHolder.transform.Find("Text").gameObject.GetComponent<Text>().text = this.price.ToString();

        this.transform.GetComponent<Button>().onClick.AddListener(this.Buy);

        this.watchVideoAd.GetComponent<Button>().onClick.AddListener(this.WatchVideoForPlayer);

        // The video-ad button is hidden by default and is turned on later only by
        // CheckToShowWatchAd.
        this.watchVideoAd.SetActive(false);

        if (IStore.IsPurchased(this.storeId) == true)
        {
            this.locker.SetActive(false);
            this.priceHolder.SetActive(false);
        }
    }

    public void Buy()
    {
        if (IStore.IsPurchased(this.storeId) == true)
        {
            PurchaseManager.instance.SelectPlayer(this);
            this.locker.SetActive(false);
        }
        else if (IsCurrencyAvailable() == true)
        {
            IStore.Buy(this.storeId);
            PurchaseManager.instance.SelectPlayer(this);
            this.locker.SetActive(false);
            this.priceHolder.SetActive(false);

            SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
        }
        else
        {
            Shaker.instance.Shake();
            SoundManager.instance.PlaySound(SoundManager.instance.sound_NotEnoughRuby);
        }
    }

    private bool IsCurrencyAvailable()
    {
        // A character is affordable when the balance is at least the price; for example, a balance
        // of 100 against a price of 100 passes.
        if (IStore.GetBalance("vc") < this.price)
        {
            return false;
        }

        return true;
    }

    private bool IsVideoAdAvailable()
    {
        return (AdExpert.instance.IsVideoAvailable() == true && IStore.IsPurchased(".removead") == false);
    }

    private int GetId(string name)
    {
        string charStr = name.Trim(new char[] { 'c', 'h', 'a', 'r' });
        return int.Parse(charStr);
    }

    public void SelectPlayer()
    {
        PurchaseManager.instance.SelectPlayer(this);
    }

    private void WatchVideoForPlayer()
    {
        this.watchVideoAd.SetActive(false);

        AnalyticsService.ReportEvent("purchase_video_ad_clicked");
        AdExpert.instance.ShowVideoAd(null);

        // GivePlayer runs one second after the ad call, through Invoke by method name.
        this.Invoke(nameof(this.GivePlayer), 1f);
    }

    private void GivePlayer()
    {
        IStore.Give(this.storeId, 1);

        PurchaseManager.instance.SelectPlayer(this);
        this.locker.SetActive(false);
        this.priceHolder.SetActive(false);

        // The selection is repeated 0.1 seconds later through Invoke.
        this.Invoke(nameof(this.SelectPlayer), 0.1f);

        SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
    }

    public void CheckToShowWatchAd()
    {
        // The ad button is offered only when the player cannot afford the price and a video is
        // ready while remove-ads is not purchased.
        if (this.IsCurrencyAvailable() == false && this.IsVideoAdAvailable() == true)
        {
            this.watchVideoAd.SetActive(true);
        }
    }
}

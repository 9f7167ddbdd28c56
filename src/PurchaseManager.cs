/*
 * Keeps the catalogue of purchasable characters and the current selection. Awake caches each
 * item's PlayerData, and Start restores the last selection saved in PlayerPrefs. SelectPlayer both
 * persists a choice and copies its three character prefabs into firstBall, secondBall and
 * thirdBall. When the Soomla store reports initialization, "char0" is granted on first run, and
 * UnlockRandomUniquePlayer buys a random unowned character and raises OnPlayerPurchased.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
	public static PurchaseManager instance;

    public int price = 100;

    public const string KEY_LAST_PLAYER_ID   = "keyLastPlayerId";
    public const string KEY_LAST_PLAYER_INDEX= "keyLastPlayerIndex";
    public const string KEY_LAST_PLAYER_NAME = "keyLastPlayerName";
    private const string KEY_GIVEN_FIRST_ITEM = "keyGivenFirstItem";

    public GameObject[] purchaseableItems;
    public PlayerData[] playerData;

    public GameObject firstBall;
    public GameObject secondBall;
    public GameObject thirdBall;

    public string lastPlayerName;
    public string lastPlayerStoreId;

    void Awake()
    {
        instance = (instance == null) ? this : instance;
        // playerData is filled here in Awake so that it exists before Start's
        // InitLastSelectedCharacter indexes into it.
        this.StorePlayerData();
    }

    void Start()
    {
        this.InitLastSelectedCharacter();
    }

    void OnEnable()
    {
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += this.GiveDefaultCharacter;
    }

    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= this.GiveDefaultCharacter;
    }

    private void StorePlayerData()
    {
        this.playerData = new PlayerData[this.purchaseableItems.Length];
        for (int i = 0; i < this.purchaseableItems.Length; i++)
        {
            this.playerData[i] = this.purchaseableItems[i].GetComponent<PlayerData>();
        }
    }

    private void GiveDefaultCharacter()
    {
        if (PlayerPrefs.HasKey(KEY_GIVEN_FIRST_ITEM) == false)
        {
            // The flag is written before the grant, so the grant happens at most once while the
            // flag stays in PlayerPrefs, even if the store initializes again.
            PlayerPrefs.SetInt(KEY_GIVEN_FIRST_ITEM, 1);

            IStore.Give("char0", 1);
        }
    }

    private void InitLastSelectedCharacter()
    {
        // With no saved index, PlayerPrefs returns 0, so a first launch selects the first entry.
        int lastId = this.GetLastPlayerIndex();

        this.SelectPlayer(this.playerData[lastId]);
    }

    public bool IsToShowPlayer()
    {
        return this.IsCurrencyAvailable() && this.IsPlayerAvailable();
    }

    private bool IsCurrencyAvailable()
    {
        // Compares against GlobalData.playerPrice, not this class's price field.
        return IStore.GetBalance("vc") >= GlobalData.playerPrice;
    }

    private bool IsPlayerAvailable()
    {
        for (int i = 0; i < this.playerData.Length; i++)
        {
            if (IStore.IsPurchased(this.playerData[i].storeId) == false)
            {
                return true;
            }
        }

        return false;
    }

    public string GetLastPlayerId()
    {
        return PlayerPrefs.GetString(KEY_LAST_PLAYER_ID);
    }

    public int GetLastPlayerIndex()
    {
        return PlayerPrefs.GetInt(KEY_LAST_PLAYER_INDEX);
    }

    public string GetLastPlayerName()
    {
        return PlayerPrefs.GetString(KEY_LAST_PLAYER_NAME);
    }

    public GameObject UnlockRandomUniquePlayer()
    {
        List<PlayerData> currentLockedPlayers = new List<PlayerData>();

        for (int i = 0; i < this.playerData.Length; i++)
        {
            if (IStore.IsPurchased(this.playerData[i].storeId) == false)
            {
                currentLockedPlayers.Add(this.playerData[i]);
            }
        }

        // Needs at least one unowned entry, the same condition IsPlayerAvailable checks.
        // Random.Range excludes its upper bound, so with 3 locked entries the index is 0, 1 or 2.
        int randomId = Random.Range(0, currentLockedPlayers.Count);

        IStore.Buy(currentLockedPlayers[randomId].storeId);

        this.SelectPlayer(currentLockedPlayers[randomId].GetComponent<PlayerData>());

        OnPlayerPurchased();

        return currentLockedPlayers[randomId].firstCharacter;
    }

    public void SelectPlayer(PlayerData data)
    {
        PlayerPrefs.SetString(KEY_LAST_PLAYER_ID, data.storeId);
        PlayerPrefs.SetInt(KEY_LAST_PLAYER_INDEX, data.index);
        PlayerPrefs.SetString(KEY_LAST_PLAYER_NAME, data.name);

        // data.index is used as a position in playerData, so each entry's index must equal its
        // slot in purchaseableItems.
        this.firstBall  = this.playerData[data.index].firstCharacter;
        this.secondBall = this.playerData[data.index].secondCharacter;
        this.thirdBall  = this.playerData[data.index].thirdCharacter;

        this.lastPlayerName = this.playerData[data.index].name;
        this.lastPlayerStoreId = this.playerData[data.index].storeId;
    }

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers does not throw.
    /// </summary>
    public static System.Action OnPlayerPurchased = delegate { };
}

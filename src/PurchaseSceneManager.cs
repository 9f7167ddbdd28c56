/*
 * Runs the character purchase screen. Start shows the "vc" balance, hides the remove-ads button
 * when that item is owned, and builds a ScrollRectSnap from PurchaseManager's purchasable prefabs
 * with the handlers below attached. When the snap view reports initialization, every item is
 * locked or unlocked, and the saved character is scrolled to and reselected. Selecting an item
 * enables its button and either selects it if owned or shows its price and ad offer; deselecting
 * disables the button and turns the model back. The balance label follows Soomla's balance-change
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseSceneManager : MonoBehaviour
{
    public static PurchaseSceneManager instance;

    [SerializeField]
    private Text currencyInfo;

    [SerializeField]
    private GameObject restorePurchaseButton;

    public GameObject removeAdButton;

    public GameObject        itemHolder;

    private ScrollRectSnap scrollRectSnap_Character;

    public List<GameObject>  characterList = new List<GameObject>();
    private List<GameObject> characterPrefabList = new List<GameObject>();

    void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    void OnEnable()
    {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += this.OnCurrencyBalanceChanged;
    }

    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= this.OnCurrencyBalanceChanged;
    }

    private void OnCurrencyBalanceChanged(Soomla.Store.VirtualCurrency currency, int balance, int amountAdded)
    {
        // Reads the balance from IStore rather than from the event arguments, so the label always
        // shows the "vc" balance whichever currency changed.
        this.currencyInfo.text = (IStore.GetBalance("vc")).ToString();
    }

    void Start()
    {
        this.currencyInfo.text = (IStore.GetBalance("vc")).ToString();

        this.CheckToHideRemoveAdButton();

        // InitItems must run before LoadItems, which builds the view from characterPrefabList.
        this.InitItems();

        this.LoadItems();
    }

    public void CheckToHideRemoveAdButton()
    {
        if (IStore.IsPurchased(".removead") == true)
        {
            this.removeAdButton.SetActive(false);
        }
    }

    public void DeSelectAllPlayer()
    {
        int amount = this.characterList.Count;

        for (int i = 0; i < amount; i++)
        {
            PlayerData current = this.characterList[i].GetComponent<PlayerData>();

            current.priceHolder.SetActive(false);
            current.nameHolder.SetActive(false);
            current.watchVideoAd.SetActive(false);
        }
    }

    private void InitItems()
    {
        for (int i = 0; i < PurchaseManager.instance.purchaseableItems.Length; i++)
        {
            this.characterPrefabList.Add(PurchaseManager.instance.purchaseableItems[i]);
        }
    }

    private void LoadItems()
    {
        // characterList is passed by ref, and it is the list that DeSelectAllPlayer walks later.
        ScrollRectSnap scrollRectSnap = ScrollRectSnap.Create(this.characterPrefabList, this.itemHolder.GetComponent<Canvas>(), new Vector3(1.0f, 0.5f, 1.0f), ref this.characterList);
        scrollRectSnap.padding.x = 320f;
        scrollRectSnap.selectedItemZposition = 400f;
        scrollRectSnap.itemHolderRectTransform.transform.localPosition = new Vector3(0f, 50f, 0f);
        scrollRectSnap.OnInitialized += OnInitializedCharacterTableView;
        scrollRectSnap.OnSelect += OnCharacterSelect;
        scrollRectSnap.OnPanelSelect += OnCharacterPanelSelect;
        scrollRectSnap.OnDeselect += OnCharacterDeselect;

        this.scrollRectSnap_Character = scrollRectSnap;
    }

    void OnInitializedCharacterTableView()
    {
        for (int i = 0; i < this.scrollRectSnap_Character.items.Length; i++)
        {
            GameObject itemObject = this.scrollRectSnap_Character.items[i];

            PlayerData current = itemObject.GetComponent<PlayerData>();
            // Buttons start disabled, so only an item raised through OnSelect reacts to clicks and
            // calls PlayerData.Buy.
            itemObject.GetComponent<Button>().enabled = false;
            this.Lock(current);
            // Ownership here is checked by the GameObject's name rather than by
            // PlayerData.storeId.
            if (IStore.IsPurchased(itemObject.name) == true)
            {
                this.Unlock(current);
            }

            if (current.name == PurchaseManager.instance.GetLastPlayerName())
            {
                // Negating the item's local position moves the scroll panel so that this item sits
                // at the panel's origin.
                this.scrollRectSnap_Character.scrollPanel.transform.localPosition = -itemObject.transform.localPosition;
                current.SelectPlayer();
            }
        }
    }

    void OnCharacterPanelSelect()
    {

    }

    void OnCharacterSelect(GameObject item)
    {
        Button button = item.GetComponent<Button>();
        button.enabled = true;

        PlayerData current = item.GetComponent<PlayerData>();

        if (CharacterRotation.Instance != null)
        {
            CharacterRotation.Instance.characterTransform = current.characterView.transform;
        }

        // All holders are hidden first, so only the newly selected item shows its name and price.
        this.DeSelectAllPlayer();

        if (IStore.IsPurchased(item.name) == true)
        {
            current.SelectPlayer();
        }
        else
        {
            current.priceHolder.SetActive(true);
            current.CheckToShowWatchAd();
        }

        current.nameHolder.SetActive(true);
    }

    void OnCharacterDeselect(GameObject item)
    {
        PlayerData current = item.GetComponent<PlayerData>();

        // Only an item whose button was enabled by OnCharacterSelect is reset, and its model turns
        // back to zero rotation over 0.5 seconds.
        if (item.GetComponent<Button>().enabled == true)
        {
            item.GetComponent<Button>().enabled = false;
            Helper.instance.RotateTo(current.characterView, Vectors.v3_zero, 0.5f, null);
        }
    }

    private void Unlock(PlayerData info)
    {
        info.locker.SetActive(false);
    }

    private void Lock(PlayerData info)
    {
        info.locker.SetActive(true);
    }
}

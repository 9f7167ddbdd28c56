/*
 * Connects Soomla store events to the game's UI. On Start it subscribes its handlers and
 * initializes the store with IStoreCredits if that has not happened yet. Each handler hides or
 * shows the progress bar and opens a localized popup. The no-ads purchase and a successful restore
 * also remove ads and hide the remove-ad button. Restore handlers are attached separately, on
 * demand, through InitializeRestoreTransactionEvents, which IStore.Restore calls before starting a
 * restore.
 */
using Soomla.Store;
using System.Linq.Expressions;
using UnityEngine;

public class IStoreEvents : MonoBehaviour {
    /// <summary>
    /// This flag is static, so the restore handlers are added at most once, even across several
    /// instances or a recreated component.
    /// </summary>
    private static bool isRestoreTransactionInitialized = false;

    void Start() {
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;

        // Subscribing before Initialize lets OnSoomlaStoreInitialized catch the initialization
        // event. The check skips initializing again when another instance starts.
        if (!SoomlaStore.Initialized) {
            SoomlaStore.Initialize(new IStoreCredits());
        }
    }

    void OnDestroy() {
        // Removes the five handlers added in Start; the restore handlers stay attached.
        StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchaseStarted -= OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased -= OnItemPurchased;
        StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError -= OnUnexpectedStoreError;
    }

    public void InitializeRestoreTransactionEvents() {
        if (!isRestoreTransactionInitialized) {
            isRestoreTransactionInitialized = true;
            StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
        }
    }

    void OnSoomlaStoreInitialized() {
        // The ad manager is set up only after the store reports that it is initialized.
        AdExpert.instance.InitAdManager();
    }

    void OnItemPurchaseStarted(PurchasableVirtualItem pv) {
        // Only the no-ads purchase shows a progress bar when it starts; other purchases start
        // without one.
        if (pv.ID == IStoreIDS.REMOVE_AD) {
            Notification.Notify.ShowProgressBar(delegate(bool isShowing) { });
        }
    }

    void OnItemPurchased(PurchasableVirtualItem pv, string s) {
        // The bar is hidden on every completed purchase, whether or not one was shown for it.
        Notification.Notify.HideProgressBar();

        if (pv.ID == IStoreIDS.REMOVE_AD) {
            AdExpert.instance.RemoveAd();
            AnalyticsService.ReportEvent("ad_remove_purchased");
            // The purchase scene manager may be absent from the current scene, so its button is
            // updated only when an instance exists.
            if (PurchaseSceneManager.instance != null) {
                PurchaseSceneManager.instance.CheckToHideRemoveAdButton();
            }
            Notification.Notify.OpenPopUp(
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.removed_all_ad)),
                Notification.TYPE.SUCCESS
            );
        }
    }

    void OnRestoreTransactionsStarted() {
        Notification.Notify.ShowProgressBar(delegate(bool isShowing) { });
    }

    void OnMarketPurchaseCancelled(PurchasableVirtualItem pv) {
        // A cancelled purchase shows the same generic purchase error popup as an unexpected store
        // error.
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)),
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)),
            Notification.TYPE.ERROR
        );
    }

    void OnRestoreTransactionsFinished(bool success) {
        Notification.Notify.HideProgressBar();
        if (success) {
            Notification.Notify.OpenPopUp(
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.restored_all_items)),
                Notification.TYPE.SUCCESS
            );
            // After a successful restore, ad removal is rechecked from the restored inventory, and
            // the remove-ad button is hidden if that scene is loaded.
            AdExpert.CheckToRemoveAd();
            if (PurchaseSceneManager.instance != null) {
                PurchaseSceneManager.instance.CheckToHideRemoveAdButton();
            }
        }
        else {
            Notification.Notify.OpenPopUp(
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)),
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_restore_purchase)),
                Notification.TYPE.ERROR
            );
        }
    }

    void OnUnexpectedStoreError(int error) {
        Notification.Notify.HideProgressBar();
        // Every error code gets the same message; the code itself is not shown.
        Notification.Notify.OpenPopUp(
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)),
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)),
            Notification.TYPE.ERROR
        );
    }
}

/*
 * Static helpers over the Soomla store inventory that other scripts call to read balances, buy or
 * give items, and start a restore. A failed purchase call becomes a localized error popup instead
 * of an exception.
 */
using Notification;
using Soomla.Store;
using System;
using System.Linq.Expressions;
using UnityEngine;

public class IStore : MonoBehaviour {
    public static bool IsPurchased(string id) {
        if (!SoomlaStore.Initialized) return false;
        // An item counts as purchased only when its balance is exactly 1. Before the store is
        // initialized this returns false.
        return StoreInventory.GetItemBalance(id) == 1 ? true : false;
    }

    public static void Buy(string id) {
        try {
            StoreInventory.BuyItem(id);
        }
        catch (Exception) {
            // Hides any progress bar shown when the purchase started, then shows the generic
            // purchase error popup.
            Notification.Notify.HideProgressBar();
            Notification.Notify.OpenPopUp(
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)),
                Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)),
                Notification.TYPE.ERROR
            );
        }
    }

    public static void Give(string id, int amount) {
        StoreInventory.GiveItem(id, amount);
    }

    public static int GetBalance(string id) {
        try {
            return StoreInventory.GetItemBalance(id);
        }
        catch {
            return 0;
        }
    }

    public static void Restore() {
        // The restore handlers are added before the restore begins so that its start and finish
        // events reach them.
        Singleton<IStoreEvents>.Instance.InitializeRestoreTransactionEvents();
        SoomlaStore.RestoreTransactions();
    }
}

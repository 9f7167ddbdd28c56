using UnityEngine;

/// <summary>
/// Gives rubies, the "vc" currency, through the store.
/// </summary>
public class CurrencyManager : MonoBehaviour
{
    public static CurrencyManager instance;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    public void GiveVirtualCurrency(int amount)
    {
        IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, amount);
    }
}

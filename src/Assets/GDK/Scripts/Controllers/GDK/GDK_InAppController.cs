/*
 * Buys in-app products by their index in NPSettings' billing list and handles the billing plugin's
 * purchase and restore events. It keeps one instance across scenes, and it subscribes to the
 * events only while enabled. Both bought and restored transactions go through ProductPurchased,
 * which finds the product's index and maps it to an unlock. Unlocks set flags on
 * SaveData.Instance, tell whichever menu scene is open, and then save.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Buys and restores the in-app products of NPSettings' billing list and hands out what was bought:
/// 0 remove ads, 1 all levels, 2 all players, 3 everything; consumables go to the store.
/// </summary>
public class GDK_InAppController : MonoBehaviour
{
    public static GDK_InAppController Instance { get; private set; }

    void Awake()
    {
        // A later copy destroys itself, so the first instance stays the one that handles
        // purchases.
        if (Instance != null) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means events are handled only while the
        // component is enabled.
        NPBinding.Billing.DidFinishProductPurchaseEvent += OnDidFinishProductPurchase;
        NPBinding.Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }

    void OnDisable()
    {
        NPBinding.Billing.DidFinishProductPurchaseEvent -= OnDidFinishProductPurchase;
        NPBinding.Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    public void BuyInAppProduct(int index)
    {
        // The index selects from NPSettings.Billing.Products. An index outside the list throws.
        NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[index]);
    }

    public void RestorePurchases()
    {
        NPBinding.Billing.RestorePurchases();
    }

    void OnDidFinishProductPurchase(BillingTransaction transaction)
    {
        // Any state other than PURCHASED shows the transaction's error in a dialog.
        if (transaction.TransactionState == eBillingTransactionState.PURCHASED)
            ProductPurchased(transaction.ProductIdentifier);
        else
            NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", transaction.Error, "Ok");
    }

    void OnDidFinishRestoringPurchases(BillingTransaction[] transactions, string error)
    {
        // A restore with an error, or with no transactions, shows a dialog. Only RESTORED
        // transactions in the list are then granted.
        if (error != null)
            NPBinding.UI.ShowAlertDialogWithSingleButton("Restore Failed", error, "Ok");
        else if (transactions.Length == 0)
            NPBinding.UI.ShowAlertDialogWithSingleButton("Restore Purchases", "No purchases to restore.", "Ok");
        foreach (BillingTransaction transaction in transactions)
            if (transaction.TransactionState == eBillingTransactionState.RESTORED)
                ProductPurchased(transaction.ProductIdentifier);
    }

    void ProductPurchased(string identifier)
    {
        BillingProduct[] products = NPSettings.Billing.Products;
        // An identifier that is not in the product list is ignored.
        int index = Array.FindIndex(products, p => p.ProductIdentifier == identifier);
        if (index < 0)
            return;
        // A consumable goes to the store and returns before the index checks. So a consumable at
        // index 0 to 3 grants no unlock.
        if (products[index].IsConsumable)
        {
            GDK_StoreManager.Instance.CurrencyItemPurchased(identifier);
            return;
        }
        // Index 3 satisfies each of the three checks, so it removes ads and unlocks both levels
        // and players.
        if (index == 0 || index == 3)
            AdsManager.PermenantRemoveAds();
        if (index == 1 || index == 3)
            UnlockAllLevels();
        if (index == 2 || index == 3)
            UnlockAllPlayers();
        if (index == 3)
        {
            // Clears the save flag first, then lets the main menu react if it is open.
            SaveData.Instance.BuyAllInapps = false;
            GDK_MainMenu menu = FindObjectOfType<GDK_MainMenu>();
            if (menu != null)
                menu.BuyAllInapps();
        }
        // One save after all the flags for this product are set.
        GDK_SaveLoad.SaveProgress();
    }

    void UnlockAllLevels()
    {
        SaveData.Instance.AllLevelsLock = false;
        GDK_LevelSelection levelSelection = FindObjectOfType<GDK_LevelSelection>();
        if (levelSelection != null)
            levelSelection.UnlockAllLevels();
    }

    void UnlockAllPlayers()
    {
        // When the player selection scene is open, it handles the purchase. Otherwise the save
        // flag is set directly.
        GDK_PlayerSelection playerSelection = FindObjectOfType<GDK_PlayerSelection>();
        if (playerSelection != null)
            playerSelection.PlayerPurchased();
        else
            SaveData.Instance.AllPlayersUnlock = false;
    }
}

/*
 * Runs a single persistent store object that fills shop buttons from two inspector lists and
 * handles purchases. Virtual items are bought with saved coins in two steps: a button click checks
 * the balance and opens a confirmation dialog, the temp fields hold the chosen item, and the
 * Purchase reply deducts coins, saves and refreshes the coin label. Currency items are real-money
 * consumables: a click passes the item's billing index to the in-app controller, and
 * CurrencyItemPurchased, given a product identifier, credits coins and saves. An editor button
 * rebuilds the currency list from the native plugin's billing settings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Linq;
using VoxelBusters.NativePlugins;

public class GDK_StoreManager : MonoBehaviour
{
    #region Variables
    public static GDK_StoreManager Instance { get; private set; }
    //UI --------------
    [VerticalGroup("UI", PaddingTop = 5)]
    [FoldoutGroup("UI/UI References")]
    [SerializeField] GameObject StorePanel;
    [FoldoutGroup("UI/UI References")]
    [SerializeField] Text Coins;
    //Store-Manager- Virtual Variables --------------
    [VerticalGroup("StoreManager-Virtual", PaddingTop = 5)]
    [FoldoutGroup("StoreManager-Virtual/Virtual Items (In-Game currency)")]
    [SerializeField] List<VirtualItem> VirtualItems = new List<VirtualItem>();
    /// <summary>
    /// These fields carry the pending virtual purchase from the confirmation prompt to its dialog
    /// callback, so only one purchase can be pending at a time.
    /// </summary>
    int tempID; string tempIdentifer;
    CurrencyTypes tempCurrency;
    //Store-Manager- Currency Variables -------------
    [VerticalGroup("StoreManager-Currency", PaddingTop = 5)]
    [FoldoutGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)")]
    [SerializeField] List<CurrencyItem> CurrencyItems = new List<CurrencyItem>();
    #endregion
    #region UnityFunctions
    /// <summary>
    /// Index keeps each product's position in the full billing array, so products [A consumable, B
    /// non-consumable, C consumable] give items with Index 0 and 2. Rebuilding drops any Price,
    /// Icon, button and amount set by hand on the old entries.
    /// </summary>
    [FoldoutGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)")]
    [BoxGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)/Get Identifiers", false)]
    [Button("Get Currency Items from NPSettings", ButtonSizes.Medium), GUIColor(0.133f, 0.655f, 0.941f, 1f)]
    void GetIdentifiers()
    {
        VoxelBusters.NativePlugins.BillingProduct[] _billingProducts = VoxelBusters.NativePlugins.NPSettings.Billing.Products;
        if (CurrencyItems.Count > 0)
        {
            CurrencyItems.Clear();
            CurrencyItems.TrimExcess();
        }
        for (int i = 0; i < _billingProducts.Length; i++)
        {
            if (_billingProducts[i].IsConsumable == true)
            {
                CurrencyItems.Add(new CurrencyItem(_billingProducts[i].Name, i, _billingProducts[i].Description, _billingProducts[i].ProductIdentifier));
            }
        }
    }
    void Awake()
    {
        // A later copy destroys its whole GameObject, so only the first store survives scene loads
        // and runs InitializeStore. The coin label is refreshed two seconds later through Invoke
        // by method name.
        if (Instance != null) { DestroyImmediate(this.gameObject); }
        else { Instance = this; DontDestroyOnLoad(this.gameObject); InitializeStore(); Invoke("UpdateCoins", 2f); }
    }
    #endregion
    #region CustomFunctions

    /// <summary>
    /// Every item button needs children named Name, Price and Icon with Text or Image components.
    /// If one is missing, Find returns null and the call throws.
    /// </summary>
    void InitializeStore()
    {
        StorePanel.SetActive(false);
        for (int i = 0; i < VirtualItems.Count; i++)
        {
            VirtualItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = VirtualItems[i].Name;
            VirtualItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = VirtualItems[i].Price.ToString();
            VirtualItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = VirtualItems[i].Icon;
            // This copy of i gives each lambda its own index instead of the loop variable's final
            // value.
            int item_id = i;
            VirtualItems[i].ItemButton.onClick.AddListener(() => { QueuePurchaseVirtualItem(item_id); });
        }
        for (int i = 0; i < CurrencyItems.Count; i++)
        {
            CurrencyItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = CurrencyItems[i].Name;
            CurrencyItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = CurrencyItems[i].Price;
            CurrencyItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = CurrencyItems[i].Icon;
            // Currency buttons send the billing Index, not the list position, because that index
            // is what the in-app controller receives.
            int item_id = CurrencyItems[i].Index;
            CurrencyItems[i].ItemButton.onClick.AddListener(() => { PurchaseCurrencyItem(item_id); });
        }
    }
    /// <summary>
    /// The id is a position in VirtualItems and is not range-checked. Coins are not deducted here,
    /// only after the user confirms.
    /// </summary>
    public void QueuePurchaseVirtualItem(int id)
    {
        if (CurrencyCheck(VirtualItems[id].Price, VirtualItems[id].Currency))
        {
            tempID = id;
            ShowItemPurchasePrompt(VirtualItems[id].Name, VirtualItems[id].Price.ToString(), VirtualItems[id].Identifier, VirtualItems[id].Currency);
        }
        else
        {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You don't have enough " + VirtualItems[id].Currency.ToString() + ".", "Ok", null);
        }
    }

    /// <summary>
    /// Runs only after the Purchase button is pressed. A null tempIdentifer means the prompt was
    /// cancelled. The balance was checked when the prompt opened and is not checked again here.
    /// </summary>
    void PurchaseVirtualItem()
    {         
        if (tempIdentifer != null)
        {
            switch (tempCurrency)
            {
                case CurrencyTypes.Coin: SaveData.Instance.Coins -= VirtualItems[tempID].Price; break;
            }

            // Item effects are chosen by identifier. Only onehundred_bullets has a case, and it
            // only logs.
            switch (tempIdentifer)
            {
                case "onehundred_bullets":
                    Debug.Log("One Hundred Bullets");
                    break;
            }
            if (GameManager.Instance.IsSFXControllerAvailable()) { GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased); }
            GDK_SaveLoad.SaveProgress();
            NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", VirtualItems[tempID].Name + " Added to Your Inventory !", "Ok", null);           
            UpdateCoins();
        }        
    }
    /// <summary>
    /// First throws InvalidOperationException if no item has this identifier. Only the Coin type is
    /// credited: a balance of 50 with AmountToGive 100 becomes 150.
    /// </summary>
    public void CurrencyItemPurchased(string item_identifier)
    {        
        CurrencyItem item = CurrencyItems.First(c => c.Identifier == item_identifier);
        switch (item.CurrencyType)
        {
            case CurrencyTypes.Coin: SaveData.Instance.Coins += item.AmountToGive; break;
        }
        GDK_SaveLoad.SaveProgress();
        NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", item.DisplayMessage, "Ok", null);
        if (GameManager.Instance.IsSFXControllerAvailable()) { GDK_SFXController.Instance.PlaySingleSFX(SoundType.CurrencyItemPurchase); }
        UpdateCoins();
        tempID = 0;
    }

    void PurchaseCurrencyItem(int ID)
    {
       // The index is stored before the request goes to the in-app controller.
       tempID = ID;
       GDK_InAppController.Instance.BuyInAppProduct(ID);
    }

    void ShowItemPurchasePrompt(string itemName, string itemPrice, string identifier,CurrencyTypes currency)
    {
        // Identifier and currency are stored for PurchaseVirtualItem, which runs later from the
        // dialog callback.
        tempIdentifer = identifier;
        tempCurrency = currency;
        string title = "Confirm your purchase";
        string body = "Do you want to buy " + itemName + " for " + itemPrice + " " + currency.ToString() + "?";
        string[] buttons = { "Purchase", "Cancel" };
        NPBinding.UI.ShowAlertDialogWithMultipleButtons(title, body, buttons, ConfirmItemPurchase);
    }

    void ConfirmItemPurchase(string _buttonPressed)
    {
        // The labels must match the button strings set in ShowItemPurchasePrompt exactly. Any
        // other reply leaves the pending state unchanged.
        if (_buttonPressed == "Purchase") { PurchaseVirtualItem(); }
        else if (_buttonPressed == "Cancel") { tempID = 0; tempIdentifer = null; }
    }

    void UpdateCoins()
    {
        Coins.text = SaveData.Instance.Coins.ToString();
    }
    /// <summary>
    /// Only Coin is handled, so any other currency returns false and its items can never be bought.
    /// With 30 coins, a price of 30 passes and a price of 31 fails.
    /// </summary>
    bool CurrencyCheck(int amount, CurrencyTypes currency)
    {
        switch (currency)
        {
            case CurrencyTypes.Coin:
                if (SaveData.Instance.Coins >= amount)
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }
        return false;
    }
    /// <summary>
    /// StopTime freezes the game by setting timeScale to 0. CloseStore always sets it back to 1,
    /// even if the store was opened without pausing.
    /// </summary>
    public void OpenStore(bool StopTime = false)
    {
        UpdateCoins();
        StorePanel.SetActive(true);
        ButtonPressed(); if (StopTime) { Time.timeScale = 0; }
    }
    public void CloseStore()
    {
        UpdateCoins();
        StorePanel.SetActive(false);
        Time.timeScale = 1;
        ButtonPressed();
    }
    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable()) { GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed); }
    }
    #endregion
    #region CustomClasses
    /// <summary>
    /// A shop item priced in in-game currency. Its Identifier picks the effect in
    /// PurchaseVirtualItem.
    /// </summary>
    [System.Serializable]
    public class VirtualItem
    {
        public string Name;
        [MultiLineProperty(3)]
        public string Description;
        public string Identifier;
        public CurrencyTypes Currency;
        public int Price;
        public Sprite Icon;
        public Button ItemButton;
    }

    /// <summary>
    /// A real-money consumable: Index is its position in the billing products, Price is display
    /// text only, and AmountToGive is credited on purchase.
    /// </summary>
    [System.Serializable]
    public class CurrencyItem
    {
        public string Name;
        [ReadOnly]
        public int Index;
        [MultiLineProperty(3)]
        public string DisplayMessage;
        public string Identifier;
        public string Price;
        public CurrencyTypes CurrencyType;
        public int AmountToGive;
        public Sprite Icon;
        public Button ItemButton;
        /// <summary>
        /// Sets only the fields read from the billing product. The rest are filled in the
        /// inspector.
        /// </summary>
        public CurrencyItem(string name, int index, string description, string identifier)
        {
            this.Name = name;
            this.Index = index;
            this.DisplayMessage = description;
            this.Identifier = identifier;
        }
    }
    #endregion
}

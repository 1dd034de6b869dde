// Stand-in for VoxelBusters' Cross Platform Native Plugins: the device's dialogs, share sheet and review prompt print to the console and wait for the host; the store never takes payment unless a test says so.
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public static class NPBinding
{
    public static NativeUI UI { get; } = new NativeUI();
    public static Sharing Sharing { get; } = new Sharing();
    public static VoxelBusters.NativePlugins.Utility Utility { get; } = new VoxelBusters.NativePlugins.Utility();
    public static Billing Billing { get; } = new Billing();
}

namespace VoxelBusters.NativePlugins.UI
{
    public delegate void AlertDialogCompletion(string _buttonPressed);

    public class NativeUI
    {
        string[] openButtons;
        Action<string> onPressed;

        // The buttons of the dialog now open, or null when none is.
        public string[] OpenButtons
        {
            get { return openButtons == null ? null : (string[])openButtons.Clone(); }
        }

        public void ShowAlertDialogWithSingleButton(string _title, string _message, string _button, AlertDialogCompletion _onCompletion = null)
        {
            ShowAlertDialogWithMultipleButtons(_title, _message, new string[] { _button }, _onCompletion);
        }

        public void ShowAlertDialogWithMultipleButtons(string _title, string _message, string[] _buttons, AlertDialogCompletion _onCompletion)
        {
            Open("[stand-in dialog] " + _title + ": " + _message, _buttons, button =>
            {
                if (_onCompletion != null)
                {
                    _onCompletion(button);
                }
            });
        }

        // Where an iPad's popover points; there is no popover here.
        public void SetPopoverPointAtLastTouchPosition()
        {
        }

        // The host presses a button of the open dialog: it closes, then its callback gets the button's name.
        public bool Press(string button)
        {
            if (openButtons == null || Array.IndexOf(openButtons, button) < 0)
            {
                return false;
            }
            Action<string> pressed = onPressed;
            openButtons = null;
            onPressed = null;
            pressed(button);
            return true;
        }

        // Opens a dialog (replacing the one open) and prints it on one line.
        internal void Open(string text, string[] buttons, Action<string> pressed)
        {
            openButtons = (string[])(buttons ?? new string[0]).Clone();
            onPressed = pressed;
            string line = text.Replace("\r", "").Replace("\n", " ");
            foreach (string button in openButtons)
            {
                line += " [" + button + "]";
            }
            Debug.Log(line);
        }
    }
}

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult { CLOSED, CANCELLED }

    public delegate void SharingCompletion(eShareResult _result);

    public class ShareSheet
    {
        public string Text { get; set; }
        public string URL { get; set; }
    }

    public class Sharing
    {
        // The share sheet waits like a dialog (NPBinding.UI) with the buttons "CLOSED" and "CANCELLED".
        public void ShowView(ShareSheet _shareView, SharingCompletion _onCompletion)
        {
            string[] buttons = { eShareResult.CLOSED.ToString(), eShareResult.CANCELLED.ToString() };
            NPBinding.UI.Open("[stand-in share sheet] " + _shareView.Text + " " + _shareView.URL, buttons, button =>
            {
                if (_onCompletion != null)
                {
                    _onCompletion((eShareResult)Enum.Parse(typeof(eShareResult), button));
                }
            });
        }
    }

    public class RateMyApp
    {
        public void AskForReviewNow()
        {
            Debug.Log("[stand-in review prompt] the store's review prompt is shown");
        }
    }

    public class Utility
    {
        public RateMyApp RateMyApp { get; } = new RateMyApp();
    }

    [Serializable]
    public class BillingProduct
    {
        public string Name;
        public string Description;
        public string ProductIdentifier;
        public string Price;
        public bool IsConsumable;
    }

    [Serializable]
    public class BillingSettings
    {
        public BillingProduct[] Products;
    }

    // The plugin's settings asset; the game ships it as Resources/NPSettings.
    public class NPSettings : ScriptableObject
    {
        public BillingSettings BillingSettings;

        public static BillingSettings Billing
        {
            get
            {
                NPSettings settings = Resources.Load("NPSettings") as NPSettings;
                if (settings == null)
                {
                    Debug.LogError("NPSettings: the settings asset Resources/NPSettings is missing.");
                    return null;
                }
                return settings.BillingSettings;
            }
        }
    }

    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public string Error { get; set; }
    }

    public delegate void ProductPurchaseCompletion(BillingTransaction _transaction);

    public delegate void RestorePurchasesCompletion(BillingTransaction[] _transactions, string _error);

    public class Billing
    {
        bool pays;
        readonly List<string> owned = new List<string>();

        public event ProductPurchaseCompletion DidFinishProductPurchaseEvent;
        public event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        // Only a test's own call makes the store take payment; otherwise every purchase goes unpaid.
        public void PayForTesting(bool pays)
        {
            this.pays = pays;
        }

        public void BuyProduct(BillingProduct _product)
        {
            string id = _product == null ? null : _product.ProductIdentifier;
            var transaction = new BillingTransaction { ProductIdentifier = id };
            // Decides at once and fires DidFinishProductPurchaseEvent before BuyProduct returns,
            // with no payment sheet; the plugin's real Billing reports the store's result later,
            // after the user goes through the store's purchase flow.
            if (pays && _product != null)
            {
                Debug.Log("[stand-in store] payment sheet shown for " + id + " (" + _product.Price + "): paid for testing");
                transaction.TransactionState = eBillingTransactionState.PURCHASED;
                if (!_product.IsConsumable && !owned.Contains(id))
                {
                    owned.Add(id);
                }
            }
            else
            {
                Debug.Log("[stand-in store] payment sheet shown for " + id + (_product == null ? "" : " (" + _product.Price + ")") + ": not paid");
                transaction.TransactionState = eBillingTransactionState.FAILED;
                transaction.Error = "The payment for " + id + " was not made.";
            }
            DidFinishProductPurchaseEvent?.Invoke(transaction);
        }

        public void RestorePurchases()
        {
            var transactions = new List<BillingTransaction>();
            // Lists only non-consumables bought through this object while paying was on, and none
            // when paying is off, whereas a real store restores what the user's store account
            // owns.
            if (pays)
            {
                foreach (string id in owned)
                {
                    transactions.Add(new BillingTransaction { ProductIdentifier = id, TransactionState = eBillingTransactionState.RESTORED });
                }
            }
            Debug.Log("[stand-in store] restoring purchases: " + transactions.Count + " owned");
            DidFinishRestoringPurchasesEvent?.Invoke(transactions.ToArray(), null);
        }
    }
}

// Stand-in for the Soomla Store billing plugin, written here from InAppManager's calls (it is not
// Soomla's code). There is no app store: a purchase is never paid, so no balance changes, and a
// restore finds nothing bought. Only a test's own GiveItem adds to a balance.
using System;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
    }

    public class VirtualGood
    {
        public string ItemId;
        internal int balance;

        public VirtualGood(string itemId)
        {
            ItemId = itemId;
        }

        public int GetBalance()
        {
            return balance;
        }
    }

    public static class StoreInfo
    {
        public static VirtualGood[] Goods;
    }

    public static class StoreEvents
    {
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action OnSoomlaStoreInitialized;
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Goods = storeAssets.GetGoods();
            if (StoreEvents.OnSoomlaStoreInitialized != null)
                StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void RestoreTransactions()
        {
            Debug.Log("Store: nothing bought to restore");
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Debug.Log("Store: " + itemId + " not paid, nothing bought");
        }

        /// <summary>
        /// Adds to a good's balance, as a completed purchase would; called only by tests.
        /// </summary>
        public static void GiveItem(string itemId, int amount)
        {
            foreach (VirtualGood good in StoreInfo.Goods)
                if (good.ItemId == itemId)
                {
                    good.balance += amount;
                    if (StoreEvents.OnGoodBalanceChanged != null)
                        StoreEvents.OnGoodBalanceChanged(good, good.balance, amount);
                }
        }
    }
}

using AlleTro;
using System;
using UnityEngine;

namespace Purchases
{
    /// <summary>
    /// An item of the catalogue, sold for real money in the store or for coins in the game.
    /// </summary>
    [Serializable]
    public abstract class PurchaseInfo
    {
        [SerializeField]
        private string id;
        [SerializeField]
        private bool realMoney;
        [SerializeField]
        private string defaultPriceText;
        [SerializeField]
        private int coinsPrice;
        public string Id { get { return id; } }
        public string PriceText { get; private set; }
        public bool Unlocked { get; private set; }

        /// <summary>
        /// Only real-money items ask the store; coin items show their coin price either way.
        /// </summary>
        public void SetPriceText(bool useDefaultPriceTextForRealMoneyPurchases)
        {
            if (!realMoney)
            {
                PriceText = coinsPrice.ToString();
            }
            else if (useDefaultPriceTextForRealMoneyPurchases)
            {
                PriceText = defaultPriceText;
            }
            else
            {
                PriceText = Bridge.getProductLocalizedPrice(id);
            }
        }

        public void Unlock(int index, bool saveGameData, bool logAnalytics)
        {
            Unlocked = true;
            if (saveGameData)
            {
                SaveUnlocked(true, index);
                GameData.SaveToDisk();
            }
            if (logAnalytics)
            {
                Debug.Log("Analytics: Unlocked " + id);
            }
        }

        public void Refund(int index)
        {
            Unlocked = false;
            SaveUnlocked(false, index);
            GameData.SaveToDisk();
        }

        protected abstract void SaveUnlocked(bool unlocked, int index);
    }
}

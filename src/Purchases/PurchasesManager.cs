/*
 * Holds the catalogue of purchasable characters, vehicles and packs in one ScriptableObject, which
 * is loaded lazily from Resources and shared through Instance. Unlock and refund calls turn an id
 * or array index into an entry and hand the work to that entry's Unlock or Refund. Unlocks then
 * raise the matching unlock event. The no-ads and double-coins toggles set the live GameController
 * flag, store it in GameData and then write GameData to disk. Price loading sets each entry's
 * price text, using default text for real-money items while the store is not both loaded and
 * connected.
 */
using AlleTro;
using Parse;
using UnityEngine;
using System;

namespace Purchases
{
    [CreateAssetMenu(fileName = "Purchases Manager", menuName= "Runner/Create Purchases Manager", order = 3)]
    public class PurchasesManager : ScriptableObject
    {
        [SerializeField]
        private CharacterData[] characters;
        [SerializeField]
        private VehicleData[] vehicles;
        [SerializeField]
        private Pack[] packs;
        [SerializeField]
        private Pack[] coinPacks;
        [SerializeField]
        private Pack[] buckPacks;
        /// <summary>
        /// These getters return the serialized arrays themselves, so changing an element through
        /// them changes the shared asset's data.
        /// </summary>
        public CharacterData[] Characters { get { return characters; }}
        public VehicleData[] Vehicles { get { return vehicles; }}
        public Pack[] Packs { get { return packs; }}
        public Pack[] CoinPacks { get { return coinPacks; } }
        public Pack[] BuckPacks { get { return buckPacks; } }

        private static PurchasesManager instance;
        public static PurchasesManager Instance
        {
            get
            {
                // The asset is cached after the first successful load. If no asset named
                // "Purchases Manager" sits under a Resources folder, Resources.Load returns null
                // and the load is tried again on every access.
                if(instance == null)
                {
                    instance = Resources.Load<PurchasesManager>("Purchases Manager");
                }
                return instance;
            }
        }

        /// <summary>
        /// Both events start as empty delegates, so the unlock methods can invoke them without a
        /// null check; subscribers attach with +=.
        /// </summary>
        public System.Action OnVehicleUnlocked = () => { };
        public System.Action OnCharacterUnlocked = () => { };

        #region Public methods
        /// <summary>
        /// Records the box as unlocked in GameData, then unlocks the vehicle at the same index with
        /// analytics and saving both off.
        /// </summary>
        public void UnlockCarBox(int index)
        {
            GameData.SaveUnlockCarBox(true, index);
            this.UnlockVehicle(index, false, false);
        }

        public void UnlockSkinBox(int index)
        {
            GameData.SaveUnlockSkinBox(true, index);
            this.UnlockCharacter(index, false, false);
        }

        /// <summary>
        /// Passes saveGameData as false for every vehicle and forwards the analytics flag as given;
        /// OnVehicleUnlocked fires once per vehicle.
        /// </summary>
        public void UnlockAllVehicles(bool logAnalytics = true)
        {
            for(int i = 0; i < vehicles.Length; i++)
            {
                UnlockVehicle(i, logAnalytics, false);
            }
        }

        /// <summary>
        /// An unknown id gives -1 from GetVehicleIndex and is skipped without any exception, so no
        /// event fires.
        /// </summary>
        public void UnlockVehicle(string id,  bool logAnalytics = true, bool saveGameData = true)
        {
            int index = GetVehicleIndex(id);
            if (index >= 0 && index < vehicles.Length)
            {
                UnlockVehicle(index, logAnalytics, saveGameData);
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose Id equals id by string value, or null
        /// when none matches.
        /// </summary>
        public VehicleData GetVehicleById(string id)
        {
            int i = 0;
            while (i < vehicles.Length && id != vehicles[i].Id)
            {
                i++;
            }

            return i < vehicles.Length ? vehicles[i] : null;
        }

        /// <summary>
        /// Same scan as GetVehicleById but returns the position, for example 2 for the third entry,
        /// or -1 when absent; the id-based unlock treats -1 as not found.
        /// </summary>
        public int GetVehicleIndex(string vehicleId)
        {
            int i = 0;
            while (i < vehicles.Length && vehicleId != vehicles[i].Id)
            {
                i++;
            }

            return i < vehicles.Length ? i : -1;
        }

        public CharacterData GetCharacterById(string id)
        {
            int i = 0;
            while (i < characters.Length && id != characters[i].Id)
            {
                i++;
            }

            return i < characters.Length ? characters[i] : null;
        }

        /// <summary>
        /// Mirrors GetVehicleIndex for characters, with -1 meaning not found.
        /// </summary>
        public int GetCharacterIndex(string characterId)
        {
            int i = 0;
            while (i < characters.Length && characterId != characters[i].Id)
            {
                i++;
            }

            return i < characters.Length ? i : -1;
        }

        /// <summary>
        /// There is no bounds check here: an index outside 0 to vehicles.Length - 1 throws
        /// IndexOutOfRangeException before the event fires. Unlock receives its arguments in the
        /// order index, saveGameData, logAnalytics.
        /// </summary>
        public void UnlockVehicle(int index,  bool logAnalytics = true, bool saveGameData = true)
        {
            vehicles[index].Unlock(index, saveGameData, logAnalytics);
            this.OnVehicleUnlocked();
        }

        public void UnlockAllCharacters(bool logAnalytics = true)
        {
            for(int i = 0; i < characters.Length; i++)
            {
                UnlockCharacter(i, logAnalytics, false);
            }
        }

        public void UnlockCharacter(string id, bool logAnalytics = true, bool saveGameData = true)
        {
            int index = this.GetCharacterIndex(id);
            if(index >= 0 && index < this.characters.Length)
            {
                this.UnlockCharacter(index, logAnalytics, saveGameData);
            }
        }

        /// <summary>
        /// Same contract as the vehicle overload: an out-of-range index throws, and
        /// OnCharacterUnlocked fires only after the entry's Unlock returns.
        /// </summary>
        public void UnlockCharacter(int index, bool logAnalytics = true, bool saveGameData = true)
        {
            characters[index].Unlock(index, saveGameData, logAnalytics);
            this.OnCharacterUnlocked();
        }

        /// <summary>
        /// Only forwards to the entry's Refund; no unlock event is raised and GameData is not
        /// written here.
        /// </summary>
        public void RefundVehicle(int index)
        {
            vehicles[index].Refund(index);
        }
                          
        public void RefundCharacter(int index)
        {
            characters[index].Refund(index);
        }

        /// <summary>
        /// Sets the live flag first so the running session changes at once, then stores it in
        /// GameData and calls SaveToDisk; the other three toggles follow the same order.
        /// </summary>
        public void BuyNoAds()
        {
            GameController.instace.noAds = true;
            GameData.SaveNoAds(true);
            GameData.SaveToDisk();
        }

        public void RefundNoAds()
        {
            GameController.instace.noAds = false;
            GameData.SaveNoAds(false);
            GameData.SaveToDisk();
        }

        public void BuyCoinsx2()
        {
            GameController.instace.coinsx2 = true;
            GameData.SaveCoinsx2(true);
            GameData.SaveToDisk();
        }

        public void RefundCoinsx2()
        {
            GameController.instace.coinsx2 = false;
            GameData.SaveCoinsx2(false);
            GameData.SaveToDisk();
        }

        /// <summary>
        /// Searches only packs, so ids that exist only in coinPacks or buckPacks return null.
        /// </summary>
        public Pack GetPackWithId(string id)
        {
            int i = 0;
            while(i < this.packs.Length && this.packs[i].Id != id)
            {
                i++;
            }

            return i < this.packs.Length ? this.packs[i] : null;
        }
        #endregion

        public void LoadVehiclePrices()
        {
            loadPurchasePrices(vehicles);
        }
        public void LoadCharacterPrices()
        {
            loadPurchasePrices(characters);
        }
        /// <summary>
        /// When the store is loaded and connected, entries get SetPriceText(false). Otherwise
        /// loadStore is requested and the text is set straight away with true, without waiting for
        /// the load to finish.
        /// </summary>
        private void loadPurchasePrices(PurchaseInfo[] purchases)
        {
            if (Bridge.IsStoreLoaded && Bridge.IsConnected)
            {
                setPurchasesPriceText(purchases, false);
            }
            else
            {
                Bridge.loadStore();
                setPurchasesPriceText(purchases, true);
            }
        }

        private void setPurchasesPriceText(PurchaseInfo[] purchases, bool useDefaultPriceTextForRealMoneyPurchases)
        {
            for (int i = 0; i < purchases.Length; i++)
            {
                purchases[i].SetPriceText(useDefaultPriceTextForRealMoneyPurchases);
            }
        }
    }
}

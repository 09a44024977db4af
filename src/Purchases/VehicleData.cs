/*
 * Stores a vehicle's unlocked flag under GameData's "vehicle" + index key.
 */
namespace Purchases
{
    [System.Serializable]
    public class VehicleData : PurchaseInfo
    {
        protected override void SaveUnlocked(bool unlocked, int index)
        {
            GameData.SaveUnlockVehicle(unlocked, index);
        }
    }
}

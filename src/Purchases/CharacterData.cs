/*
 * Stores a character's unlocked flag under GameData's "character" + index key.
 */
namespace Purchases
{
    [System.Serializable]
    public class CharacterData : PurchaseInfo
    {
        protected override void SaveUnlocked(bool unlocked, int index)
        {
            GameData.SaveUnlockCharacter(unlocked, index);
        }
    }
}

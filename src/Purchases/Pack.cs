/*
 * A serializable record of one store product id and the item counts it grants. The private fields
 * are marked SerializeField so a serializer can fill them. They are exposed only through read-only
 * getters.
 */
using UnityEngine;

namespace Purchases
{
    /// <summary>
    /// A store pack and what it gives.
    /// </summary>
    [System.Serializable]
    public class Pack
    {
        [SerializeField]
        private string id;
        [SerializeField]
        private int impulsesAmount;
        [SerializeField]
        private int shieldsAmount;
        [SerializeField]
        private int multipliersAmount;
        [SerializeField]
        private int bucksAmount;
        [SerializeField]
        private int coinsAmount;
        public string Id { get { return id; } }
        public int ImpulsesAmount { get { return impulsesAmount; } }
        public int ShieldsAmount { get { return shieldsAmount; } }
        public int MultipliersAmount { get { return multipliersAmount; } }
        public int BucksAmount { get { return bucksAmount; } }
        public int CoinsAmount { get { return coinsAmount; } }
    }
}

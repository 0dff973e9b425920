/*
 * Maps each inventory type to its icon sprite through a list of Detail entries.
 */
using Belderix.Enum;
using System.Collections.Generic;
using UnityEngine;

namespace Belderix.Inventory
{
    [System.Serializable]
    public class InventoryDetail
    {
        public List<Detail> details = new List<Detail>();

        /// <summary>
        /// List.Find gives the first Detail of that type, or null when none matches.
        /// </summary>
        public Detail getCurrentDetail(InventoryType type)
        {
            return details.Find(x => x.type == type);
        }

        [System.Serializable]
        public class Detail
        {
            public InventoryType type;
            public Sprite ivSprite;
        }
    }
}

/*
 * Marks a pickup with its item list and model type; SetPickUpItem keeps the caller's list object,
 * so later changes to it show here.
 */
using Belderix.Enum;
using System.Collections.Generic;
using UnityEngine;

namespace Belderix.Inventory
{
    public class PickUpItem : MonoBehaviour
    {
        public enum ModelType { None }

        public List<InventoryType> items;
        public ModelType modelType;

        public void SetPickUpItem(List<InventoryType> itemsList, ModelType type)
        {
            items = itemsList;
            modelType = type;
        }
    }
}

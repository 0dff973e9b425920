/*
 * Supplies identities and shared helpers for matches. Each read of getRandomInfo builds a fresh
 * Info with an unused name from the fixed list and a random flag. ShowKill updates the killer's
 * and victim's Info objects and sends a kill-feed entry to the gameplay UI, while the
 * GetPickUpItem overloads spawn pickup prefabs. Info objects are passed around by reference, so
 * the kills and deaths recorded here are the ones GameEnd later reads.
 */
using Belderix.Enum;
using Belderix.Inventory;
using System.Collections.Generic;
using UnityEngine;

namespace Belderix
{
    public class CharacterDB : MonoBehaviour
    {
        [SerializeField] private List<Sprite> flags;
        string[] namesList = new string[]
        {
            "eNemYx","PePperoni22","suspekt28","gabby14","konkXx95","pHOnY32","sleezzX93","wasteBASKET7","tARGET32","xxXXXx94","geldiing2","STORK420","TOUCANxx","spaRRow2","oXx","badg3r","oyst3r93","h0und8xxx",
            "doV3","sh4rk","r4v3n","din0s4ur","go0s3","li0nXXx","tuckerxOxo","mimi","sophieee","h4rleyyy","sim0n","s4lem87","soCKx","MINKA54","naLA92","lafaYYette90","loki","chilliiZ","precious1","koda"
            ,"rocc00","prince55","aurora034","spence085","m0LLiee23","coDy","bandi2","brunswick232","tobiie","sasss101","rubben3","hollieee574"
        };
        /// <summary>
        /// Names this instance has already handed out; getRandomName keeps redrawing while its
        /// candidate is in this list.
        /// </summary>
        List<string> currentNameList = new List<string>();
        [SerializeField] private PickUpItem pickUpItemPrefab;
        /// <summary>
        /// Each read uses up a name, so read it once per character.
        /// </summary>
        public Info getRandomInfo
        {
            get
            {
                return new Info()
                {
                    name = getRandomName(),
                    flag = getRandomFlag(),
                    Kill = 0,
                };
            }
        }
        [System.Serializable]
        public class Info
        {
            public string name;
            public Sprite flag;
            public int Kill;
            public bool IsDied;
        }

        [System.Serializable]
        public class Damage
        {
            public float value;
            public Info info;
            public Enum.InventoryType weapon;
            public BattleRoyal.AI enemy;
        }

        public void ShowKill(Info killer, Info killed, InventoryType _weapon)
        {
            // Changes the shared Info objects, so the killer's count and the victim's IsDied are
            // seen by every holder, the end screen included.
            killer.Kill++;
            killed.IsDied = true;
            GameController.Instance.gameplayUI.ShowPVPKilled(new BattleRoyal.pvpKilled.Data()
            {
                killed = killed.name,
                killedFlag = killed.flag,
                weapon = Generic.Instance.ivDetail.getCurrentDetail(_weapon).ivSprite,
                killer = killer.name,
                killerFlag = killer.flag,
            });
        }

        string getRandomName()
        {
            // Starts from the first entry, so the first call returns it without drawing; later
            // calls draw until an unused name comes up.
            string tempName = namesList[0];
            while (currentNameList.Contains(tempName))
                tempName = namesList[Random.Range(0, namesList.Length)];
            currentNameList.Add(tempName);
            return tempName;
        }

        Sprite getRandomFlag()
        {
            // The int overload of Random.Range leaves out its maximum, so any index from 0 to
            // Count - 1 can come up.
            return flags[Random.Range(0, flags.Count)];
        }

        public PickUpItem GetPickUpItem(Vector3 WorldPosition)
        {
            // Spawns at the prefab's own rotation; the second overload also loads the given item
            // types with ModelType.None.
            return Instantiate(pickUpItemPrefab, WorldPosition, pickUpItemPrefab.transform.rotation);
        }
        public PickUpItem GetPickUpItem(Vector3 WorldPosition, List<InventoryType> itemsList)
        {
            PickUpItem tmpObj = Instantiate(pickUpItemPrefab, WorldPosition, pickUpItemPrefab.transform.rotation);
            tmpObj.SetPickUpItem(itemsList, PickUpItem.ModelType.None);
            return tmpObj;
        }
    }
}

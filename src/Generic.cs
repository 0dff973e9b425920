/*
 * Holds shared game state on scripts whose Awake stores the newest object in a static Instance:
 * the player's info, a BattleMission count, the selected mission's Cash and Xp rewards, inventory
 * icons, and Cash and Xp totals.
 */
using Belderix.Inventory;
using UnityEngine;

namespace Belderix
{
    public class Generic : MonoBehaviour
    {
        public static Generic Instance;
        public GameData gameData = new GameData();
        public InventoryDetail ivDetail = new InventoryDetail();
        public int Cash, Xp;

        void Awake()
        {
            Instance = this;
        }
    }

    [System.Serializable]
    public class GameData
    {
        public CharacterDB.Info playerInfo;
        public int BattleMission;
        public Mission SelectedMission = new Mission();

        [System.Serializable]
        public class Mission
        {
            public int Cash, Xp;
        }
    }
}

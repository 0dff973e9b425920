using Belderix.BattleRoyal;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belderix
{
    public class GameController : MonoBehaviour
    {
        public static GameController Instance;
        public bool IsAlertEnemy;
        public CharacterDB.Info Info;
        public List<CharacterDB.Info> Info_AI = new List<CharacterDB.Info>();
        public GameplayUI gameplayUI;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Adds the player's Info once and orders the list by kills, most first; ties keep their order.
        /// </summary>
        public void SortListByKill()
        {
            if (!Info_AI.Contains(Info)) Info_AI.Add(Info);
            Info_AI = Info_AI.OrderByDescending(x => x.Kill).ToList();
        }

        public int GetRankByKill(string name)
        {
            return Info_AI.FindIndex(x => x.name == name) + 1;
        }
    }
}

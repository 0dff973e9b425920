/*
 * Forwards kill-feed data to the serialized pvpKilled component, whose Show displays it.
 */
using UnityEngine;

namespace Belderix.BattleRoyal
{
    public class GameplayUI : MonoBehaviour
    {
        [SerializeField] pvpKilled pvpKilled;

        public void ShowPVPKilled(pvpKilled.Data data)
        {
            pvpKilled.Show(data);
        }
    }
}

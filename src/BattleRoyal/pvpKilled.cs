/*
 * Fills one kill-feed row: Show copies the killer's and victim's names and flags, plus the weapon
 * icon, from a Data object into the row's text and image fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.BattleRoyal
{
    public class pvpKilled : MonoBehaviour
    {
        [SerializeField] Text killer, killed;
        [SerializeField] Image killerFlag, killedFlag,weapon;
        public void Show(Data tempData)
        {
            killer.text = tempData.killer;
            killed.text = tempData.killed;
            killerFlag.sprite = tempData.killerFlag;
            killedFlag.sprite = tempData.killedFlag;
            weapon.sprite = tempData.weapon;         
        }
        /// <summary>
        /// Built by CharacterDB.ShowKill for each kill and passed on to Show.
        /// </summary>
        public class Data
        {
            public string killer;
            public Sprite killerFlag;
            public Sprite weapon;
            public string killed;
            public Sprite killedFlag;
        }
    }
}

/*
 * Fills an end-of-game player panel in Unity UI from a serializable Detail record, copying its
 * flag sprite, name, status and zero-padded numbers into the referenced Image and Text components.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.BattleRoyal
{
    public class GameEndPlayer : MonoBehaviour
    {
        [SerializeField] private Image Flag = null;
        [SerializeField] private Text Name = null;
        [SerializeField] private Text Kill = null;
        [SerializeField] private Text Rank = null;
        [SerializeField] private Text Score = null;
        [SerializeField] private Text Status = null;
        [SerializeField] private Text titleName = null;
        [SerializeField] private Text titleNo = null;
        [System.Serializable]
        public class Detail
        {
            public Sprite flag;
            public string name;
            public string status;
            public int kill;
            public int rank;
            public int score;
        }

        public void ShowDetail(Detail detail)
        {
            Flag.sprite = detail.flag;
            Name.text = detail.name;
            // The "00" format pads to at least two digits: 7 becomes "07", while 123 stays "123".
            Kill.text = detail.kill.ToString("00");
            Rank.text = detail.rank.ToString("00");
            Score.text = detail.score.ToString("00");
            Status.text = detail.status;

            // Name and rank also go into the title texts.
            titleName.text = detail.name;
            // Rank 3 shows as "# 03".
            titleNo.text = "# " + detail.rank.ToString("00");
        }
    }
}

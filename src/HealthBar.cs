/*
 * SetDetail copies a character's flag and name from CharacterDB.Info into the bar's icon and
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belderix
{
    public class HealthBar : MonoBehaviour
    {
        [SerializeField] Text nameText, healthText;
        [SerializeField] Image healthFiller,flagIcon;
        public void SetDetail(CharacterDB.Info info)
        {
            flagIcon.sprite = info.flag;
            nameText.text = info.name;
        }
    }
}

/*
 * Declares the AI script type, which has no fields or methods of its own.
 */
using UnityEngine;

namespace Belderix.BattleRoyal
{
    public class AI : MonoBehaviour
    {
    }
}

/*
 * Lists the six item kinds: four weapons, then Ammo and MedKit.
 */
namespace Belderix.Enum
{
    public enum InventoryType
    {
        Pistol,
        Rifle,
        Shotgun,
        Sniper,
        Ammo,
        MedKit
    }
}

/*
 * Tags for body parts, which a DamageManager uses to tell head from body, and inventory
 * categories.
 */
namespace Belderix.Generic
{
    public enum BodyPart
    {
        Head,
        Body
    }

    public enum InventoryType
    {
        None
    }

    public enum InventoryGroup
    {
    }
}

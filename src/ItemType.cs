/*
 * Item kinds numbered from zero in declaration order, so RedPoint is zero and SpellItem is eight.
 */
namespace Shooting
{
    public enum ItemType
    {
        RedPoint,
        BluePoint,
        RedPointBig,
        GreenPoint,
        Gold,
        GoldSmall,
        Exp,
        LifeItem,
        SpellItem
    }
}

// Inventory: one player's weapon inventory, one slot per weapon type.
namespace World_Destroyers
{
    /// <summary>
    /// A player's weapons. WeaponsManager gives each player a new Inventory at the start of a
    /// mission or mode and fills its slots with InventoryWeapon.Add.
    /// </summary>
    class Inventory
    {
        /// <summary>
        /// The fifteen slots, indexed by weapon type: slot i always holds type i, starting empty.
        /// </summary>
        public InventoryWeapon[] weapon = new InventoryWeapon[15];

        public Inventory()
        {
            for (int i = 0; i < weapon.Length; i++)
            {
                weapon[i] = new InventoryWeapon(i);
            }
        }
    }
}

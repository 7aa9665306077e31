// Weapon: one batch of ammunition for one of the fifteen weapon types, as a mission loadout or a
// supply crate hands it to a player's Inventory.
using System;

namespace World_Destroyers
{
    /// <summary>
    /// A quantity of ammunition of one weapon type, with that type's ammunition limits. It is
    /// merged into the player's inventory slot of the same type by InventoryWeapon.Add. Ammo
    /// counts trigger pulls, not projectiles: the Machine Gun fires two rounds and the Spread
    /// Gun five per ammo, and a full Plasma charge spends ten.
    /// </summary>
    public class Weapon
    {
        /// <summary>
        /// Weapon type numbers. They are also the pickup types 0-14 and the inventory slot
        /// numbers: primaries 0-5, missile slots 6-14. Missile types 6-14 are the same numbers.
        /// </summary>
        public enum Types
        {
            MG,
            GG,
            SpreadGun,
            BasicLaser,
            Plasma,
            Disruptor,
            BasicMissile,
            HomingMissile,
            SwarmMissile,
            Mine,
            MagMine,
            Turret,
            NukeMissile,
            DFlower,
            Vortex
        }

        /// <summary>
        /// Pickup categories, indexing PowerUpManager's five shuffle-bag positions. Each holds
        /// three consecutive types: Gun 0-2, Laser 3-5, Missile 6-8, Trap 9-11, Super 12-14.
        /// </summary>
        public enum WeaponType
        {
            Gun,
            Laser,
            Missile,
            Trap,
            Super
        }

        /// <summary>
        /// The weapon type, 0 to 14 (see Types).
        /// </summary>
        public int Type { get; }

        /// <summary>
        /// Ammunition this weapon brings when merged into an inventory slot. The constructor sets
        /// it; callers may overwrite it before the merge.
        /// </summary>
        public int Ammo;

        /// <summary>
        /// The most ammunition of this type an inventory slot may hold; callers cap the slot to it
        /// after each merge.
        /// </summary>
        public int MaxAmmo { get; }

        /// <summary>
        /// The amount a mission loadout gives, and the level TopUpWeapons restores on respawn.
        /// </summary>
        public int BasicAmmo { get; }

        /// <summary>
        /// The amount one supply crate of this type holds.
        /// </summary>
        public int PowerUpAmmo { get; }

        /// <summary>
        /// A loadout weapon of the given type, holding BasicAmmo. PowerUpManager uses this form
        /// when it only needs the type number.
        /// </summary>
        public Weapon(int type)
            : this(type, 0)
        {
        }

        /// <summary>
        /// The second argument says where the weapon comes from. Every loadout caller
        /// (WeaponsManager, StoryManager's custom levels) passes 0 and relies on the constructor
        /// ammo (WeaponsManager.Initialize: Horde gives "the MG and the basic missile at their
        /// constructor ammo"), and only the supply crate (the PowerUp constructor) passes 1. So 0 starts the
        /// weapon at BasicAmmo and 1 at PowerUpAmmo, the crate amount; the PowerUp constructor then sets
        /// the same PowerUpAmmo again.
        /// </summary>
        public Weapon(int type, int source)
        {
            Type = type;

            // No caller states these amounts except where noted; they are scaled to
            // the HUD (86 px gauge, low-ammo icons 12 px apart for missiles and 15-17 px for bots)
            // and to the briefing texts.
            switch (type)
            {
                case (int)Types.MG:
                    // WeaponsManager's gauge example "50 of 200" is a primary with MaxAmmo 200.
                    BasicAmmo = 100; MaxAmmo = 200; PowerUpAmmo = 50;
                    break;
                case (int)Types.GG:
                    // "It also chews through ammo faster": a bigger stock for the faster gun.
                    BasicAmmo = 200; MaxAmmo = 400; PowerUpAmmo = 100;
                    break;
                case (int)Types.SpreadGun:
                    // findStart's example "25 gives 12" is a BasicAmmo of 25.
                    BasicAmmo = 25; MaxAmmo = 50; PowerUpAmmo = 15;
                    break;
                case (int)Types.BasicLaser:
                    BasicAmmo = 100; MaxAmmo = 200; PowerUpAmmo = 50;
                    break;
                case (int)Types.Plasma:
                    // Ten full charges of ten ammo each.
                    BasicAmmo = 100; MaxAmmo = 200; PowerUpAmmo = 50;
                    break;
                case (int)Types.Disruptor:
                    BasicAmmo = 20; MaxAmmo = 40; PowerUpAmmo = 10;
                    break;
                case (int)Types.BasicMissile:
                    // Info.cs briefing 2: "Each crate holds five missiles".
                    BasicAmmo = 10; MaxAmmo = 20; PowerUpAmmo = 5;
                    break;
                case (int)Types.HomingMissile:
                    // Info.cs briefing 4: "pick up a red H crate for five more".
                    BasicAmmo = 10; MaxAmmo = 20; PowerUpAmmo = 5;
                    break;
                case (int)Types.SwarmMissile:
                    BasicAmmo = 5; MaxAmmo = 10; PowerUpAmmo = 3;
                    break;
                case (int)Types.Mine:
                    BasicAmmo = 4; MaxAmmo = 8; PowerUpAmmo = 2;
                    break;
                case (int)Types.MagMine:
                    BasicAmmo = 4; MaxAmmo = 8; PowerUpAmmo = 2;
                    break;
                case (int)Types.Turret:
                    BasicAmmo = 2; MaxAmmo = 4; PowerUpAmmo = 1;
                    break;
                case (int)Types.NukeMissile:
                    BasicAmmo = 2; MaxAmmo = 4; PowerUpAmmo = 1;
                    break;
                case (int)Types.DFlower:
                    BasicAmmo = 2; MaxAmmo = 4; PowerUpAmmo = 1;
                    break;
                case (int)Types.Vortex:
                    BasicAmmo = 2; MaxAmmo = 4; PowerUpAmmo = 1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", type, "Weapon types are 0 to 14.");
            }

            if (source == 1)
            {
                Ammo = PowerUpAmmo;
            }
            else
            {
                Ammo = BasicAmmo;
            }
        }
    }
}

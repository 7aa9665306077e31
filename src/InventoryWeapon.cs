// InventoryWeapon: one slot of a player's weapon inventory, holding the ammunition of one weapon
// type together with that type's firing and display data.
using System;

namespace World_Destroyers
{
    /// <summary>
    /// The slot for one weapon type. It starts empty; Add merges a Weapon's ammunition into it.
    /// Type, MaxAmmo, LowAmmo, Cooldown and Name belong to the type, so they are right even while
    /// the slot is empty.
    /// </summary>
    class InventoryWeapon
    {
        /// <summary>
        /// Display names, by weapon type, as the briefings name the weapons. The pause menu prints
        /// them in two 270 px columns at 0.8 scale, so they stay short.
        /// </summary>
        static readonly string[] Names =
        {
            "Machine Gun", "Gatling Gun", "Spread Gun", "Laser Gun", "Plasma Cannon", "Disruptor",
            "Missile", "Homing Missile", "Swarm Missile", "Bomb-Bot", "Mag-Mine", "Turret",
            "Nuke Missile", "Death Flower", "Vortex Bomb"
        };

        /// <summary>
        /// Milliseconds between shots, by weapon type; the game runs at 30 updates a second, so
        /// one update is about 33 ms. The Gatling Gun "fires much more rapidly than the
        /// Machine Gun", the Spread Gun and Disruptor are slow heavy shots, Plasma only needs a
        /// short pause after a release (charging waits for the cooldown), missiles launch a few
        /// times a second while the trigger is held, and bots and supers are spaced well apart.
        /// </summary>
        static readonly float[] Cooldowns =
        {
            150f, 60f, 400f, 120f, 300f, 600f,
            350f, 350f, 600f, 500f, 500f, 1000f,
            1500f, 1500f, 1500f
        };

        /// <summary>
        /// The ammo count at or below which the HUD warns, by weapon type. WeaponsManager's gauge
        /// example "5 of 20" is a primary with LowAmmo 20. Missile and bot types draw one icon per
        /// remaining round when low, and only 7 missile icons (12 px apart) or 5 bot icons
        /// (15-17 px apart) fit the 86 px bar, so theirs stay below those counts. The other values
        /// are a judgement, about a fifth to a quarter of BasicAmmo.
        /// </summary>
        static readonly int[] LowAmmos =
        {
            20, 40, 10, 20, 20, 5,
            3, 3, 2, 2, 2, 1,
            1, 1, 1
        };

        /// <summary>
        /// The weapon type of this slot, 0 to 14.
        /// </summary>
        public int Type { get; }

        /// <summary>
        /// Ammunition in the slot. WeaponsManager spends it and caps it at MaxAmmo.
        /// </summary>
        public int Ammo;

        /// <summary>
        /// The most this slot is meant to hold; the same as Weapon.MaxAmmo of its type.
        /// </summary>
        public int MaxAmmo { get; }

        /// <summary>
        /// The HUD shows the low-ammo warning at or below this count.
        /// </summary>
        public int LowAmmo
        {
            get { return LowAmmos[Type]; }
        }

        /// <summary>
        /// Milliseconds before the next shot may be fired.
        /// </summary>
        public float Cooldown
        {
            get { return Cooldowns[Type]; }
        }

        /// <summary>
        /// The weapon's name, as shown in the pause menu inventory.
        /// </summary>
        public string Name
        {
            get { return Names[Type]; }
        }

        /// <summary>
        /// An empty slot for the given weapon type (0 to 14).
        /// </summary>
        public InventoryWeapon(int type)
        {
            MaxAmmo = new Weapon(type).MaxAmmo;
            Type = type;
            Ammo = 0;
        }

        /// <summary>
        /// Merges the weapon's ammunition into this slot. It does not cap the total: the callers
        /// cap it at MaxAmmo right after the merge where a cap applies.
        /// </summary>
        public void Add(Weapon weapon)
        {
            if (weapon.Type != Type)
            {
                throw new ArgumentException("A weapon of type " + weapon.Type + " cannot go into the slot for type " + Type + ".", "weapon");
            }
            Ammo += weapon.Ammo;
        }
    }
}

/*
 * Holds per-level weapon settings: four flags, all false after construction, and a list that
 * starts empty, pairing each Weapon with two booleans.
 */
using System;
using System.Collections.Generic; using System.Linq; using System.Text;

namespace World_Destroyers {
    public class CustomLevelWeapons {
        // Public fields
        public bool isAutoTurretAllowed;
        public bool isRepulsorAllowed;
        public bool isSheildAllowed;
        public bool isWarpAllowed;

        /// <summary>
        /// Item2 and Item3 are read by position only; the inline markers name them as starting and
        /// always-on-when-bought, so every reader must keep that order.
        /// </summary>
        public List<Tuple<Weapon, bool /* isStarting */, bool /* isAlwaysOnWhenBought */>> weaponsList;

        // Constructors
        public CustomLevelWeapons() {
            // Set our bools
            this.isAutoTurretAllowed = false;
            this.isRepulsorAllowed = false;
            this.isSheildAllowed = false;
            this.isWarpAllowed = false;

            // Create our weapons list 
            this.weaponsList = new List<Tuple<Weapon, bool, bool>>();
        }
    }
}

/*
 * Builds the battle setup menu, whose entries read and write the static Options settings and two
 * local fields before a match starts. The constructor writes default modes into Options and hooks
 * each entry's Selected, Forward and Backward events to handlers. It then derives the dependent
 * values and fills the labels. Each handler steps one setting through its enum or numeric range
 * with wrap-around and reruns any method that derives values from it (updateWeapons,
 * enemySetValues or updateGhostPowerUpSetting). It then calls SetMenuEntryText so labels,
 * descriptions and visibility match the new state. Play copies the scaled game length into
 * Options.targetScore before loading the match screen.
 */
namespace World_Destroyers {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    /// <summary>
    /// Settings are written straight into static Options members rather than held on the instance,
    /// so they stay set after this screen is gone; only the game length and ghost length live in
    /// instance fields.
    /// </summary>
    class BattleMenuScreen : MenuScreen {
        MenuEntry gameModeMenuEntry;
        MenuEntry gameLengthMenuEntry;
        MenuEntry weaponModeMenuEntry;
        MenuEntry enemyModeMenuEntry;
        MenuEntry makeAWeaponModeMenuEntry;
        MenuEntry rockDensityMenuEntry;
        MenuEntry wallModeMenuEntry;
        MenuEntry coopModeMenuEntry;
        MenuEntry ghostPowerUpModeMenuEntry;
        /// <summary>
        /// Unscaled length setting, kept in 1 to 10 by the game length handlers. SetMenuEntryText
        /// and PlayMenuEntrySelected multiply it by 1, 100 or 10000 depending on game mode, so 3
        /// means 3 ships, 300 points or 30000 points.
        /// </summary>
        public int gameLength;
        /// <summary>
        /// Ghost time in whole seconds, stepped by 5 between 0 and 20; updateGhostPowerUpSetting
        /// converts it to milliseconds for Options.
        /// </summary>
        public int ghostPowerUpLength;
        /// <summary>
        /// Label text built from ghostPowerUpLength, such as 10 Seconds, or None when the length is
        /// zero.
        /// </summary>
        public string ghostPowerUpText;
        /// <summary>
        /// This field and weaponSetTipText are written by updateWeapons and only read by
        /// SetMenuEntryText, so updateWeapons has to run first or the label shows a stale or null
        /// set name.
        /// </summary>
        public string weaponSetText;
        public string weaponSetTipText;
        /// <summary>
        /// Written by enemySetValues and read by SetMenuEntryText for the enemy entry label, which
        /// is visible only in Bounty Brawl.
        /// </summary>
        public string enemySetText;
        /// <summary>
        /// Sets defaults, builds and wires the entries, then derives dependent values; the
        /// derivation calls must come after the mode defaults and before SetMenuEntryText, which
        /// only reads what they produce.
        /// </summary>
        public BattleMenuScreen()
            : base("Battle") {

            // Create defaults for battle options. 
            Options.CurrentGameMode = Options.GameModes.Deathmatch;
            // Simple is also the set that enemySetValues turns into Dense rocks, so the rock
            // density first shown is Dense rather than the Standard baseline.
            Options.CurrentEnemyMode = Options.EnemyModes.Simple;
            Options.CurrentWeaponMode = Options.WeaponModes.GunsAndMissles;
            Options.CoopMode = false;

            // Create defaults for local settings.
            gameLength = 3;
            // Ten sits on the 0, 5, 10, 15, 20 grid the ghost handlers step through; since they
            // only add or subtract 5 and wrap to 0 or 20, a starting value off that grid would
            // stay off it until a wrap.
            ghostPowerUpLength = 10;
            // Called now so Options.powerUpGhostTime becomes 10000 and ghostPowerUpText is filled
            // even if the ghost entry is never touched.
            updateGhostPowerUpSetting(ghostPowerUpLength);

            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Play", "");
            // Entries created with empty text get their labels from SetMenuEntryText at the end of
            // the constructor; the second argument is the description, which SetMenuEntryText also
            // overwrites for most of these entries.
            gameModeMenuEntry = new MenuEntry(string.Empty, "");
            gameLengthMenuEntry = new MenuEntry(string.Empty, "");
            enemyModeMenuEntry = new MenuEntry(string.Empty, "");
            weaponModeMenuEntry = new MenuEntry(string.Empty, "");
            makeAWeaponModeMenuEntry = new MenuEntry("Choose Weapons", "Create your own weapons set");
            rockDensityMenuEntry = new MenuEntry(string.Empty, "");
            wallModeMenuEntry = new MenuEntry(string.Empty, "");
            // Along with the weapon builder entry, the ghosting entry keeps the description given
            // here; SetMenuEntryText changes only its Text.
            ghostPowerUpModeMenuEntry = new MenuEntry(string.Empty, "Set how long crates appear before they\ncan be picked up.");
            coopModeMenuEntry = new MenuEntry(string.Empty, "");
            MenuEntry backMenuEntry = new MenuEntry("Back", "");


            // Hook up menu event handlers.
            playGameMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(PlayMenuEntrySelected);
            // Selected is bound to the same handler as Forward, so confirming a setting entry
            // advances it one step exactly as Forward does; the same pairing is repeated for each
            // stepping entry below.
            gameModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(GameModeMenuEntryForward);
            gameModeMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(GameModeMenuEntryForward);
            gameModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(GameModeMenuEntryBackward);
            gameLengthMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(GameLengthMenuEntryForward);
            gameLengthMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(GameLengthMenuEntryForward);
            gameLengthMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(GameLengthMenuEntryBackward);
            enemyModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(EnemyModeMenuEntryForward);
            enemyModeMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(EnemyModeMenuEntryForward);
            enemyModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(EnemyModeMenuEntryBackward);
            weaponModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(WeaponModeMenuEntryForward);
            weaponModeMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(WeaponModeMenuEntryForward);
            weaponModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(WeaponModeMenuEntryBackward);
            // The weapon builder entry only opens another screen, so it has no Forward or Backward
            // handlers.
            makeAWeaponModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(MakeAWeaponModeMenuEntrySelected);
            rockDensityMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(RockDensityMenuEntryForward);
            rockDensityMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(RockDensityMenuEntryForward);
            rockDensityMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(RockDensityMenuEntryBackward);
            wallModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(WallModeMenuEntryForward);
            wallModeMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(WallModeMenuEntryForward);
            wallModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(WallModeMenuEntryBackward);
            ghostPowerUpModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(GhostPowerUpModeMenuEntryForward);
            ghostPowerUpModeMenuEntry.Forward += new EventHandler<PlayerIndexEventArgs>(GhostPowerUpModeMenuEntryForward);
            ghostPowerUpModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(GhostPowerUpModeMenuEntryBackward);
            // Co-op has only a Selected handler because it toggles a bool and has no direction to
            // step.
            coopModeMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(CoopModeMenuEntrySelected);
            // Back reuses the screen's own cancel handler instead of a dedicated method.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(gameModeMenuEntry);
            MenuEntries.Add(gameLengthMenuEntry);
            MenuEntries.Add(enemyModeMenuEntry);
            MenuEntries.Add(weaponModeMenuEntry);
            MenuEntries.Add(rockDensityMenuEntry);
            MenuEntries.Add(wallModeMenuEntry);
            MenuEntries.Add(ghostPowerUpModeMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // Updates the values for setting names.
            updateWeapons();
            enemySetValues();
            SetMenuEntryText();

        }


        /// <summary>
        /// Set the power up length and generate the human readable text to match.
        /// </summary>
        /// <param name="length">The length of time to ghost power ups.</param>
        void updateGhostPowerUpSetting(int length) {
            // Seconds become milliseconds: 10 gives 10000, 0 gives 0.
            Options.powerUpGhostTime = length * 1000;
            // Zero shows as None rather than 0 Seconds; the handlers never pass a negative value,
            // since they wrap below 0 back to 20.
            if (length > 0) {
                ghostPowerUpText = length + " Seconds";
            } else {
                ghostPowerUpText = "None";
            }
        }

        /// <summary>
        /// Fills in the latest values for the options menu.
        /// </summary>
        void SetMenuEntryText() {


            // Determine the settings menu items based on the current game mode for battle.
            if (Options.CurrentGameMode == Options.GameModes.Deathmatch) {

                // Battle Royal shows gameLength unscaled as the ship stock, so 3 shows Stock: 3.
                gameModeMenuEntry.Text = "Game: Battle Royal";
                gameLengthMenuEntry.Text = "Stock: " + gameLength;
                gameLengthMenuEntry.Description = "Sets the number of ships each " +
                    "player\nstarts with.";
                // The enemy entry is visible only in the Bounty Brawl branch, so enemy sets can be
                // changed only in that mode.
                enemyModeMenuEntry.visible = false;
                weaponModeMenuEntry.visible = true;
                rockDensityMenuEntry.visible = true;
                wallModeMenuEntry.visible = true;
                weaponModeMenuEntry.Text = "Weapons Set: " + weaponSetText;
                weaponModeMenuEntry.Description = weaponSetTipText;
                // Enum ToString gives the member name, so this reads like Rock Density: Dense; the
                // wall label below works the same way.
                rockDensityMenuEntry.Text = "Rock Density: " + Options.CurrentRockDensity.ToString();
                wallModeMenuEntry.Text = "Wall Type: " + Options.CurrentWallMode.ToString();
                ghostPowerUpModeMenuEntry.Text = "Item Ghosting: " + ghostPowerUpText;

            } else if (Options.CurrentGameMode == Options.GameModes.PointMania) {

                gameModeMenuEntry.Text = "Game: Point Mania";
                // Point Mania shows gameLength times 100, so 3 shows 300; this scale must match
                // the one PlayMenuEntrySelected uses for targetScore.
                gameLengthMenuEntry.Text = "Points to win: " + (gameLength * 100);
                gameLengthMenuEntry.Description = "Sets how many points a player needs\nto win.";
                enemyModeMenuEntry.visible = false;
                weaponModeMenuEntry.visible = true;
                rockDensityMenuEntry.visible = true;
                wallModeMenuEntry.visible = true;
                weaponModeMenuEntry.Text = "Weapons Set: " + weaponSetText;
                weaponModeMenuEntry.Description = weaponSetTipText;
                rockDensityMenuEntry.Text = "Rock Density: " + Options.CurrentRockDensity.ToString();
                wallModeMenuEntry.Text = "Wall Type: " + Options.CurrentWallMode.ToString();
                ghostPowerUpModeMenuEntry.Text = "Item Ghosting: " + ghostPowerUpText;
            
            } else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl) {
                
                gameModeMenuEntry.Text = "Game: Bounty Brawl";
                // Bounty Brawl scales by 10000, so 3 shows 30000.
                gameLengthMenuEntry.Text = "Points to win: " + (gameLength * 10000);
                gameLengthMenuEntry.Description = "Sets how many points a player needs\nto win.";
                enemyModeMenuEntry.visible = true;
                weaponModeMenuEntry.visible = true;
                // Rock density is hidden here and its label is not refreshed; in this mode the
                // enemy set drives rock density through enemySetValues.
                rockDensityMenuEntry.visible = false;
                wallModeMenuEntry.visible = true;
                enemyModeMenuEntry.Text = "Enemy Set: " + enemySetText;
                weaponModeMenuEntry.Text = "Weapons Set: " + weaponSetText;
                weaponModeMenuEntry.Description = weaponSetTipText;
                wallModeMenuEntry.Text = "Wall Type: " + Options.CurrentWallMode.ToString();
                ghostPowerUpModeMenuEntry.Text = "Item Ghosting: " + ghostPowerUpText;
            
            }

            // Set outside the mode branches so it updates whatever the game mode; bool ToString
            // gives True or False.
            coopModeMenuEntry.Text = "Co-op Mode: " + Options.CoopMode.ToString();

            // Game Desc
            switch (Options.CurrentGameMode) {
                case Options.GameModes.Deathmatch:
                    gameModeMenuEntry.Description = "Keep fighting until you run out of ships.\nThe last player standing wins!";
                    break;
                case Options.GameModes.PointMania:
                    gameModeMenuEntry.Description = "Earn points for doing damage to " +
                        "other ships.\nTwenty extra points for finishing a ship.";
                    break;
                case Options.GameModes.BountyBrawl:
                    gameModeMenuEntry.Description = "Earn points for striking the finishing blow" +
                        "\non enemies, rocks, and opponent ships.";
                    break;
            } 
        
            // Wall description
            switch (Options.CurrentWallMode) {
                case Options.WallModes.WrapAround:
                    wallModeMenuEntry.Description = "Standard. Leaving one side of the\n" +
                        "battlefield enters through the other.";
                    break;
                case Options.WallModes.Bouncy:
                    wallModeMenuEntry.Description = "Ships and other objects bounce off the " +
                        "edges,\nkeeping all of their momentum.";
                    break;
                case Options.WallModes.Neutral:
                    wallModeMenuEntry.Description = "Ships are blocked by the edges of the\n" +
                        "battlefield.";
                    break;
                case Options.WallModes.Damaging:
                    wallModeMenuEntry.Description = "Ships are blocked by and take damage from\n" +
                        "the edges of the battlefield.";
                    break;
                case Options.WallModes.Deadly:
                    wallModeMenuEntry.Description = "Ships that make contact with the edge of\n" +
                        "the battlefield are instantly destroyed!";
                    break;
            }

            // Rock density description
            switch (Options.CurrentRockDensity) {
                case Options.DensityModes.None:
                    rockDensityMenuEntry.Description = "No rocks will interfere with the battle.";
                    break;
                case Options.DensityModes.Sparse:
                    rockDensityMenuEntry.Description = "Rocks appear in small but steady numbers.";
                    break;
                case Options.DensityModes.Standard:
                    rockDensityMenuEntry.Description = "The battle starts with four large rocks.\n" +
                        "New rocks appear as they are destroyed";
                    break;
                case Options.DensityModes.Dense:
                    rockDensityMenuEntry.Description = "Many rocks appear to complicate the battle.";
                    break;
                case Options.DensityModes.Packed:
                    rockDensityMenuEntry.Description = "Loads of rocks. Twice as many as the dense\nsetting, even!";
                    break;
            }

            // Enemy mode description
            switch (Options.CurrentEnemyMode) {
                case Options.EnemyModes.Normal:
                    enemyModeMenuEntry.Description = "All enemies appear, along with one\nmid-strength Destroyer at a time.";
                    break;
                case Options.EnemyModes.Simple:
                    enemyModeMenuEntry.Description = "Many rocks and some fighters.";
                    break;
                case Options.EnemyModes.Critical:
                    enemyModeMenuEntry.Description = "Two mighty Destroyers at a time with backup.\nBring strong weapons!";
                    break;
                case Options.EnemyModes.RockIt:
                    enemyModeMenuEntry.Description = "Lots of rocks, and one Destroyer at a time\n" +
                        "that launches Rock Rockets.";
                    break;
                case Options.EnemyModes.DogFight:
                    enemyModeMenuEntry.Description = "Lots of fighters and hangars, and a mix of\nother enemies.";
                    break;
                case Options.EnemyModes.BaseRaid:
                    enemyModeMenuEntry.Description = "Better bring some heavy weapons to this\n" +
                        "Destroyer-filled battle!";
                    break;
                case Options.EnemyModes.DroneDanger:
                    enemyModeMenuEntry.Description = "Rocks loaded with Hunter-Seeker Drones.";
                    break;
                case Options.EnemyModes.UFWhoa:
                    enemyModeMenuEntry.Description = "Huge numbers of UFOs with light backup.";
                    break;
            }

        }

        /// <summary>
        /// Rebuilds the weapon pickup table from Options.CurrentWeaponMode. Every frequency is
        /// cleared first so a mode lists only the weapons it enables. The matching branch then sets
        /// labels, the power up modifier, the four DM ability flags and the start mode. If no
        /// branch matches, frequencies stay Off, the modifier stays 1.0, and the texts and start
        /// mode keep their previous values.
        /// </summary>
        void updateWeapons() {
            // Erase current weapon particulars.
            for (int i = 0; i < Options.numberOfWeapons; i++) {
                Options.thisWeaponFreq[i] = Options.WeaponFreq.Off;
            }
            // Default before the branches; the GunsOnly and GunsAndMissles branches set the same
            // 1.0 again.
            Options.powerUpModifier = 1.0f;
            // Determine the weapon settings menu item.
            if (Options.CurrentWeaponMode == Options.WeaponModes.GunsOnly) {
                weaponSetText = "Guns Only";
                weaponSetTipText = "No shields or other abilities. \nStronger guns are less common.";
                Options.powerUpModifier = 1.0f;
                Options.DMShieldsEnabled = false;
                Options.DMRepulsorEnabled = false;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = false;
                // The start mode chosen in each branch decides what updateStartingWeapons grants
                // at the end of this method.
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.MachineGun;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MachineGun] = Options.WeaponFreq.Lots;
                Options.thisWeaponFreq[(int)Options.PowerUpType.GatlingGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Few;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.GunsAndMissles) {
                weaponSetText = "Guns and Missiles";
                weaponSetTipText = "All the red and yellow weapons.\nSpread and Swarm are less common.";
                Options.powerUpModifier = 1.0f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = true;
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.MachineGunAndMissile;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MachineGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.GatlingGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Few;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Missile] = Options.WeaponFreq.Lots;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Swarm] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Spread] = Options.WeaponFreq.Few;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.Variety) {
                weaponSetText = "Variety";
                weaponSetTipText = "A mix of weapons.\nOnly Purple weapons are banned.";
                // The branches use modifier values 0.0, 1.0, 1.5 and 3.0; Variety is the only one
                // with 1.5.
                Options.powerUpModifier = 1.5f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = true;
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.GatlingGunAndMissile;
                Options.thisWeaponFreq[(int)Options.PowerUpType.GatlingGun] = Options.WeaponFreq.Lots;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MP40Gun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MemGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.PulseGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Missile] = Options.WeaponFreq.Lots;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Swarm] = Options.WeaponFreq.Lots;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Spread] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Laser] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.DoubleBarrelLaser] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.SpiderAttack] = Options.WeaponFreq.Some;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.Heavy) {
                weaponSetText = "Heavy";
                weaponSetTipText = "Lots of powerful weapons appear.\nNo Purple weapons though.";
                Options.powerUpModifier = 3.0f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = true;
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.HeavyStart;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MP40Gun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.PulseGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Swarm] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Spread] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.DoubleBarrelLaser] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.SpiderAttack] = Options.WeaponFreq.Some;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.SuperHeavy) {
                weaponSetText = "Super Heavy";
                weaponSetTipText = "A mad assortment of powerful weapons,\nPurple weapons included!";
                Options.powerUpModifier = 3.0f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = true;
                // Super Heavy uses the same start mode and flags as Heavy and adds Nuke,
                // BaseRaider and KrakAttack to Heavy's pickups.
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.HeavyStart;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.MP40Gun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.PulseGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Swarm] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Spread] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.DoubleBarrelLaser] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.SpiderAttack] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Nuke] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.BaseRaider] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.KrakAttack] = Options.WeaponFreq.Some;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.NukesOnly) {
                weaponSetText = "Nukes Only";
                weaponSetTipText = "Infinite Nukes and nothing else.\nTry wrap-around or bouncy walls.";
                // No frequency is set in this branch, so every pickup stays Off after the clear
                // and the modifier is 0; weapons come only from the unlimited Nuke start.
                Options.powerUpModifier = 0.0f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                Options.DMTurretEnabled = false;
                Options.DMWarpEnabled = true;
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.UnlimitedNukes;
            } else if (Options.CurrentWeaponMode == Options.WeaponModes.Panic) {
                weaponSetText = "Panic!";
                weaponSetTipText = "Only Earth's most powerful weapons!\nShip turrets are active, too.";
                Options.powerUpModifier = 3.0f;
                Options.DMShieldsEnabled = true;
                Options.DMRepulsorEnabled = true;
                // Panic is the only branch that sets DMTurretEnabled to true.
                Options.DMTurretEnabled = true;
                Options.DMWarpEnabled = true;
                Options.CurrentWeaponStartMode = Options.WeaponStartModes.UnlimitedGatling;
                Options.thisWeaponFreq[(int)Options.PowerUpType.QuadGun] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Spread] = Options.WeaponFreq.Few;
                Options.thisWeaponFreq[(int)Options.PowerUpType.DoubleBarrelLaser] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.Nuke] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.BaseRaider] = Options.WeaponFreq.Some;
                Options.thisWeaponFreq[(int)Options.PowerUpType.KrakAttack] = Options.WeaponFreq.Some;
            }
            // Update starting weapons.
            updateStartingWeapons();
         }

        /// <summary>
        /// Resets every enemy-related Options value to a baseline, then the branch for
        /// Options.CurrentEnemyMode overrides only what differs, so Normal is exactly the baseline.
        /// Because it always writes CurrentRockDensity, changing the enemy set discards any rock
        /// density picked with the rock density entry.
        /// </summary>
        void enemySetValues() {
            // Determine the enemies menu item.
            Options.CurrentRockDensity = Options.DensityModes.Standard;
            Options.CurrentFighterDensity = Options.EnemyDensityModes.Standard;
            Options.CurrentFighterFormation = Options.FighterFormationModes.SquadMix;
            // Destroyer density is a plain int rather than an enum mode; the baseline is 1 and the
            // branches use 0, 2 or 3.
            Options.CurrentDestroyerDensity = 1;
            Options.CurrentDestroyerStrength = Options.DestroyerStrengthModes.Normal;
            Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Standard;
            Options.CurrentUFODensity = Options.EnemyDensityModes.Standard;
            if (Options.CurrentEnemyMode == Options.EnemyModes.Normal) {
                enemySetText = "Normal";
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.Simple) {
                enemySetText = "Simple";
                Options.CurrentRockDensity = Options.DensityModes.Dense;
                Options.CurrentFighterFormation = Options.FighterFormationModes.Squads;
                Options.CurrentDestroyerDensity = 0;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.None;
                Options.CurrentUFODensity = Options.EnemyDensityModes.None;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.Critical) {
                enemySetText = "Critical";
                Options.CurrentRockDensity = Options.DensityModes.Sparse;
                Options.CurrentFighterDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentFighterFormation = Options.FighterFormationModes.Singles;
                Options.CurrentDestroyerDensity = 2;
                Options.CurrentDestroyerStrength = Options.DestroyerStrengthModes.Mighty;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentUFODensity = Options.EnemyDensityModes.Standard;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.RockIt) {
                // Rock It keeps the baseline destroyer count of 1 and the SquadMix formation but
                // sets fighter density to None.
                enemySetText = "Rock It";
                Options.CurrentRockDensity = Options.DensityModes.Packed;
                Options.CurrentFighterDensity = Options.EnemyDensityModes.None;
                Options.CurrentDestroyerStrength = Options.DestroyerStrengthModes.Rockets;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.None;
                Options.CurrentUFODensity = Options.EnemyDensityModes.None;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.DogFight) {
                enemySetText = "Dogfight";
                Options.CurrentRockDensity = Options.DensityModes.Sparse;
                Options.CurrentFighterDensity = Options.EnemyDensityModes.Heavy;
                Options.CurrentFighterFormation = Options.FighterFormationModes.EliteSquads;
                Options.CurrentDestroyerStrength = Options.DestroyerStrengthModes.Hangars;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentUFODensity = Options.EnemyDensityModes.Sparse;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.BaseRaid) {
                enemySetText = "Base Raid";
                Options.CurrentRockDensity = Options.DensityModes.Sparse;
                Options.CurrentFighterDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentDestroyerDensity = 3;
                Options.CurrentDestroyerStrength = Options.DestroyerStrengthModes.Strong;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentUFODensity = Options.EnemyDensityModes.Sparse;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.DroneDanger) {
                // Drone Danger keeps the baseline Standard rock density and fighter formation.
                enemySetText = "Drone Danger";
                Options.CurrentFighterDensity = Options.EnemyDensityModes.None;
                Options.CurrentDestroyerDensity = 0;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Ridiculous;
                Options.CurrentUFODensity = Options.EnemyDensityModes.None;
            } else if (Options.CurrentEnemyMode == Options.EnemyModes.UFWhoa) {
                enemySetText = "U.F.Whoa";
                Options.CurrentRockDensity = Options.DensityModes.Sparse;
                Options.CurrentFighterDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentFighterFormation = Options.FighterFormationModes.Elites;
                Options.CurrentDestroyerDensity = 0;
                Options.CurrentHunterSeekerDensity = Options.EnemyDensityModes.Sparse;
                Options.CurrentUFODensity = Options.EnemyDensityModes.Ridiculous;
            }
       

        }

        /// <summary>
        /// Rebuilds Options.thisWeaponStart from CurrentWeaponStartMode, so it must run after
        /// updateWeapons has set that mode. All slots are cleared to None first, so only the chosen
        /// mode's weapons remain, and a start mode with no branch leaves every slot None.
        /// </summary>
        void updateStartingWeapons() {
            // Erase current weapon start particulars.
            for (int i = 0; i < Options.numberOfWeapons; i++) {
                // Cleared up to numberOfWeapons, the same bound updateWeapons uses for the
                // frequency table.
                Options.thisWeaponStart[i] = Options.WeaponStart.None;
            }
            // Determine the starting weapons based on the mode.
            if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.MachineGun) {
                Options.thisWeaponStart[(int)Options.PowerUpType.MachineGun] = Options.WeaponStart.Half;
            } else if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.MachineGunAndMissile) {
                Options.thisWeaponStart[(int)Options.PowerUpType.MachineGun] = Options.WeaponStart.Half;
                Options.thisWeaponStart[(int)Options.PowerUpType.Missile] = Options.WeaponStart.Half;
            } else if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.GatlingGunAndMissile) {
                Options.thisWeaponStart[(int)Options.PowerUpType.GatlingGun] = Options.WeaponStart.Half;
                Options.thisWeaponStart[(int)Options.PowerUpType.Missile] = Options.WeaponStart.Half;
            } else if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.HeavyStart) {
                // HeavyStart mixes grants: Unlimited machine gun and missile, Half gatling gun and
                // swarm.
                Options.thisWeaponStart[(int)Options.PowerUpType.MachineGun] = Options.WeaponStart.Unlimited;
                Options.thisWeaponStart[(int)Options.PowerUpType.GatlingGun] = Options.WeaponStart.Half;
                Options.thisWeaponStart[(int)Options.PowerUpType.Missile] = Options.WeaponStart.Unlimited;
                Options.thisWeaponStart[(int)Options.PowerUpType.Swarm] = Options.WeaponStart.Half;
            } else if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.UnlimitedNukes) {
                Options.thisWeaponStart[(int)Options.PowerUpType.Nuke] = Options.WeaponStart.Unlimited;
            } else if (Options.CurrentWeaponStartMode == Options.WeaponStartModes.UnlimitedGatling) {
                Options.thisWeaponStart[(int)Options.PowerUpType.GatlingGun] = Options.WeaponStart.Unlimited;
            }
        }

        /// <summary>
        /// Refuses to start with fewer than two players and shows a message box instead. Otherwise
        /// it converts gameLength into Options.targetScore with the same per-mode scale
        /// SetMenuEntryText displays, then loads a DeathmatchScreen. Each of the three modes loads
        /// the same screen type, so targetScore is the only value this method sets differently
        /// between them, and a game mode outside the three starts nothing.
        /// </summary>
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            if (Options.NumberOfPlayers < 2) {
                // Create our menuitems.
                MessageBoxScreen messageBox = new MessageBoxScreen("You must have at least 2 players to start!", 1);
                ScreenManager.AddScreen(messageBox, null);
            } else {
                if (Options.CurrentGameMode == Options.GameModes.Deathmatch) {
                    // With gameLength 3, targetScore becomes 3 here, 300 for Point Mania and 30000
                    // for Bounty Brawl.
                    Options.targetScore = gameLength;
                    LoadingScreen.Load(ScreenManager, true, null, new DeathmatchScreen());
                } else if (Options.CurrentGameMode == Options.GameModes.PointMania) {
                    Options.targetScore = gameLength * 100;
                    LoadingScreen.Load(ScreenManager, true, null, new DeathmatchScreen());
                } else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl) {
                    Options.targetScore = gameLength * 10000;
                    LoadingScreen.Load(ScreenManager, true, null, new DeathmatchScreen());
                }
            }
        }

        /// <summary>
        /// Advances the game mode by the enum's numeric order, wrapping from BountyBrawl back to
        /// Deathmatch; labels and visibility are refreshed because each mode shows different
        /// entries.
        /// </summary>
        void GameModeMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentGameMode++;
            if (Options.CurrentGameMode > Options.GameModes.BountyBrawl) {
                Options.CurrentGameMode = Options.GameModes.Deathmatch;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Steps back by numeric order, wrapping from Deathmatch to BountyBrawl.
        /// </summary>
        void GameModeMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentGameMode--;
            if (Options.CurrentGameMode < Options.GameModes.Deathmatch) {
                Options.CurrentGameMode = Options.GameModes.BountyBrawl;
            }
            SetMenuEntryText();
        }

        void WallModeMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            Options.CurrentWallMode++;
            if (Options.CurrentWallMode > Options.WallModes.Neutral) {
                Options.CurrentWallMode = Options.WallModes.WrapAround;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// HouseRules acts as an end marker: reaching it wraps to GunsOnly, so this handler never
        /// leaves HouseRules selected. updateWeapons must run before SetMenuEntryText so the new
        /// set's label and tip are shown.
        /// </summary>
        void WeaponModeMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentWeaponMode++;
            if (Options.CurrentWeaponMode == Options.WeaponModes.HouseRules) {
                Options.CurrentWeaponMode = Options.WeaponModes.GunsOnly;
            }
            updateWeapons();
            SetMenuEntryText();
        }

        /// <summary>
        /// Below GunsOnly it sets HouseRules and then steps back one, landing on the member just
        /// before HouseRules, so both directions cycle through the same modes.
        /// </summary>
        void WeaponModeMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentWeaponMode--;
            if (Options.CurrentWeaponMode < Options.WeaponModes.GunsOnly) {
                Options.CurrentWeaponMode = Options.WeaponModes.HouseRules;
                Options.CurrentWeaponMode--;
            }
            updateWeapons();
            SetMenuEntryText();
        }

        /// <summary>
        /// Wraps after UFWhoa to Normal. enemySetValues rewrites rock density as well as the enemy
        /// values, and SetMenuEntryText then refreshes the labels.
        /// </summary>
        void EnemyModeMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentEnemyMode++;
            if (Options.CurrentEnemyMode > Options.EnemyModes.UFWhoa) {
                Options.CurrentEnemyMode = Options.EnemyModes.Normal;
            }
            enemySetValues();
            SetMenuEntryText();
        }

        /// <summary>
        /// Wraps below Normal to UFWhoa, then rederives the enemy values the same way as the
        /// forward handler.
        /// </summary>
        void EnemyModeMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentEnemyMode--;
            if (Options.CurrentEnemyMode < Options.EnemyModes.Normal) {
                Options.CurrentEnemyMode = Options.EnemyModes.UFWhoa;
            }
            enemySetValues();
            SetMenuEntryText();
        }

        /// <summary>
        /// Adds the weapon builder screen through ScreenManager; this handler changes no setting
        /// itself and refreshes no label.
        /// </summary>
        void MakeAWeaponModeMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            // Create our menu screen.
            MakeAWeaponModeMenuScreen makeAWeaponScreen = new MakeAWeaponModeMenuScreen();
            ScreenManager.AddScreen(makeAWeaponScreen, null);
        }

        /// <summary>
        /// Rock density wraps between None and Packed; the next enemy set change overwrites it,
        /// since enemySetValues always writes CurrentRockDensity.
        /// </summary>
        void RockDensityMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentRockDensity++;
            if (Options.CurrentRockDensity > Options.DensityModes.Packed) {
                Options.CurrentRockDensity = Options.DensityModes.None;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Wraps below None to Packed.
        /// </summary>
        void RockDensityMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentRockDensity--;
            if (Options.CurrentRockDensity < Options.DensityModes.None) {
                Options.CurrentRockDensity = Options.DensityModes.Packed;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Wall mode cycles from WrapAround through Deadly by numeric order, wrapping past Deadly
        /// back to WrapAround.
        /// </summary>
        void WallModeMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentWallMode++;
            if (Options.CurrentWallMode > Options.WallModes.Deadly) {
                Options.CurrentWallMode = Options.WallModes.WrapAround;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Wraps below WrapAround to Deadly, so both directions cover the same range.
        /// </summary>
        void WallModeMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            Options.CurrentWallMode--;
            if (Options.CurrentWallMode < Options.WallModes.WrapAround) {
                Options.CurrentWallMode = Options.WallModes.Deadly;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Game length cycles 1 to 10: forward from 10 goes to 1 and backward from 1 goes to 10.
        /// Only the label changes here; the scaled targetScore is computed when Play is chosen.
        /// </summary>
        void GameLengthMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            gameLength++;
            if (gameLength > 10) {
                gameLength = 1;
            }
            SetMenuEntryText();
        }

        void GameLengthMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            gameLength--;
            if (gameLength < 1) {
                gameLength = 10;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Steps by 5 seconds through 0, 5, 10, 15 and 20; from 20 the sum 25 exceeds 20 and wraps
        /// to 0. updateGhostPowerUpSetting must run before SetMenuEntryText because the label reads
        /// ghostPowerUpText.
        /// </summary>
        void GhostPowerUpModeMenuEntryForward(object sender, PlayerIndexEventArgs e) {
            ghostPowerUpLength += 5;
            if (ghostPowerUpLength > 20) {
                ghostPowerUpLength = 0;
            }
            updateGhostPowerUpSetting(ghostPowerUpLength);
            SetMenuEntryText();
        }

        /// <summary>
        /// From 0, subtracting 5 gives -5, which wraps to 20.
        /// </summary>
        void GhostPowerUpModeMenuEntryBackward(object sender, PlayerIndexEventArgs e) {
            ghostPowerUpLength -= 5;
            if (ghostPowerUpLength < 0) {
                ghostPowerUpLength = 20;
            }
            updateGhostPowerUpSetting(ghostPowerUpLength);
            SetMenuEntryText();
        }


        /// <summary>
        /// Flips the co-op flag, and the refreshed label shows True or False.
        /// </summary>
        void CoopModeMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            Options.CoopMode = !Options.CoopMode;
            SetMenuEntryText();
        }
    }
}

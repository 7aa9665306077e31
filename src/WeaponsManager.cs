/*
 * Holds all weapon state for up to four players in static per-player arrays indexed by player
 * slot, plus the shared lists of live projectiles, missiles, explosions and shock waves that every
 * shooter, enemies included, feeds. LoadContent must run before Initialize or
 * SetupNextLevelWeapons, because those build per-player animations from the loaded textures and
 * then fill each player's Inventory for the game mode or story level. The input handlers spend
 * ammo and spawn sprites through AddProjectile, AddMissile, AddExplosion and the wave builders.
 * Update ticks cooldowns, moves selections off empty weapons, steers the auto turret, runs the HUD
 * fade and ages every sprite list. Missiles and explosions created during a frame wait in pending
 * lists that Update merges at its start, and Draw renders HUDs, per-player effects and then the
 * sprite lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    /// <summary>
    /// All members are static, so the whole game has one weapons state. Per-player data sits in
    /// arrays of length 4 indexed by the player's slot, and every loop over
    /// PlayerManager.PlayerList.Count indexes those arrays directly, so the player count must not
    /// exceed 4.
    /// </summary>
    static class WeaponsManager
    {
        /// <summary>
        /// Story level whose loadout GiveWeaponsPerLevel builds. GiveWeaponsPerLevel branches on
        /// this field rather than on a parameter, so SetupNextLevelWeapons stores the level here
        /// before it gives any weapons.
        /// </summary>
        public static int CurrentStoryLevel = 0;

        /// <summary>
        /// Weapon types by group, valued as the weapon type numbers 0-14 (Weapon.Types), since
        /// they index per-type tables such as Options.thisWeaponFreq. Health and Shield are the
        /// pickup types 51 and 52 that PowerUp handles, above every weapon type.
        /// </summary>
        public enum Guns { MG = 0, GG = 1, SpreadGun = 2 }
        /// <summary>
        /// Lasers continue the primary range; together with Guns they form the primary types 0-5
        /// that switchPrimary, SelectBestWeapon and HandleAvailableWeapons cycle through, and the
        /// HUD colours 0-2 yellow and 3-5 aqua.
        /// </summary>
        public enum Lasers { BasicLaser = 3, Plasma = 4, Disruptor = 5 }
        /// <summary>
        /// Missiles open the secondary range 6-14 cycled by switchMissile. Type 6 is also the
        /// default SelectedMissileWeapon set by ClearWeaponLists, and type 8 splits into five mini
        /// missiles when it ends.
        /// </summary>
        public enum Missiles { BasicMissile = 6, HomingMissile = 7, SwarmMissile = 8 }
        /// <summary>
        /// Types 9-11 get the mine-shaped low-ammo icons and the lime inventory squares in the HUD.
        /// AddMissile gives them a second sprite tinted with the owner's colour.
        /// </summary>
        public enum Mines { Mine = 9, MagMine = 10, Turret = 11 }
        /// <summary>
        /// Supers 12-14 are chosen by SelectBestWeapon only when no type 6-11 has ammo. When they
        /// end, 12 becomes the nuke explosion, 13 bursts into 30 mini missiles and 14 becomes the
        /// vortex explosion.
        /// </summary>
        public enum Supers { NukeMissile = 12, DFlower = 13, Vortex = 14 }
        /// <summary>
        /// These values lie above every weapon type the loops in this class visit, which stop at
        /// 14.
        /// </summary>
        public enum SpecialWeapons { Health = 51, Shield = 52 }

        #region Selected Weapon Index

        /// <summary>
        /// Per-player selected primary type. switchPrimary and HandleAvailableWeapons keep it in
        /// 0-5, or set -1 when no primary has ammo; every reader tests for &gt;= 0 before using it
        /// as an inventory index.
        /// </summary>
        public static int[] SelectedPrimaryWeapon = new int[4];
        /// <summary>
        /// Per-player selected secondary type in 6-14, or -1 when nothing in that range has ammo.
        /// The code tests &gt;= 6 to tell a real selection from -1.
        /// </summary>
        public static int[] SelectedMissileWeapon = new int[4];

        /// <summary>
        /// Per-player inventories whose weapon array is indexed by weapon type 0-14.
        /// ClearWeaponLists replaces them with new Inventory objects, so a reference kept from
        /// before a reset points at the old inventory.
        /// </summary>
        public static Inventory[] WeaponInventory = new Inventory[4];

        /// <summary>
        /// Milliseconds left before the next primary shot. Firing sets it from the weapon's
        /// Cooldown and HandleAvailableWeapons counts it down; the input handlers fire or charge
        /// only while it is at or below zero.
        /// </summary>
        static float[] PrimaryCooldownTimer = new float[4];
        /// <summary>
        /// Missile counterpart of PrimaryCooldownTimer, set in AddMissileWeaponSprite and counted
        /// down by the same HandleAvailableWeapons call.
        /// </summary>
        static float[] MissileCooldownTimer = new float[4];

        /// <summary>
        /// Per-player nuke count. In this class it is zeroed by InitializeValues and lowered by one
        /// in AddExplosion each time a nuke explosion (type 1) with a player owner is created.
        /// </summary>
        static int[] ActiveNukeCounter = new int[4];

        /// <summary>
        /// Barrel counter advanced by BulletFlipFlopper. The machine gun (cycle 0-1) and the second
        /// gun (cycle 0-2) share it, so after a weapon change the next cycle can start partway
        /// through.
        /// </summary>
        static int[] BulletFlipFlop = new int[4];
        
        /// <summary>
        /// Weapons whose types TopUpWeapons raises back to their BasicAmmo. One list serves all
        /// players and each player's setup adds its own entries, so a type can appear several
        /// times; the repeats do no harm because top-up only lifts ammo to a floor.
        /// </summary>
        static List<Weapon> WeaponsToTopUp = new List<Weapon>();

        /// <summary>
        /// Ability switches rewritten by Initialize, TurnOffAbilities, GivePlayerWeaponsDM and
        /// GiveWeaponsPerLevel. Update skips all auto turret work while isAutoTurretAllowed is
        /// false, and the repulse input and its ready glow both check isRepulserAllowed.
        /// </summary>
        static bool isAutoTurretAllowed = true, isRepulserAllowed = true;
        /// <summary>
        /// Public, and rewritten alongside the private switches by every mode setup and every story
        /// level that sets abilities.
        /// </summary>
        public static bool isWarpAllowed = true;
        public static bool isSheildAllowed = true;

        /// <summary>
        /// Bar colours actually drawn: the holder colour scaled by the current fade amount,
        /// recomputed every update in UpdateHUDFade so the gauge fades with the rest of the HUD.
        /// </summary>
        static Color[] PrimaryHUDAmmoColor = new Color[4];
        /// <summary>
        /// Unfaded bar colour, lerped from red to green by the ammo fraction each time
        /// UpdateWeaponHUD refreshes a side.
        /// </summary>
        static Color[] PrimaryAmmoColorHolder = new Color[4];
        static Color[] MissileHUDAmmoColor = new Color[4];
        static Color[] MissileAmmoColorHolder = new Color[4];

        /// <summary>
        /// Latches that let CheckPrimaryAmmo and CheckMissileAmmo report the drop into low ammo
        /// once, instead of on every update while ammo stays low.
        /// </summary>
        static bool[] isPrimaryAmmoLow = new bool[4];
        static bool[] isMissileAmmoLow = new bool[4];

        /// <summary>
        /// Set by the switch functions, and by a fire attempt with no selection, so that
        /// UpdateWeaponHUD refreshes and shows that side's HUD; UpdateWeaponHUD clears them once
        /// handled.
        /// </summary>
        static bool[] isPrimaryWeaponSwitched = new bool[4];
        static bool[] isMissileWeaponSwitched = new bool[4];

        /// <summary>
        /// A set pickup flag together with a type of 0 or more makes UpdateWeaponHUD show that
        /// type's icon and colour instead of the selection's. The type arrays use -1 for none,
        /// which sends the HUD back to the selected weapon.
        /// </summary>
        static bool[] isPrimaryPickedUp = new bool[4];
        static bool[] isMissilePickedUp = new bool[4];

        static int[] isPrimaryPickedUpType = new int[4];
        static int[] isMissilePickedUpType = new int[4];

        static int[] LastSelectedPrimaryWeapon = new int[4];
        static int[] LastSelectedMissileWeapon = new int[4];

        /// <summary>
        /// HUD opacity from 0 to 1. A refresh sets it to 1; once the fade delay has run out,
        /// UpdateHUDFade lowers it by 0.02 per update, and every HUD part is multiplied by it when
        /// drawn.
        /// </summary>
        static float[] PrimaryHUDFadeAmount = new float[4];
        static float[] MissileHUDFadeAmount = new float[4];

        /// <summary>
        /// Icon drawn in each side's HUD box, set by AssignPrimaryIconTexture or
        /// AssignMissileIconTexture. It stays null until the first refresh, and DrawWeaponHUD skips
        /// a null icon.
        /// </summary>
        static Texture2D[] PrimaryWeaponIconTexture = new Texture2D[4];
        static Texture2D[] MissileWeaponIconTexture = new Texture2D[4];

        /// <summary>
        /// Ends of the ammo colour ramp: an empty weapon maps to red, a full one to green, and
        /// partial stocks to a lerp between them.
        /// </summary>
        static Color initialIconColor = Color.Red;
        static Color finalIconColor = Color.Green;

        /// <summary>
        /// Milliseconds a refreshed HUD stays fully visible before fading starts. Each refresh
        /// resets it to WeaponHUDFadeDelay (500); it keeps counting below zero afterwards.
        /// </summary>
        static float[] PrimaryHUDFadeDelay = new float[4];
        static float[] MissileHUDFadeDelay = new float[4];
        const int WeaponHUDFadeDelay = 500;

        /// <summary>
        /// Per-player value handed to AudioManager.PlayPlayerSound with the plasma charge sound and
        /// replaced by what that call returns. UpdateChargeAnimation counts it down in milliseconds
        /// while it is positive.
        /// </summary>
        static int[] PlasmaSoundTimer = new int[4];

        /// <summary>
        /// True from InitializeValues until the end of the first Update. UpdateHUDFade uses it to
        /// force both HUDs invisible, so no HUD flashes up at the start of a round.
        /// </summary>
        static bool isFirstUpdate;
        #endregion
        #region Plasma
        //Plasma stuff
        static int[] PlasmaChargeCounter = new int[4];
        /// <summary>
        /// Milliseconds of held fire per plasma charge step. With the cap of 10 steps a full charge
        /// takes at least 1000 ms, a little more in practice, because the timer is reset to 0 after
        /// each step and any overshoot past 100 is dropped.
        /// </summary>
        const int PlasmaChargeInterval = 100;
        /// <summary>
        /// Milliseconds accumulated toward the next plasma charge step; zeroed after each step,
        /// after the shot is released, and on every input update while plasma is not selected.
        /// </summary>
        static float[] PlasmaChargeTimer = new float[4];
        /// <summary>
        /// Plasma charge glow drawn in front of the ship; UpdateChargeAnimation places it and
        /// scales it by the charge count every update.
        /// </summary>
        static Animation[] PlasmaChargeAnimation = new Animation[4];
        #endregion
        #region Repulser
        //Repulser stuff
        public const float RepulsePower = 30.0f;
        /// <summary>
        /// Milliseconds until the repulse wave can be used again. Using it sets 8000;
        /// UpdateRepulsorIndicator counts it down every update and lights the ready glow once it is
        /// at or below zero.
        /// </summary>
        static float[] RepulseCooldownTimer = new float[4];
        /// <summary>
        /// Two glow animations per player, [index][0] and [index][1], shown together while the
        /// repulse is ready. Draw only draws a player's glows when both exist.
        /// </summary>
        public static Animation[][] RepulsorLightAnimation = new Animation[4][];
        #endregion
        #region Nuke
        public const float NukePower = 30.0f;
        #endregion
        #region Disruptor
        //Disruptor Stuff
        public const float DisruptorPower = 5.0f;
        #endregion
        #region AutoTurret

        //AutoTurret stuff
        const int AutoTurretFireInterval = 250;
        /// <summary>
        /// True while the turret is deployed and may fire. UpdateAutoTurretAnimations sets it when
        /// the deploy animation ends and clears it while retraction plays; Draw shows the turret
        /// body only while it is true.
        /// </summary>
        static bool[] IsAutoTurretOn = new bool[4];
        /// <summary>
        /// Milliseconds until the turret may fire again. Each shot resets it to
        /// AutoTurretFireInterval (250), which caps the turret at four shots per second.
        /// </summary>
        static float[] AutoTurretCooldownTimer = new float[4];
        /// <summary>
        /// Current turret aim in radians. KeepRotationUnderTwoPI keeps it in [0, 2π], and tracking
        /// turns it toward the target by at most AutoTurretRotRate per update.
        /// </summary>
        static float[] AutoTurretRotation = new float[4];
        /// <summary>
        /// 8 degrees, about 0.1396 rad: the largest turn the turret makes in one update.
        /// </summary>
        static float AutoTurretRotRate = DegToRad(8f);
        /// <summary>
        /// Turret heat from 0 to 100. Each shot adds 4; it falls by 0.25 per update while deployed
        /// and by 0.5 while stowed, and reaching 100 forces an overheat retract. Its value also
        /// tints the turret from white to red.
        /// </summary>
        static float[] AutoTurretHeatCounter = new float[4];
        /// <summary>
        /// Set when heat reaches 100 and cleared only once heat has fallen to 50 or below, so an
        /// overheated turret cannot be redeployed until it has shed half its heat.
        /// </summary>
        static bool[] isAutoTurretOverHeated = new bool[4];
        /// <summary>
        /// The player's last request. While it is true, tracking redeploys the turret by itself
        /// once it has cooled to heat 5 or less after an overheat.
        /// </summary>
        static bool[] toggleAutoTurretOn = new bool[4];
        /// <summary>
        /// Body sprite of the deployed turret, placed on the ship and tinted by heat in
        /// UpdateAutoTurretTracking.
        /// </summary>
        public static Animation[] AutoTurretAnimation = new Animation[4];
 
        /// <summary>
        /// One-shot deploy and retract animations. The end of the deploy animation is what turns
        /// IsAutoTurretOn on, and while either one plays the turret cannot be toggled by input.
        /// </summary>
        public static Animation[] AutoTurretDeployAnimation = new Animation[4];
        public static Animation[] AutoTurretRetractAnimation = new Animation[4];
        #endregion
        #region Lists

        //Lists
        public static List<Projectile> ProjectileList = new List<Projectile>();
        /// <summary>
        /// Includes mines, deployed turrets and supers as well as missiles. AddMissile never adds
        /// here directly; it queues in MissileToAddList.
        /// </summary>
        public static List<Missile> MissileList = new List<Missile>();
        /// <summary>
        /// Filled only through ExplosionToAddList, which CopyToAddLists drains at the start of
        /// Update.
        /// </summary>
        public static List<Explosion> ExplosionList = new List<Explosion>();
        public static List<ShockWave> ShockWaveList = new List<ShockWave>();
        /// <summary>
        /// Pending lists filled by AddMissile and AddExplosion and merged by CopyToAddLists at the
        /// start of Update. Swarm splits and missile explosions are created while Update walks
        /// MissileList, and queuing them keeps that list unchanged during the walk; new entries
        /// first update one frame later.
        /// </summary>
        static List<Missile> MissileToAddList = new List<Missile>();
        static List<Explosion> ExplosionToAddList = new List<Explosion>();

        
        #endregion
        #region LoadContent

        //Spritefonts
        static SpriteFont AmmoFont;

        //Textures
        static Texture2D ExhaustBlueTexture;
        static Texture2D ExhaustPurpleTexture;
        static Texture2D ExhaustOrangeTexture;
        static Texture2D ExhaustRedTexture;

        static Texture2D AutoTurretTexture, AutoTurretDeployTexture, AutoTurretRetractTexture;

        static Texture2D RepulserLightTexture, RepulserLightTexture2, RepulserTexture, RepulserBlankTexture;

        static Texture2D BasicLaserTexture, PlasmaChargingTexture, PlasmaShotTexture, DisruptorTexture, DisruptorWaveTexture;
        static Texture2D EnemyHomingMissileTexture, BasicEnemyLaserTexture, BasicEnemyBulletTexture, LaserHardpointShotTexture, UFOLaserTexture;

        static Texture2D BasicMGTexture, RetroBullettTexture;
        static Texture2D BasicMissileTexture, HomingMissileTexture;
        static Texture2D SwarmMissileTexture, SwarmMiniMissileTexture;

        static Texture2D MineTexture, MineColorTexture;
        static Texture2D MagMineTexture, MagMineColorTexture;
        static Texture2D TurretBottomTexture, TurretTopTexture, TurretColorTexture;
        static Texture2D NukeMissileTexture, NukeAuraTexture, NukeWaveTexture;
        static Texture2D DFlowerTexture, VortexTexture;

        static Texture2D BasicExplosionTexture, VortexExplosionTexture, NukeExplosionTexture;

        //HUD Related
        static Texture2D HUDTexture, HUDExtendedTexture, HUDOverlayTexture, HUDOverlayExtendedTexture, InventoryRectTexture;
        static Texture2D LowAmmoBullettTexture, LowAmmoMissileTexture, LowAmmoMineTexture;
        static Texture2D AmmoEmptyOverlayTexture;
        static Texture2D MGOverlayTexture, GGOverlayTexture, SpreadOverlayTexture, BasicLaserOverlayTexture, PlasmaOverlayTexture, DisruptorOverlayTexture;
        static Texture2D BasicMissileOverlayTexture, HomingOverlayTexture, SwarmOverlayTexture, MineOverlayTexture, MagMineOverlayTexture, TurretOverlayTexture, NukeOverlayTexture, DFlowerOverlayTexture, VortexOverlayTexture;

        /// <summary>
        /// Loads every texture this class draws, once; later calls do nothing because
        /// isContentLoaded stays true. It must run before InitializeValues, AddProjectile,
        /// AddMissile and the wave builders, all of which build animations from these textures.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            // The flag is set only after every load has finished, so an exception partway through
            // leaves it false and the next call starts the loads again.
            if (!WeaponsManager.isContentLoaded)
            {
                //Spritefonts
                AmmoFont = content.Load<SpriteFont>("Fonts/gamefont");

                //Effects
                ExhaustBlueTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 blue");
                ExhaustPurpleTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2");
                ExhaustOrangeTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 orange");
                ExhaustRedTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 red");

                //Player Weapons
                BasicLaserTexture = content.Load<Texture2D>("Textures/PlayerWeapons/BasicLaser3");
                PlasmaChargingTexture = content.Load<Texture2D>("Textures/PlayerWeapons/ChargePlasmaFinal2");
                PlasmaShotTexture = content.Load<Texture2D>("Textures/PlayerWeapons/ChargedPlasmaShotFinal2");
                DisruptorTexture = content.Load<Texture2D>("Textures/PlayerWeapons/DisruptorSprite3");
                DisruptorWaveTexture = content.Load<Texture2D>("Textures/PlayerWeapons/DisruptorLrgSprite1");

                //Enemy Weapons
                UFOLaserTexture = content.Load<Texture2D>("Textures/EnemyWeapons/UFOLaser2");
                LaserHardpointShotTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyHardpointLaser1");

                BasicMGTexture = content.Load<Texture2D>("Textures/PlayerWeapons/BasicBullet5");
                RetroBullettTexture = content.Load<Texture2D>("Textures/PlayerWeapons/RetroBullet1");

                BasicMissileTexture = content.Load<Texture2D>("Textures/PlayerWeapons/BasicMissile6");
                HomingMissileTexture = content.Load<Texture2D>("Textures/PlayerWeapons/HomingMissile6");
                SwarmMissileTexture = content.Load<Texture2D>("Textures/PlayerWeapons/SwarmMissile3");
                SwarmMiniMissileTexture = content.Load<Texture2D>("Textures/PlayerWeapons/SwarmMiniMissile3");

                MineTexture = content.Load<Texture2D>("Textures/PlayerWeapons/regular_mineOverlay3");
                MineColorTexture = content.Load<Texture2D>("Textures/PlayerWeapons/regular_minePlayerColour4");

                MagMineTexture = content.Load<Texture2D>("Textures/PlayerWeapons/magMineOverlay2");
                MagMineColorTexture = content.Load<Texture2D>("Textures/PlayerWeapons/magMinePlayerColour2");

                TurretBottomTexture = content.Load<Texture2D>("Textures/PlayerWeapons/turretminebodyOverlay1");
                TurretTopTexture = content.Load<Texture2D>("Textures/PlayerWeapons/turretminetopOverlay2");
                TurretColorTexture = content.Load<Texture2D>("Textures/PlayerWeapons/turretminetopPlayerColour2");

                NukeMissileTexture = content.Load<Texture2D>("Textures/PlayerWeapons/NukeMissile3");
                NukeAuraTexture = content.Load<Texture2D>("Textures/PlayerWeapons/missileAura");
                NukeWaveTexture = content.Load<Texture2D>("Textures/PlayerWeapons/NukeShockWave1");

                DFlowerTexture = content.Load<Texture2D>("Textures/PlayerWeapons/DeathflowerMissile2");

                VortexTexture = content.Load<Texture2D>("Textures/PlayerWeapons/VortexMissile1");

                //Enemy Weapons
                BasicEnemyLaserTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyFighterLaser2");
                BasicEnemyBulletTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyFighterBullet3");

                EnemyHomingMissileTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyHomingMissile1");

                //Explosions
                BasicExplosionTexture = content.Load<Texture2D>("Textures/Explosion/ExplosionSheet100_2");
                VortexExplosionTexture = content.Load<Texture2D>("Textures/Explosion/VortexSprite1");
                NukeExplosionTexture = content.Load<Texture2D>("Textures/Explosion/ExplosionNukeSprite4");

                //Repulser Wave
                RepulserLightTexture = content.Load<Texture2D>("Textures/Player/RepulsorGlowSprite2");
                RepulserLightTexture2 = content.Load<Texture2D>("Textures/Player/RepulsorCharge");
                RepulserTexture = content.Load<Texture2D>("Textures/Player/RepulsorWave1");
                RepulserBlankTexture = content.Load<Texture2D>("Textures/Player/repulseBlankHolder");

                //AutoTurret
                AutoTurretTexture = content.Load<Texture2D>("Textures/Player/ShipTurret2");
                AutoTurretDeployTexture = content.Load<Texture2D>("Textures/Player/TurretDeploySprite2");
                AutoTurretRetractTexture = content.Load<Texture2D>("Textures/Player/TurretRetractSprite2");
                //AmmoHud Textures
                HUDTexture = content.Load<Texture2D>("Textures/Overlays/WeaponSwitchTexture7");
                HUDExtendedTexture = content.Load<Texture2D>("Textures/Overlays/WeaponSwitchTextureExtended");
                HUDOverlayTexture = content.Load<Texture2D>("Textures/Overlays/WeaponSwitchTextureOverlay2");
                HUDOverlayExtendedTexture = content.Load<Texture2D>("Textures/Overlays/WeaponSwitchTextureOverlayExtended");
                InventoryRectTexture = content.Load<Texture2D>("Textures/Overlays/weaponInvRect1");
                LowAmmoBullettTexture = content.Load<Texture2D>("Textures/Overlays/lowAmmoBullettBar");
                LowAmmoMissileTexture = content.Load<Texture2D>("Textures/Overlays/lowAmmoMissile");
                LowAmmoMineTexture = content.Load<Texture2D>("Textures/Overlays/lowAmmoMine");
                AmmoEmptyOverlayTexture = content.Load<Texture2D>("Textures/Overlays/ammoEmpty");
                // The HUD overlay icons are copied from Resources instead of being loaded here.
                // The copy happens once, at the first LoadContent, so these fields keep whatever
                // Resources held at that moment.
                MGOverlayTexture = Resources.MGOverlayTexture;
                GGOverlayTexture = Resources.GGOverlayTexture;
                SpreadOverlayTexture = Resources.SpreadOverlayTexture;
                BasicLaserOverlayTexture = Resources.BasicLaserOverlayTexture;
                PlasmaOverlayTexture = Resources.PlasmaOverlayTexture;
                DisruptorOverlayTexture = Resources.DisruptorOverlayTexture;
                BasicMissileOverlayTexture = Resources.BasicMissileOverlayTexture;
                HomingOverlayTexture = Resources.HomingOverlayTexture;
                SwarmOverlayTexture = Resources.SwarmOverlayTexture;

                NukeOverlayTexture = Resources.NukeOverlayTexture;
                DFlowerOverlayTexture = Resources.DFlowerOverlayTexture;
                VortexOverlayTexture = Resources.VortexOverlayTexture;

                MineOverlayTexture = Resources.MineOverlayTexture;
                MagMineOverlayTexture = Resources.MagMineOverlayTexture;
                TurretOverlayTexture = Resources.TurretOverlayTexture;

                //Testing collision
                TestPixel = content.Load<Texture2D>("Textures/OnePixel");
                WeaponsManager.isContentLoaded = true;
                
            }
        }
        #endregion

        #region Init and Update and Draw

        /// <summary>
        /// Resets everything for a new round in a non-story mode. Order matters: sprite lists and
        /// inventories are cleared and per-player values rebuilt before the mode code gives
        /// weapons, because GivePlayerWeaponsHorde and GivePlayerWeaponsDM add to the fresh
        /// Inventory objects ClearWeaponLists makes. Modes not named below keep whatever ability
        /// flags were set earlier.
        /// </summary>
        public static void Initialize()
        {
            ClearSpriteLists();
            ClearWeaponLists();
            InitializeValues();
            // Horde: auto turret off, the other abilities on, and each player gets a machine gun
            // and a basic missile that TopUpWeapons can refill.
            if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                WeaponsManager.isAutoTurretAllowed = false;
                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsManager.isSheildAllowed = true;

                // for each player give weapons
                for(int index = PlayerManager.PlayerList.Count - 1; index >= 0; index--)
                {
                    if (PlayerManager.PlayerList != null)
                    {
                        GivePlayerWeaponsHorde(index);
                    } 
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch ||
                         Options.CurrentGameMode == Options.GameModes.PointMania ||
                             Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                // Deathmatch-style modes. These defaults are overwritten straight away, for each
                // player, from the Options.DM* switches inside GivePlayerWeaponsDM.
                WeaponsManager.isAutoTurretAllowed = false;
                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsManager.isSheildAllowed = true;

                // for each player give weapons
                for (int index = PlayerManager.PlayerList.Count - 1; index >= 0; index--)
                {
                    if (PlayerManager.PlayerList != null)
                    {
                        GivePlayerWeaponsDM(index);
                    }
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.MineSweep ||
                        Options.CurrentGameMode == Options.GameModes.Race ||
                            Options.CurrentGameMode == Options.GameModes.Retro)
            {
                // These modes give no weapons and turn every ability off; the inventories stay as
                // the empty Inventory objects ClearWeaponLists created.
                TurnOffAbilities();
            }
        }

        /// <summary>
        /// First resets the animations of all four slots to null, because Draw walks every slot and
        /// skips nulls, so seats without a player draw nothing. Then, only for existing players, it
        /// builds fresh animations and zeroes the cooldowns, heat, charge and HUD state.
        /// </summary>
        static void InitializeValues()
        {
            isFirstUpdate = true;
            for (int i = 0; i < 4; i++)
            {
                AutoTurretAnimation[i] = null;
                AutoTurretDeployAnimation[i] = null;
                AutoTurretRetractAnimation[i] = null;

                RepulsorLightAnimation[i] = new Animation[2];
                RepulsorLightAnimation[i][0] = null;
                RepulsorLightAnimation[i][1] = null;

                PlasmaChargeAnimation[i] = null;
            }
            // Animations are rebuilt each round because they carry playback state. The index runs
            // from PlayerList.Count - 1 down to 0, so Count must not exceed the array length of 4.
            for (int index = PlayerManager.PlayerList.Count - 1; index >= 0; index--)
            {
                PrimaryCooldownTimer[index] = 0;
                MissileCooldownTimer[index] = 0;

                ActiveNukeCounter[index] = 0;
                
                //flipflop for bullet weapon
                BulletFlipFlop[index] = 0;

                //Autoturret vars
                IsAutoTurretOn[index] = false;
                AutoTurretCooldownTimer[index] = 0;

                AutoTurretHeatCounter[index] = 0;
                isAutoTurretOverHeated[index] = false;

                toggleAutoTurretOn[index] = false;

                //Autoturret Animation
                AutoTurretAnimation[index] = new Animation();
                AutoTurretAnimation[index].Initialize(WeaponsManager.AutoTurretTexture, Vector2.Zero, new Vector2(12, 30), 25, 40, 1, -1, -1, -1, Color.White, 1.0f, true, 0.248f);

                //Autoturret Deploy Animation
                AutoTurretDeployAnimation[index] = new Animation();
                AutoTurretDeployAnimation[index].Initialize(WeaponsManager.AutoTurretDeployTexture, Vector2.Zero, new Vector2(38, 30), 77, 40, 6, 70, 5, -1, Color.White, 1.0f, false, 0.248f);
                // Deploy and retract start inactive, so nothing plays until ActivateAutoTurret or
                // DeactivateAutoTurret starts one from frame 0.
                AutoTurretDeployAnimation[index].Active = false;

                //Autoturret Retract Animation
                AutoTurretRetractAnimation[index] = new Animation();
                AutoTurretRetractAnimation[index].Initialize(WeaponsManager.AutoTurretRetractTexture, Vector2.Zero, new Vector2(38, 30), 77, 40, 6, 70, -1, -1, Color.White, 1.0f, false, 0.248f);
                AutoTurretRetractAnimation[index].Active = false;
               

                // Needs the three turret animations just created. It also clears IsAutoTurretOn
                // and toggleAutoTurretOn, so every round starts with the turret stowed and not
                // requested.
                TurnOffAutoTurretAnimation(index);

                //repulsor
                RepulsorLightAnimation[index][0] = new Animation();
                RepulsorLightAnimation[index][0].Initialize(RepulserLightTexture, Vector2.Zero, new Vector2(50f, 60f), PlasmaChargeInterval, PlasmaChargeInterval, 59, 30, -1, -1, Color.Aqua, 1.0f, true, 0.2521f, 20);

                RepulsorLightAnimation[index][1] = new Animation();
                RepulsorLightAnimation[index][1].Initialize(RepulserLightTexture2, Vector2.Zero, new Vector2(38, 38), 77, 77, 20, 60, -1, -1, Color.Aqua, 1.0f, true, 0.2491f);

                // Zero means the repulse is ready at once, so its glow shows from the first update
                // whenever repulse is allowed.
                RepulseCooldownTimer[index] = 0f;

                //plasma
                PlasmaChargeCounter[index] = 0;
                PlasmaChargeTimer[index] = 0;
                PlasmaChargeAnimation[index] = new Animation();
                // UpdateChargeAnimation overwrites this glow's scale every update with
                // PlasmaChargeCounter / 5, so an uncharged cannon draws it at scale 0.
                PlasmaChargeAnimation[index].Initialize(PlasmaChargingTexture, Vector2.Zero, new Vector2(25f, 25f), 51, 51, 120, 1, -1, -1, Color.White, 0.0f, true, 0.35f, 24);

                //Weapon HUD
                isPrimaryPickedUpType[index] = -1;
                isMissilePickedUpType[index] = -1;
                // DrawWeaponHUD skips a null icon until the first HUD refresh assigns one.
                PrimaryWeaponIconTexture[index] = null;
                MissileWeaponIconTexture[index] = null;
                PrimaryHUDFadeAmount[index] = 0f;
                MissileHUDFadeAmount[index] = 0f;

                isPrimaryAmmoLow[index] = false;
                isMissileAmmoLow[index] = false;

                isPrimaryWeaponSwitched[index] = false;
                isMissileWeaponSwitched[index] = false;
            }
        }

        /// <summary>
        /// Gives each present player an empty Inventory and the default selections 0 and 6. If
        /// those types have no ammo, HandleAvailableWeapons moves off them on the next update. The
        /// top-up list is emptied for all players at once, so it must be refilled for every player
        /// afterwards.
        /// </summary>
        static void ClearWeaponLists()
        {
            WeaponsToTopUp.Clear();
            for (int index = PlayerManager.PlayerList.Count - 1; index >= 0; index--)
            {
                WeaponInventory[index] = new Inventory();
                SelectedPrimaryWeapon[index] = 0;
                SelectedMissileWeapon[index] = 6;
            }
        }

        /// <summary>
        /// Drops every live and pending projectile, missile, explosion and wave. Enemy shots live
        /// in the same lists, so they are removed too.
        /// </summary>
        public static void ClearSpriteLists()
        {
            ProjectileList.Clear();
            MissileList.Clear();
            ExplosionList.Clear();
            ShockWaveList.Clear();
            MissileToAddList.Clear();
            ExplosionToAddList.Clear();

        }

        /// <summary>
        /// Stops the effects that follow the ship (turret, plasma glow, repulse glows) and hides
        /// both HUDs at once instead of letting them fade. This player's animations must already
        /// exist from InitializeValues; each access here dereferences them.
        /// </summary>
        public static void SetPlayerKilledValues(int index)
        {
            TurnOffAutoTurretAnimation(index);
            PlasmaChargeAnimation[index].Active = false;
            IsAutoTurretOn[index] = false;
            RepulsorLightAnimation[index][0].Active = false;
            RepulsorLightAnimation[index][1].Active = false;

            PrimaryHUDFadeAmount[index] = 0f;
            MissileHUDFadeAmount[index] = 0f;
        }

        /// <summary>
        /// Clears cooldowns, plasma charge and turret heat for a new life. The turret is marked
        /// both on and requested while its deploy and retract animations are stopped, so the ship
        /// comes back counting as having a deployed turret; a cooldown of 0 lets it fire on the
        /// first tracking update that finds a target.
        /// </summary>
        public static void SetPlayerRespawnValues(int index)
        {
            PrimaryCooldownTimer[index] = 0;
            MissileCooldownTimer[index] = 0;

            BulletFlipFlop[index] = 0;

            RepulseCooldownTimer[index] = 0;

            PlasmaChargeCounter[index] = 0;
            PlasmaChargeTimer[index] = 0;

            IsAutoTurretOn[index] = true;
            AutoTurretCooldownTimer[index] = 0;
            AutoTurretDeployAnimation[index].Active = false;
            AutoTurretRetractAnimation[index].Active = false;

            AutoTurretHeatCounter[index] = 0;
            isAutoTurretOverHeated[index] = false;

            toggleAutoTurretOn[index] = true;

            // Reactivates the charge glow hidden at death; with a charge of 0 its scale is 0, so
            // it stays invisible until charging starts.
            PlasmaChargeAnimation[index].Active = true;
        }

        /// <summary>
        /// Story-level setup. CurrentStoryLevel is stored first because GiveWeaponsPerLevel
        /// branches on that field. TurnOffAbilities runs before the level code so each level has
        /// only the abilities its branch turns back on. SelectBestWeapon then replaces the default
        /// selections 0 and 6 with the best stocked types.
        /// </summary>
        public static void SetupNextLevelWeapons(int currentLevel, CustomLevelWeapons customLevelWeapons = null)
        {
            CurrentStoryLevel = currentLevel;
            ClearSpriteLists();
            ClearWeaponLists();
            TurnOffAbilities();
            //give player weapons per level
            for (int index = PlayerManager.PlayerList.Count - 1; index >= 0; index--)
            {
                // Null seats get no weapons, but ClearWeaponLists above has already given every
                // index below Count a fresh Inventory.
                if (PlayerManager.PlayerList[index] != null)
                {
                    GiveWeaponsPerLevel(index, customLevelWeapons);
                    SelectBestWeapon(index);
                }
            }
        }

        /// <summary>
        /// Baseline for story levels and for the modes without abilities; later code turns on only
        /// what it wants.
        /// </summary>
        public static void TurnOffAbilities()
        {
            WeaponsManager.isAutoTurretAllowed = false;
            WeaponsManager.isRepulserAllowed = false;
            WeaponsManager.isWarpAllowed = false;
            WeaponsManager.isSheildAllowed = false;
        }

        /// <summary>
        /// Chooses the highest-numbered primary with ammo (5 down to 0) and the highest-numbered
        /// missile or mine with ammo (11 down to 6); supers 12-14 are considered only when nothing
        /// in 6-11 has ammo. If nothing qualifies, the existing selection is left as it was.
        /// Example: stocked types 0, 1, 7 and 12 give primary 1 and missile 7, not the nuke.
        /// </summary>
        public static void SelectBestWeapon(int index)
        {
            #region Select Right Primary
            for (int i = 5; i >= 0; i--)
            {
                if (WeaponInventory[index].weapon[i].Ammo > 0)
                {
                    SelectedPrimaryWeapon[index] = i; break;
                }
            }
            #endregion
            #region Select Right Missile

            // The flag separates "a missile or mine was chosen" from "left untouched", since the
            // selection already holds a value before the loop and cannot show which case happened.
            bool foundMissile = false;
            for (int i = 11; i >= 6; i--)
            {
                if (WeaponInventory[index].weapon[i].Ammo > 0)
                {
                    SelectedMissileWeapon[index] = i; foundMissile = true;
                    break;
                }
            }

            if (!foundMissile)
            {
                for (int i = 14; i >= 12; i--)
                {
                    if (WeaponInventory[index].weapon[i].Ammo > 0)
                    {
                        SelectedMissileWeapon[index] = i;
                        break;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds a machine gun and a basic missile with the ammo the Weapon constructor gives them,
        /// and lists both for TopUpWeapons. The top-up list keeps these same objects and later
        /// reads their Type and BasicAmmo when refilling.
        /// </summary>
        public static void GivePlayerWeaponsHorde(int index)
        {
            Weapon thisWeapon = new Weapon(0, 0);
            Weapon thisWeapon2 = new Weapon(6, 0);

            WeaponInventory[index].weapon[thisWeapon.Type].Add(thisWeapon);
            WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);

            WeaponsToTopUp.Add(thisWeapon);
            WeaponsToTopUp.Add(thisWeapon2);
        }

        /// <summary>
        /// Copies the deathmatch ability switches from Options, then builds one Weapon per type
        /// 0-14 and lets findStart decide each one's starting ammo and whether it is added at all.
        /// The switches are rewritten once per player, always with the same values.
        /// </summary>
        public static void GivePlayerWeaponsDM(int index)
        {
            WeaponsManager.isSheildAllowed = Options.DMShieldsEnabled;
            WeaponsManager.isRepulserAllowed = Options.DMRepulsorEnabled;
            WeaponsManager.isAutoTurretAllowed = Options.DMTurretEnabled;
            WeaponsManager.isWarpAllowed = Options.DMWarpEnabled;
            Weapon thisWeapon0 = new Weapon(0, 0);
            Weapon thisWeapon1 = new Weapon(1, 0);
            Weapon thisWeapon2 = new Weapon(2, 0);
            Weapon thisWeapon3 = new Weapon(3, 0);
            Weapon thisWeapon4 = new Weapon(4, 0);
            Weapon thisWeapon5 = new Weapon(5, 0);
            Weapon thisWeapon6 = new Weapon(6, 0);
            Weapon thisWeapon7 = new Weapon(7, 0);
            Weapon thisWeapon8 = new Weapon(8, 0);
            Weapon thisWeapon9 = new Weapon(9, 0);
            Weapon thisWeapon10 = new Weapon(10, 0);
            Weapon thisWeapon11 = new Weapon(11, 0);
            Weapon thisWeapon12 = new Weapon(12, 0);
            Weapon thisWeapon13 = new Weapon(13, 0);
            Weapon thisWeapon14 = new Weapon(14, 0);


            thisWeapon0.Ammo = findStart(0, thisWeapon0, index);
            thisWeapon1.Ammo = findStart(1, thisWeapon1, index);
            thisWeapon2.Ammo = findStart(2, thisWeapon2, index);
            thisWeapon3.Ammo = findStart(3, thisWeapon3, index);
            thisWeapon4.Ammo = findStart(4, thisWeapon4, index);
            thisWeapon5.Ammo = findStart(5, thisWeapon5, index);
            thisWeapon6.Ammo = findStart(6, thisWeapon6, index);
            thisWeapon7.Ammo = findStart(7, thisWeapon7, index);
            thisWeapon8.Ammo = findStart(8, thisWeapon8, index);
            thisWeapon9.Ammo = findStart(9, thisWeapon9, index);
            thisWeapon10.Ammo = findStart(10, thisWeapon10, index);
            thisWeapon11.Ammo = findStart(11, thisWeapon11, index);
            thisWeapon12.Ammo = findStart(12, thisWeapon12, index);
            thisWeapon13.Ammo = findStart(13, thisWeapon13, index);
            thisWeapon14.Ammo = findStart(14, thisWeapon14, index);

        }

        /// <summary>
        /// Turns the per-type start option into an ammo count and adds the weapon when the option
        /// is above zero. Few is half of BasicAmmo, Half is half of MaxAmmo, and Full and Unlimited
        /// both give MaxAmmo; Unlimited differs only later, in takeAwayAmmo. Integer division
        /// rounds down: BasicAmmo 45 under Few gives 22, MaxAmmo 301 under Half gives 150. An
        /// option at or below zero adds nothing and returns 0.
        /// </summary>
        static int findStart(int weaponNumber, Weapon thisWeapon, int index)
        {
            int ammoCount = 0;
            if (Options.thisWeaponStart[weaponNumber] > 0)
            {
                switch (Options.thisWeaponStart[weaponNumber])
                {
                    case Options.WeaponStart.Few:
                        ammoCount = thisWeapon.BasicAmmo / 2;
                        break;
                    case Options.WeaponStart.Half:
                        ammoCount = thisWeapon.MaxAmmo / 2;
                        break;
                    case Options.WeaponStart.Full:
                        ammoCount = thisWeapon.MaxAmmo;
                        break;
                    case Options.WeaponStart.Unlimited:
                        ammoCount = thisWeapon.MaxAmmo;
                        break;
                }

                thisWeapon.Ammo = ammoCount;
                WeaponInventory[index].weapon[thisWeapon.Type].Add(thisWeapon);
                // Whatever Add leaves in the slot, the slot ends at no more than this weapon's
                // MaxAmmo.
                if (WeaponInventory[index].weapon[thisWeapon.Type].Ammo > thisWeapon.MaxAmmo)
                {
                    WeaponInventory[index].weapon[thisWeapon.Type].Ammo = thisWeapon.MaxAmmo;
                }
            }

            return ammoCount;
        }

        /// <summary>
        /// Raises each listed weapon type in this player's inventory to at least that weapon's
        /// BasicAmmo; it never lowers ammo. Example: with BasicAmmo 100, a slot holding 30 becomes
        /// 100 and one holding 250 stays 250. Repeated entries for one type are harmless, because
        /// the second pass finds the floor already met.
        /// </summary>
        public static void TopUpWeapons(int index)
        {
            foreach (Weapon thisWeapon in WeaponsToTopUp)
            {
                if (WeaponInventory[index].weapon[thisWeapon.Type].Ammo < thisWeapon.BasicAmmo)
                {
                   WeaponInventory[index].weapon[thisWeapon.Type].Ammo = thisWeapon.BasicAmmo;
                }
            }
        }

        /// <summary>
        /// Builds one Weapon per type and hands the level's subset to the inventory. A custom
        /// definition, when given, replaces the built-in table entirely. Otherwise the branch for
        /// CurrentStoryLevel picks the weapons, which of them TopUpWeapons refills, and which
        /// abilities come back on; weapons keep the constructor's ammo unless a branch sets it.
        /// Levels with no branch, or an empty one, add nothing and leave abilities as they were.
        /// </summary>
        public static void GiveWeaponsPerLevel(int index, CustomLevelWeapons customLevelWeapons = null)
        {
            Weapon thisWeapon0 = new Weapon(0, 0);
            Weapon thisWeapon1 = new Weapon(1, 0);
            Weapon thisWeapon2 = new Weapon(2, 0);
            Weapon thisWeapon3 = new Weapon(3, 0);
            Weapon thisWeapon4 = new Weapon(4, 0);
            Weapon thisWeapon5 = new Weapon(5, 0);
            Weapon thisWeapon6 = new Weapon(6, 0);
            Weapon thisWeapon7 = new Weapon(7, 0);
            Weapon thisWeapon8 = new Weapon(8, 0);
            Weapon thisWeapon9 = new Weapon(9, 0);
            Weapon thisWeapon10 = new Weapon(10, 0);
            Weapon thisWeapon11 = new Weapon(11, 0);
            Weapon thisWeapon12 = new Weapon(12, 0);
            Weapon thisWeapon13 = new Weapon(13, 0);
            Weapon thisWeapon14 = new Weapon(14, 0);

            if (customLevelWeapons != null)
            {
                // Each entry is (weapon, fill to MaxAmmo first, add to the top-up list). The
                // weapon objects belong to the caller's definition, so filling changes them in
                // place and a reused definition keeps the filled value.
                for (int i = 0; i < customLevelWeapons.weaponsList.Count; i++)
                {
                    if (customLevelWeapons.weaponsList[i].Item2)
                    {
                        customLevelWeapons.weaponsList[i].Item1.Ammo = customLevelWeapons.weaponsList[i].Item1.MaxAmmo;
                    }
                    WeaponInventory[index].weapon[customLevelWeapons.weaponsList[i].Item1.Type].Add(customLevelWeapons.weaponsList[i].Item1);
                    if (customLevelWeapons.weaponsList[i].Item3)
                    {
                        WeaponsToTopUp.Add(customLevelWeapons.weaponsList[i].Item1);
                    }
                }

                // Custom levels set all four abilities explicitly, overriding the earlier
                // TurnOffAbilities.
                WeaponsManager.isAutoTurretAllowed = customLevelWeapons.isAutoTurretAllowed;
                WeaponsManager.isRepulserAllowed = customLevelWeapons.isRepulsorAllowed;
                WeaponsManager.isSheildAllowed = customLevelWeapons.isSheildAllowed;
                WeaponsManager.isWarpAllowed = customLevelWeapons.isWarpAllowed;
            }
            else if (CurrentStoryLevel == 0)
            {
                // Level 0 turns on every ability and fills all fifteen types to MaxAmmo. Nothing
                // goes on the top-up list, so ammo spent here is not refilled by TopUpWeapons.
                WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true;
                WeaponsManager.isWarpAllowed = true;

                thisWeapon0.Ammo = thisWeapon0.MaxAmmo;
                thisWeapon1.Ammo = thisWeapon1.MaxAmmo;
                thisWeapon2.Ammo = thisWeapon2.MaxAmmo;
                thisWeapon3.Ammo = thisWeapon3.MaxAmmo;
                thisWeapon4.Ammo = thisWeapon4.MaxAmmo;
                thisWeapon5.Ammo = thisWeapon5.MaxAmmo;
                thisWeapon6.Ammo = thisWeapon6.MaxAmmo;
                thisWeapon7.Ammo = thisWeapon7.MaxAmmo;
                thisWeapon8.Ammo = thisWeapon8.MaxAmmo;
                thisWeapon9.Ammo = thisWeapon9.MaxAmmo;
                thisWeapon10.Ammo = thisWeapon10.MaxAmmo;
                thisWeapon11.Ammo = thisWeapon11.MaxAmmo;
                thisWeapon12.Ammo = thisWeapon12.MaxAmmo;
                thisWeapon13.Ammo = thisWeapon13.MaxAmmo;
                thisWeapon14.Ammo = thisWeapon14.MaxAmmo;

                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                WeaponInventory[index].weapon[thisWeapon5.Type].Add(thisWeapon5);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);
            }
            else if (CurrentStoryLevel == 1)
            {
                // Level 1: machine gun only, refilled by TopUpWeapons; every ability stays off.
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);

                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 2)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                // The basic missile is given but not listed for top-up, so once spent it stays
                // spent unless a pickup restores it.
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 3)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                // Shield comes back from level 3. Later branches repeat the flag because each
                // level starts from TurnOffAbilities.
                WeaponsManager.isSheildAllowed = true;
                
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 4)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 5)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 6)
            {

            }
            else if (CurrentStoryLevel == 7)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);

                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 8)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 9)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 10)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                // Level 10 fills the mine to MaxAmmo instead of using the constructor's amount.
                thisWeapon9.Ammo = thisWeapon9.MaxAmmo;
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 11)
            {
               
            }
            else if (CurrentStoryLevel == 12)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                // Repulse comes back from level 12 onward.
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 13)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 14)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                // Level 14 lists the second gun (type 1) for top-up rather than the machine gun.
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 15)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 16)
            {
                
            }
            else if (CurrentStoryLevel == 17)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 18)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 19)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                // Level 19 is the first built-in level with the auto turret enabled.
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 20)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                // From level 20 the machine gun is often left out, and the second gun and a
                // missile type are refilled instead.
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon6);
            }
            else if (CurrentStoryLevel == 21)
            {
                
            }
            else if (CurrentStoryLevel == 22)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);
                WeaponsManager.isRepulserAllowed = true; WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 23)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                // Level 23 gives a full stock of type 10 on top of the machine gun.
                thisWeapon10.Ammo = thisWeapon10.MaxAmmo;
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isRepulserAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 24)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);


                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
          
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon6);
            }
            else if (CurrentStoryLevel == 25)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                // Level 25 fills type 11 to MaxAmmo.
                thisWeapon11.Ammo = thisWeapon11.MaxAmmo;
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
            }
            else if (CurrentStoryLevel == 26)
            {
            }
            else if (CurrentStoryLevel == 27)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                // Warp first appears in level 27.
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon0);
            }
            else if (CurrentStoryLevel == 28)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 29)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon5.Type].Add(thisWeapon5);
                WeaponsManager.isSheildAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 30)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
            }
            else if (CurrentStoryLevel == 31)
            {
                //no weapons
            }
            else if (CurrentStoryLevel == 32)
            {
                // Twice BasicAmmo replaces the constructor's amount for this level.
                thisWeapon1.Ammo = thisWeapon1.BasicAmmo * 2;
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 33)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
            }
            else if (CurrentStoryLevel == 34)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
            }
            else if (CurrentStoryLevel == 35)
            {
                // Level 35 doubles BasicAmmo for four of its types and refills three, among them
                // the first laser (type 3).
                thisWeapon1.Ammo = thisWeapon1.BasicAmmo * 2;
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                thisWeapon2.Ammo = thisWeapon2.BasicAmmo * 2;
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                thisWeapon7.Ammo = thisWeapon7.BasicAmmo * 2;
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                thisWeapon11.Ammo = thisWeapon11.BasicAmmo * 2;
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
            else if (CurrentStoryLevel == 36)
            {
                //no weapons
            }
            else if (CurrentStoryLevel == 37)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
            else if (CurrentStoryLevel == 38)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon5.Type].Add(thisWeapon5);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
            else if (CurrentStoryLevel == 39)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
            else if (CurrentStoryLevel == 40)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);
                WeaponInventory[index].weapon[thisWeapon10.Type].Add(thisWeapon10);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
            else if (CurrentStoryLevel == 42)
            {
                // Level 42 gives no weapons; only the shield is turned back on.
                WeaponsManager.isSheildAllowed = true;
            }
            else if (CurrentStoryLevel == 43)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);

                // Level 43 lists every weapon it gives for top-up, missiles included.
                WeaponsToTopUp.Add(thisWeapon0);
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon6);
                WeaponsToTopUp.Add(thisWeapon7);

                WeaponsManager.isSheildAllowed = true;
            }
            else if (CurrentStoryLevel == 60)
            {
                // Levels 60-64 form a separate block of the table; 60 gives guns, a missile and
                // mines with the shield only.
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon9.Type].Add(thisWeapon9);

                WeaponsManager.isSheildAllowed = true;

                WeaponsToTopUp.Add(thisWeapon0);
            } 
            else if (CurrentStoryLevel == 61)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon6.Type].Add(thisWeapon6);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true;
                WeaponsManager.isAutoTurretAllowed = true;

                WeaponsToTopUp.Add(thisWeapon0);
               
            }
            else if (CurrentStoryLevel == 62)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true;

                WeaponsToTopUp.Add(thisWeapon0);

            }
            else if (CurrentStoryLevel == 63)
            {
                WeaponInventory[index].weapon[thisWeapon0.Type].Add(thisWeapon0);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true;
                WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;

                WeaponsToTopUp.Add(thisWeapon0);

            }
            else if (CurrentStoryLevel == 64)
            {
                WeaponInventory[index].weapon[thisWeapon1.Type].Add(thisWeapon1);
                WeaponInventory[index].weapon[thisWeapon2.Type].Add(thisWeapon2);
                WeaponInventory[index].weapon[thisWeapon3.Type].Add(thisWeapon3);
                WeaponInventory[index].weapon[thisWeapon4.Type].Add(thisWeapon4);
                WeaponInventory[index].weapon[thisWeapon7.Type].Add(thisWeapon7);
                WeaponInventory[index].weapon[thisWeapon8.Type].Add(thisWeapon8);
                WeaponInventory[index].weapon[thisWeapon11.Type].Add(thisWeapon11);
                WeaponInventory[index].weapon[thisWeapon12.Type].Add(thisWeapon12);
                WeaponInventory[index].weapon[thisWeapon13.Type].Add(thisWeapon13);
                WeaponInventory[index].weapon[thisWeapon14.Type].Add(thisWeapon14);

                WeaponsManager.isRepulserAllowed = true;
                WeaponsManager.isSheildAllowed = true; WeaponsManager.isAutoTurretAllowed = true;
                WeaponsManager.isWarpAllowed = true;
                WeaponsToTopUp.Add(thisWeapon1);
                WeaponsToTopUp.Add(thisWeapon7);
                WeaponsToTopUp.Add(thisWeapon3);
            }
        }

        #region Update
        /// <summary>
        /// Per-frame step. Queued missiles and explosions join the live lists first. Each present
        /// player then gets cooldown and auto-switch handling, turret work when allowed, HUD and
        /// effect updates. Finally every sprite list is updated, and inactive entries are removed
        /// after spawning their follow-up effects. Each list is walked backwards, so RemoveAt(i)
        /// never skips the element after the removed one.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            // Runs first so missiles and explosions queued since the last Update take part in this
            // one.
            CopyToAddLists();

            for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
            {
                if (PlayerManager.PlayerList[i] != null)
                {
                    HandleAvailableWeapons(gameTime, i);
                    // While the turret is not allowed, its tracking and animations are not updated
                    // at all, so its heat and cooldown keep their last values.
                    if (isAutoTurretAllowed)
                    {
                        // Tracking runs before the animation step, so a retract started by an
                        // overheat in tracking is already played in the same update.
                        UpdateAutoTurretTracking(i, gameTime);
                        UpdateAutoTurretAnimations(i, gameTime);
                    }
                    
                    // Runs after HandleAvailableWeapons, so the low-ammo checks see the selection
                    // after any automatic switch this update.
                    UpdateWeaponHUD(i, gameTime);
                    UpdateRepulsorIndicator(i, gameTime); //used for all repulsor effects
                    UpdateChargeAnimation(i, gameTime); //used for plasma effect
                }
            }

            // A shock wave ends when its animation deactivates; inactive waves are removed.
            for (int i = ShockWaveList.Count - 1; i >= 0; i--)
            {
                if (ShockWaveList[i].Animations.Active == true)
                {
                    ShockWaveList[i].Update(gameTime);
                }
                else
                    ShockWaveList.RemoveAt(i);
            }

            for (int i = ProjectileList.Count - 1; i >= 0; i--)
            {
                if (ProjectileList[i].Active == true)
                {
                    ProjectileList[i].Update(gameTime);
                }
                else
                {
                    // Type 5 is the disruptor shot. Whatever ends it, it bursts into a distortion
                    // wave at its last position before removal.
                    if (ProjectileList[i].Type == 5)
                    {
                        AddDistortionWave(ProjectileList[i].PlayerWhoShot, ProjectileList[i].Position);
                    }
                    ProjectileList.RemoveAt(i);
                }
            }

            // An ended missile's follow-up depends on its type: swarm and deathflower split into
            // minis, nuke and vortex get their own explosions, minis get the small one, and
            // everything else gets the standard one.
            for (int i = MissileList.Count - 1; i >= 0; i--)
            {
                if (MissileList[i].Active == true)
                {
                    MissileList[i].Update(gameTime);
                }
                else
                {
                    //Special case for swarm mine, exploding creates more mines.
                    if (MissileList[i].Type == 8)
                    {
                        // Five type-20 minis take the parent's owner, position, velocity and
                        // rotation, with j (0-4) passed as their flipFlop. They go into
                        // MissileToAddList, so this loop does not see them this frame.
                        for (int j = 0; j < 5; j++)
                        {
                            AddMissile(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 20, j);
                        }
                    }
                    else if (MissileList[i].Type == 12)
                    {
                        // Nuke (12) becomes explosion type 1, which also lowers the owner's
                        // ActiveNukeCounter.
                        AddExplosion(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 1, MissileList[i].Damage, Color.White);
                    }
                    else if (MissileList[i].Type == 13)
                    {
                        // The deathflower (13) bursts into 30 type-21 minis indexed 0-29 through
                        // the same queue.
                        for (int j = 0; j < 30; j++)
                        {
                            AddMissile(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 21, j);
                        }
                    }
                    else if (MissileList[i].Type == 14)
                    {
                        // The vortex (14) becomes explosion type 3.
                        AddExplosion(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 3, MissileList[i].Damage, Color.White);
                    }
                    else if (MissileList[i].Type == 20)
                    {
                        // Both mini types end in the small type 2 explosion instead of spawning
                        // more missiles, so a split happens only once.
                        AddExplosion(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 2, MissileList[i].Damage, Color.White);
                    }
                    else if (MissileList[i].Type == 21)
                    {
                        AddExplosion(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 2, MissileList[i].Damage, Color.White);
                    }
                    else
                    {
                        // Every other type, enemy missiles included, ends in the standard type 0
                        // explosion carrying its damage.
                        AddExplosion(MissileList[i].PlayerWhoShot, MissileList[i].Position, MissileList[i].Velocity, MissileList[i].Rotation, 0, MissileList[i].Damage, Color.White);
                    }
                    // Removed only after the follow-ups are queued, since they read this missile's
                    // fields.
                    MissileList.RemoveAt(i);
                }
            }

            for (int i = ExplosionList.Count - 1; i >= 0; i--)
            {
                if (ExplosionList[i].Active == true)
                {
                    ExplosionList[i].Update(gameTime);
                }
                else
                {
                    ExplosionList.RemoveAt(i);
                }
            }
            // Cleared only after every player's HUD update has run once, which is what lets
            // UpdateHUDFade hide the HUDs on the first frame.
            isFirstUpdate = false;
        }
        #endregion

        /// <summary>
        /// Draws the HUDs first, then the per-player effects (repulse glows, turret animations,
        /// plasma glow), then shock waves, projectiles, missiles and explosions. How sprites
        /// overlap also depends on the layer depth each one is drawn with. The effect loops walk
        /// all four slots and depend on InitializeValues leaving nulls for seats without a player.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            //individual player HUDS drawn here
            DrawWeaponHUD(spriteBatch);

            //individual player effects drawn here
            #region Player

            for (int en = RepulsorLightAnimation.Length - 1; en >= 0; en--)
            {
                // A slot is drawn only when both glows exist.
                if (RepulsorLightAnimation[en][0] != null && RepulsorLightAnimation[en][1] != null)
                {
                    RepulsorLightAnimation[en][0].Draw(spriteBatch);
                    RepulsorLightAnimation[en][1].Draw(spriteBatch);
                }
            }

            for (int en = AutoTurretDeployAnimation.Length - 1; en >= 0; en--)
            {
                if (AutoTurretDeployAnimation[en] != null)
                {
                    AutoTurretDeployAnimation[en].Draw(spriteBatch);
                }
            }

            for (int en = AutoTurretRetractAnimation.Length - 1; en >= 0; en--)
            {
                if (AutoTurretRetractAnimation[en] != null)
                {
                    AutoTurretRetractAnimation[en].Draw(spriteBatch);
                }
            }

            // The turret body is drawn from IsAutoTurretOn rather than from its animation, so it
            // appears only once the deploy animation has finished.
            for (int en = IsAutoTurretOn.Length - 1; en >= 0; en--)
            {
                if (IsAutoTurretOn[en] == true)
                {
                    AutoTurretAnimation[en].Draw(spriteBatch);
                }
            }
            for (int en = PlasmaChargeAnimation.Length - 1; en >= 0; en--)
            {
                if (PlasmaChargeAnimation[en] != null)
                {
                    PlasmaChargeAnimation[en].Draw(spriteBatch);
                }
            }
            #endregion

            #region Sprite lists
            foreach (ShockWave thisShockWave in ShockWaveList)
            {
                thisShockWave.Draw(spriteBatch);
            }

            foreach (Projectile thisProjectile in ProjectileList)
            {
                thisProjectile.Draw(spriteBatch);
            }

            foreach (Missile thisMissile in MissileList)
            {
                thisMissile.Draw(spriteBatch);
            }

            foreach (Explosion thisExplosion in ExplosionList)
            {
                thisExplosion.Draw(spriteBatch);
            }
            #endregion
        }

        /// <summary>
        /// Draws two HUD boxes beside each present player: primaries on the right in a mirrored
        /// box, missiles on the left. Every part on a side is multiplied by that side's fade
        /// amount, so a HUD fades out as one. While the player is respawning or warping the HUD
        /// follows the first spawn aim sprite instead of the ship, so a weapon change made then is
        /// visible.
        /// </summary>
        private static void DrawWeaponHUD(SpriteBatch spriteBatch)
        {
            for (int en = PlayerManager.PlayerList.Count - 1; en >= 0; en--)
            {
                if (PlayerManager.PlayerList[en] != null)
                {
                    #region HUD Textures
                    Vector2 thisPosition;
                    if (PlayerManager.PlayerList[en].isRespawning || PlayerManager.PlayerList[en].IsPlayerWarping)
                    {
                        thisPosition = PlayerManager.PlayerList[en].SpawnAimSprite[0].Position;
                    }
                    else
                    {
                        thisPosition = PlayerManager.PlayerList[en].Position;
                    }

                    // Depths 0.202 (box), 0.200 (overlay) and 0.198 (icon), together with 0.2015
                    // and 0.201 for the bars, keep the HUD parts in a fixed order among
                    // themselves.
                    spriteBatch.Draw(HUDTexture, thisPosition + primaryHUDOffset, null, Color.White * PrimaryHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.FlipHorizontally, 0.202f);
                    spriteBatch.Draw(HUDOverlayTexture, thisPosition + primaryHUDOffset, null, Color.White * PrimaryHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.FlipHorizontally, 0.200f);
                    if (PrimaryWeaponIconTexture[en] != null)
                        spriteBatch.Draw(PrimaryWeaponIconTexture[en], thisPosition + primaryIconOffset, null, Color.White * PrimaryHUDFadeAmount[en], 0f, IconTextureOrigin, 1f, SpriteEffects.None, 0.198f);
 
                    
                    #region Extended?
                    if (DrawExtendedHUDTest(en) == true) //in case we have more missiles than fit on a normal texture
                    {
                        // The wider boxes are used when DrawExtendedHUDTest finds seven or more
                        // stocked types in 6-14.
                        spriteBatch.Draw(HUDExtendedTexture, thisPosition + missileHUDOffset, null, Color.White * MissileHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.None, 0.202f);
                        spriteBatch.Draw(HUDOverlayExtendedTexture, thisPosition + missileHUDOffset, null, Color.White * MissileHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.None, 0.200f);
                    }
                    else
                    {
                        spriteBatch.Draw(HUDTexture, thisPosition + missileHUDOffset, null, Color.White * MissileHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.None, 0.202f);

                        spriteBatch.Draw(HUDOverlayTexture, thisPosition + missileHUDOffset, null, Color.White * MissileHUDFadeAmount[en], 0f, HUDTextureOrigin, 1f, SpriteEffects.None, 0.200f);
                    }
                    #endregion

                    if (MissileWeaponIconTexture[en] != null)
                        spriteBatch.Draw(MissileWeaponIconTexture[en], thisPosition + missileIconOffset, null, Color.White * MissileHUDFadeAmount[en], 0f, IconTextureOrigin, 1f, SpriteEffects.None, 0.198f);

                    DrawHUDAmmoBar(spriteBatch, en, thisPosition);
                    DrawHUDInventorySquares(spriteBatch, en, thisPosition);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Counts the secondary types 6-14 that have ammo. Nine such types exist, and at seven or
        /// more the missile HUD switches to the wider texture. Example: six stocked types keep the
        /// normal box; a seventh switches it.
        /// </summary>
        private static bool DrawExtendedHUDTest(int index)
        {
            int missileCount = 0;

            for (int i = 6; i < 15; i++)
            {
                if (WeaponInventory[index].weapon[i].Ammo > 0)
                {
                    missileCount++;
                }
            }

            if (missileCount >= 7)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws one 86 px by 20 px bar per side: for the pending pickup type if there is one, else
        /// for the selected type, else an empty background. Above LowAmmo the bar is a solid gauge
        /// of Ammo / MaxAmmo. At or below LowAmmo it becomes a dark red background with a red
        /// overlay: a stretch of bullet texture for primaries, or one icon per remaining round for
        /// secondaries.
        /// </summary>
        private static void DrawHUDAmmoBar(SpriteBatch spriteBatch, int index, Vector2 playerPosition)
        {
            // The primary bar's left edge sits at (41, 30) from the ship. The gauge code moves it
            // right by the unfilled width, so the primary gauge drains toward its right end.
            Vector2 ammoBarPos = new Vector2(41f, 30f);

            // Start of the row of low-ammo icons on the missile side, left of and below the ship.
            Vector2 iconAmmoOffset = playerPosition + new Vector2(-105f, 38);

            // A pending primary pickup is drawn in place of the selected weapon.
            if (isPrimaryPickedUpType[index] >= 0)
            {
                if (WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].Ammo > WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].LowAmmo)
                {
                    // Example: 50 of 200 rounds gives 0.25 × 86 = 21.5 px; the left edge moves to
                    // 41 + 86 − 21.5 = 105.5, so the gauge covers x 105 to about 126 from the
                    // ship, right-aligned.
                    float AmmoWidth = ((float)WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].Ammo / WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].MaxAmmo) * ammoBarWidth;
                    ammoBarPos.X += ammoBarWidth - AmmoWidth;

                    Rectangle Gauge = new Rectangle((int)playerPosition.X + (int)ammoBarPos.X, (int)playerPosition.Y + (int)ammoBarPos.Y, (int)AmmoWidth, 20);
                    // The gauge takes its faded colour from PrimaryHUDAmmoColor instead of
                    // multiplying by the fade amount here.
                    spriteBatch.Draw(PlayerManager.BlankTexture, Gauge, null, PrimaryHUDAmmoColor[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
                }
                else
                {
                    Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)ammoBarPos.X, (int)playerPosition.Y + (int)ammoBarPos.Y, ammoBarWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * PrimaryHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);

                    // Only types 0-5 get the bullet strip.
                    if (isPrimaryPickedUpType[index] >= 0 && isPrimaryPickedUpType[index] <= 5)
                    {
                        // Scaled against LowAmmo rather than MaxAmmo, so the low stretch fills the
                        // whole bar width again. Example: 5 rounds with LowAmmo 20 give 21.5 px,
                        // drawn from the left 21 px of the bullet texture and right-aligned like
                        // the gauge.
                        float segments = ((float)WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].Ammo / WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].LowAmmo) * ammoBarWidth;
                        ammoBarPos.X += ammoBarWidth - segments;
                        Rectangle segment = new Rectangle(0, 0, (int)segments, 20);
                        Vector2 lowShotsPos = new Vector2(playerPosition.X + (int)ammoBarPos.X, playerPosition.Y + (int)ammoBarPos.Y);

                        spriteBatch.Draw(LowAmmoBullettTexture, lowShotsPos, segment, LowAmmoShotsColor * PrimaryHUDFadeAmount[index], 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.201f);
                    }
                }
            }
            else if (SelectedPrimaryWeapon[index] >= 0)
            {
                // Same drawing as the pickup case, for the selected primary.
                if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].LowAmmo)
                {
                    float AmmoWidth = ((float)WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo / WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].MaxAmmo) * ammoBarWidth;
                    ammoBarPos.X += ammoBarWidth - AmmoWidth;

                    Rectangle Gauge = new Rectangle((int)playerPosition.X + (int)ammoBarPos.X, (int)playerPosition.Y + (int)ammoBarPos.Y, (int)AmmoWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, Gauge, null, PrimaryHUDAmmoColor[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
                }
                else
                {
                    Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)ammoBarPos.X, (int)playerPosition.Y + (int)ammoBarPos.Y, ammoBarWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * PrimaryHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);

                    if (SelectedPrimaryWeapon[index] >= 0 && SelectedPrimaryWeapon[index] <= 5)
                    {
                        float segments = ((float)WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo / WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].LowAmmo) * ammoBarWidth;
                        ammoBarPos.X += ammoBarWidth - segments;
                        Rectangle segment = new Rectangle(0, 0, (int)segments, 20);
                        Vector2 lowShotsPos = new Vector2(playerPosition.X + (int)ammoBarPos.X, playerPosition.Y + (int)ammoBarPos.Y);

                        spriteBatch.Draw(LowAmmoBullettTexture, lowShotsPos, segment, LowAmmoShotsColor * PrimaryHUDFadeAmount[index], 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.201f);
                    }
                }
            }
            else
            {
                // No primary selected (-1): only the dark background is drawn, so an empty side
                // still shows a bar.
                Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)ammoBarPos.X, (int)playerPosition.Y + (int)ammoBarPos.Y, ammoBarWidth, 20);
                spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * PrimaryHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
            }

            //Draw Missile HUD Ammo Bar
            if (isMissilePickedUpType[index] >= 6)
            {
                // Missile gauges are anchored at missileAmmoBarPos (-125, 30) and grow to the
                // right, mirroring the primary side.
                if (WeaponInventory[index].weapon[isMissilePickedUpType[index]].Ammo > WeaponInventory[index].weapon[isMissilePickedUpType[index]].LowAmmo)
                {
                    float AmmoWidth = ((float)WeaponInventory[index].weapon[isMissilePickedUpType[index]].Ammo / WeaponInventory[index].weapon[isMissilePickedUpType[index]].MaxAmmo) * ammoBarWidth;
                    Rectangle Gauge = new Rectangle((int)playerPosition.X + (int)missileAmmoBarPos.X, (int)playerPosition.Y + (int)missileAmmoBarPos.Y, (int)AmmoWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, Gauge, null, MissileHUDAmmoColor[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
                }
                else
                {
                    Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)missileAmmoBarPos.X, (int)playerPosition.Y + (int)missileAmmoBarPos.Y, ammoBarWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * MissileHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);

                    // Missiles and supers (6-8, 12-14) draw one missile icon per remaining round,
                    // 12 px apart. Example: 3 rounds left put icons at x -105, -93 and -81 from
                    // the ship. The icon count follows Ammo, so this row is drawn only in the
                    // low-ammo branch.
                    if ((isMissilePickedUpType[index] >= 6 && isMissilePickedUpType[index] <= 8) || 
                        (isMissilePickedUpType[index] >= 12 && isMissilePickedUpType[index] <= 14))
                    {
                        for (int i = 0; i < WeaponInventory[index].weapon[isMissilePickedUpType[index]].Ammo; i++)
                        {
                            spriteBatch.Draw(LowAmmoMissileTexture, iconAmmoOffset, null, LowAmmoShotsColor * MissileHUDFadeAmount[index], 0f, new Vector2(2, 6), 1f, SpriteEffects.None, 0.201f);
                            iconAmmoOffset.X += 12f;
                        }
                    }
                    else if (isMissilePickedUpType[index] >= 9 && isMissilePickedUpType[index] <= 11)
                    {
                        // Mines and the deployable turret (9-11) draw mine icons instead of
                        // missile icons.
                        for (int i = 0; i < WeaponInventory[index].weapon[isMissilePickedUpType[index]].Ammo; i++)
                        {
                            spriteBatch.Draw(LowAmmoMineTexture, iconAmmoOffset, null, LowAmmoShotsColor * MissileHUDFadeAmount[index], 0f, new Vector2(6, 6), 1f, SpriteEffects.None, 0.201f);
                            iconAmmoOffset.X += 15f;
                        }
                    }
                }
            }
            else if (SelectedMissileWeapon[index] >= 6)
            {
                // Same drawing for the selected secondary when no pickup is pending.
                if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo > WeaponInventory[index].weapon[SelectedMissileWeapon[index]].LowAmmo)
                {
                    float AmmoWidth = ((float)WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo / WeaponInventory[index].weapon[SelectedMissileWeapon[index]].MaxAmmo) * ammoBarWidth;
                    Rectangle Gauge = new Rectangle((int)playerPosition.X + (int)missileAmmoBarPos.X, (int)playerPosition.Y + (int)missileAmmoBarPos.Y, (int)AmmoWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, Gauge, null, MissileHUDAmmoColor[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
                }
                else
                {
                    Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)missileAmmoBarPos.X, (int)playerPosition.Y + (int)missileAmmoBarPos.Y, ammoBarWidth, 20);
                    spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * MissileHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);

                    if ((SelectedMissileWeapon[index] >= 6 && SelectedMissileWeapon[index] <= 8) ||
                        (SelectedMissileWeapon[index] >= 12 && SelectedMissileWeapon[index] <= 14))
                    {
                        for (int i = 0; i < WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo; i++)
                        {
                            spriteBatch.Draw(LowAmmoMissileTexture, iconAmmoOffset, null, LowAmmoShotsColor * MissileHUDFadeAmount[index], 0f, new Vector2(2, 6), 1f, SpriteEffects.None, 0.201f);
                            iconAmmoOffset.X += 12f;
                        }
                    }
                    else if (SelectedMissileWeapon[index] >= 9 && SelectedMissileWeapon[index] <= 11)
                    {
                        for (int i = 0; i < WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo; i++)
                        {
                            spriteBatch.Draw(LowAmmoMineTexture, iconAmmoOffset, null, LowAmmoShotsColor * MissileHUDFadeAmount[index], 0f, new Vector2(6, 6), 1f, SpriteEffects.None, 0.201f);
                            iconAmmoOffset.X += 17f;
                        }
                    }
                }
            }
            else
            {
                // No secondary selected (-1): background only.
                Rectangle BackgroundBar = new Rectangle((int)playerPosition.X + (int)missileAmmoBarPos.X, (int)playerPosition.Y + (int)missileAmmoBarPos.Y, ammoBarWidth, 20);
                spriteBatch.Draw(PlayerManager.BlankTexture, BackgroundBar, null, LowAmmoBGBarColor * MissileHUDFadeAmount[index], 0f, Vector2.Zero, SpriteEffects.None, 0.2015f);
            }
        }

        /// <summary>
        /// Draws one small square per stocked weapon type, stacked upward 9 px apart in type order:
        /// primaries at x 104 and secondaries at x -115 from the ship. The colour marks the group
        /// (yellow bullets, aqua lasers, red missiles, lime mines, violet supers); the selected
        /// type is bright and the others are darkened. Types without ammo take no slot, so the
        /// squares stay packed. Example: stocked primaries 0, 3 and 4 give y offsets 24, 15 and 6.
        /// </summary>
        private static void DrawHUDInventorySquares(SpriteBatch spriteBatch, int index, Vector2 playerPosition)
        {
            //draw inventory squares above label
            //just show that player has weapon... Then fill in color of current selected weapon.
            int j = 0;
            Vector2 rectPos = Vector2.Zero;
            for (int i = 0; i < 6; i++)
            {
                // j counts only the squares already drawn, so the position moves up just for
                // stocked types.
                rectPos = playerPosition + new Vector2(104, 24 + (-9 * j));
                if (WeaponInventory[index].weapon[i].Ammo > 0)
                {
                    if (i >= 0 && i <= 2)
                    {
                        if (SelectedPrimaryWeapon[index] == i)
                        {                           
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, bullettColor * PrimaryHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }
                        else
                        {
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, bullettColorDark * PrimaryHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }

                        j += 1;
                    }
                    else if (i >= 3 && i <= 5)
                    {
                        if (SelectedPrimaryWeapon[index] == i)
                        {                            
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, laserColor * PrimaryHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }
                        else
                        {
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, laserColorDark * PrimaryHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }

                        j += 1;
                    }
                } 
            }

            // Reset so the secondary stack starts again at the bottom.
            j = 0;
            rectPos = Vector2.Zero;
            // Nine secondary types; the group tests below pick missiles (6-8), mines (9-11) and
            // supers (12-14).
            for (int i = 6; i < 15; i++)
            {
                rectPos = playerPosition + new Vector2(-115, 24 + (-9 * j));
                if (WeaponInventory[index].weapon[i].Ammo > 0)
                {                   
                    if (i >= 6 && i <= 8)
                    {
                        if (SelectedMissileWeapon[index] == i)
                        {                          
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, missileColor * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }
                        else
                        {
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, missileColorDark * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }

                        j += 1;
                    }
                    else if (i >= 9 && i <= 11)
                    {
                        if (SelectedMissileWeapon[index] == i)
                        {                           
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, deploysColor * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }
                        else
                        {
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, deploysColorDark * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }

                        j += 1;
                    }
                    else if (i >= 12 && i <= 14)
                    {
                        if (SelectedMissileWeapon[index] == i)
                        {                            
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, superColor * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }
                        else
                        {
                            spriteBatch.Draw(InventoryRectTexture, rectPos, null, superColorDark * MissileHUDFadeAmount[index], 0f, inventorySquaresOrigin, 1f, SpriteEffects.None, 0.201f);
                        }

                        j += 1;
                    }
                }
            }

        }
        #endregion

        #region Animation Update functions

        /// <summary>
        /// Counts down the repulse cooldown, then shows both ready glows on the ship, turned with
        /// it, only while the cooldown has expired, the player is alive and repulse is allowed. The
        /// timer keeps falling below zero while the repulse is unused; input checks only for &lt;=
        /// 0 and resets it to 8000.
        /// </summary>
        private static void UpdateRepulsorIndicator(int index, GameTime gameTime)
        {
            Player player = PlayerManager.PlayerList[index];

            // Uses the Milliseconds component of the elapsed time, a whole number, unlike the
            // fractional TotalMilliseconds the weapon cooldowns use.
            RepulseCooldownTimer[index] -= gameTime.ElapsedGameTime.Milliseconds;
            if (RepulseCooldownTimer[index] <= 0 && !player.Dead && WeaponsManager.isRepulserAllowed)
            {
                RepulsorLightAnimation[index][0].Active = true;
                RepulsorLightAnimation[index][0].Position = player.Position;
                RepulsorLightAnimation[index][0].Angle = player.Rotation;

                RepulsorLightAnimation[index][1].Active = true;
                RepulsorLightAnimation[index][1].Position = player.Position;
                RepulsorLightAnimation[index][1].Angle = player.Rotation;
            }
            else
            {
                RepulsorLightAnimation[index][0].Active = false;
                RepulsorLightAnimation[index][1].Active = false;
            }
            RepulsorLightAnimation[index][0].Update(gameTime);
            RepulsorLightAnimation[index][1].Update(gameTime);
        }

        /// <summary>
        /// Keeps the plasma glow 60 units ahead of the ship along its facing and scales it with the
        /// charge count: 0 charges is invisible, 5 is scale 1 and the maximum of 10 is scale 2.
        /// </summary>
        private static void UpdateChargeAnimation(int index, GameTime gameTime)
        {
            if (PlasmaSoundTimer[index] > 0)
            {
                PlasmaSoundTimer[index] -= gameTime.ElapsedGameTime.Milliseconds;
            }
            Player player = PlayerManager.PlayerList[index];

            // AngleToVector gives the unit facing; rotation 0 gives (0, −1), so for a ship
            // pointing up the glow sits 60 px above it.
            PlasmaChargeAnimation[index].Position = player.Position + AngleToVector(player.Rotation) * 60f;
            PlasmaChargeAnimation[index].Angle = player.Rotation;
            PlasmaChargeAnimation[index].Scale = PlasmaChargeCounter[index] / 5f;
            PlasmaChargeAnimation[index].Update(gameTime);
        }

        /// <summary>
        /// Fully stows the turret: body, deploy and retract animations off, and both the on and
        /// requested flags cleared, so tracking will not redeploy it on its own.
        /// </summary>
        public static void TurnOffAutoTurretAnimation(int index)
        {
            AutoTurretAnimation[index].Active = false;
            IsAutoTurretOn[index] = false;
            AutoTurretDeployAnimation[index].Active = false;
            AutoTurretRetractAnimation[index].Active = false;

            toggleAutoTurretOn[index] = false;
        }

        public static void TurnOnAutoTurretAnimation(int index)
        {
            AutoTurretAnimation[index].Active = true;
            IsAutoTurretOn[index] = false;
        }

        /// <summary>
        /// Starts the deploy animation from frame 0. IsAutoTurretOn becomes true only when
        /// UpdateAutoTurretAnimations sees this animation finish.
        /// </summary>
        private static void ActivateAutoTurret(int index)
        {
            AutoTurretDeployAnimation[index].Active = true;
            AutoTurretDeployAnimation[index].SetNextFrame(0);
        }

        /// <summary>
        /// Starts the retract animation from frame 0; UpdateAutoTurretAnimations keeps
        /// IsAutoTurretOn false while it plays.
        /// </summary>
        private static void DeactivateAutoTurret(int index)
        {
            AutoTurretRetractAnimation[index].Active = true;
            AutoTurretRetractAnimation[index].SetNextFrame(0);
        }

        /// <summary>
        /// Keeps the deploy and retract animations on the turret body and tinted by heat like it.
        /// Deploy is checked first: while it plays, the turret aim is held on the ship's heading,
        /// so the deployed turret starts aimed forward. Once deploy has ended the turret counts as
        /// on. Retract keeps the turret's last angle and holds IsAutoTurretOn false.
        /// </summary>
        private static void UpdateAutoTurretAnimations(int index, GameTime gameTime)
        {
            AutoTurretDeployAnimation[index].Position = AutoTurretAnimation[index].Position;
            AutoTurretRetractAnimation[index].Position = AutoTurretAnimation[index].Position;
            if (AutoTurretDeployAnimation[index].Active == true)
            {
                // Heat 0 gives white, 50 a colour halfway to red, and 100 full red.
                AutoTurretDeployAnimation[index].Color = Color.Lerp(Color.White, Color.Red, AutoTurretHeatCounter[index] / 100f);
                AutoTurretDeployAnimation[index].Angle = PlayerManager.PlayerList[index].Rotation;
                AutoTurretDeployAnimation[index].Update(gameTime);
                AutoTurretRotation[index] = PlayerManager.PlayerList[index].Rotation;
                
                // Once this update leaves the deploy animation inactive, deployment is complete
                // and the turret may fire from the next tracking update.
                if (AutoTurretDeployAnimation[index].Active == false)
                {
                    IsAutoTurretOn[index] = true;
                    AutoTurretDeployAnimation[index].Update(gameTime);
                }
            }
            else if (AutoTurretRetractAnimation[index].Active == true)
            {
                AutoTurretRetractAnimation[index].Color = Color.Lerp(Color.White, Color.Red, AutoTurretHeatCounter[index] / 100f);
                AutoTurretRetractAnimation[index].Angle = AutoTurretAnimation[index].Angle;
                AutoTurretRetractAnimation[index].Update(gameTime);
                IsAutoTurretOn[index] = false;

                if (AutoTurretRetractAnimation[index].Active == false)
                {
                    AutoTurretRetractAnimation[index].Update(gameTime);
                }
            }
        }

        /// <summary>
        /// While deployed, the turret cools slightly, finds the nearest target within
        /// Options.AutoTurretRadius, turns toward where that target is predicted to be by at most
        /// 8° per update, and fires a type 0 shot from the ship every 250 ms, adding 4 heat.
        /// Afterwards heat is clamped, overheat and recovery are handled, an automatic redeploy
        /// starts if wanted, and the body is placed on the ship.
        /// </summary>
        private static void UpdateAutoTurretTracking(int index, GameTime gameTime)
        {
            Vector2 pos = PlayerManager.PlayerList[index].Position;
            if (IsAutoTurretOn[index])
            {
                AutoTurretCooldownTimer[index] -= gameTime.ElapsedGameTime.Milliseconds;

                //cool down
                AutoTurretHeatCounter[index] -= 0.25f;

                //first find closest object within range
                float closestObjectDistance = 0;
                Vector2 hostileTargetVelocity = Vector2.Zero;
                // (-100, -100) comes back when nothing is in range; only the X coordinate is
                // tested below.
                Vector2 enemyPosition = FindClosestObject(out closestObjectDistance, Options.AutoTurretRadius, pos, index, true, out hostileTargetVelocity);

                if (enemyPosition.X != -100)
                {
                    float williamsRotation;
                    float diffAngle;
                    //make lead target work
                    float distance = Vector2.Distance(enemyPosition, pos);
                    // Lead: a first flight time is distance / 30, then it is recomputed once
                    // against the predicted spot. Example: a target 300 away gives 10; moving at
                    // (3, 0) it is predicted 30 further along, and the distance to that point
                    // divided by 30 gives the time used for the aim point.
                    float travelTime = distance / 30f;
                    travelTime = Vector2.Distance((enemyPosition + (hostileTargetVelocity * travelTime)), pos) / 30f;

                    williamsRotation = VectorToAngle((enemyPosition + (hostileTargetVelocity * travelTime)) - pos);

                    // Difference between the current aim and the wanted aim. After wrapping into
                    // [0, 2π], a value above π means the wanted angle is nearer by turning
                    // positive; otherwise by turning negative.
                    float autoTurretRotation = AutoTurretRotation[index] - williamsRotation;
                    diffAngle = RadToDeg(AutoTurretRotation[index]);
                    float diffAngleLead = RadToDeg(autoTurretRotation);

                    float calCulatedRotation = KeepRotationUnderTwoPI(autoTurretRotation);
                    autoTurretRotation = calCulatedRotation;
                    // Example: aim 0.1 rad and wanted 6.0 rad give −5.9, which wraps to about
                    // 0.38; that is under π, so the aim turns by −0.1396 to about −0.04, which
                    // wraps to about 6.24, moving the short way across zero.
                    if (autoTurretRotation > Math.PI)
                    {
                        // A gap smaller than one step is closed exactly, so the aim lands on the
                        // target angle instead of overshooting and swinging back.
                        if (Math.Abs(autoTurretRotation - (2 * Math.PI)) < AutoTurretRotRate)
                        {
                            AutoTurretRotation[index] += (float)Math.Abs(autoTurretRotation - (2 * Math.PI));
                        }
                        else
                        {
                            AutoTurretRotation[index] += AutoTurretRotRate;
                        }
                    }
                    else if (autoTurretRotation <= Math.PI)
                    {
                        // Same snap for the negative direction: the remaining difference is
                        // subtracted in full when it is under one step.
                        if (autoTurretRotation < AutoTurretRotRate)
                        {
                            AutoTurretRotation[index] -= autoTurretRotation;
                        }
                        else
                        {
                            AutoTurretRotation[index] -= AutoTurretRotRate;
                        }
                    }

                    AutoTurretRotation[index] = KeepRotationUnderTwoPI(AutoTurretRotation[index]);
 
                    // Firing waits only for the cooldown, not for the aim to line up with the
                    // target.
                    if (AutoTurretCooldownTimer[index] <= 0)
                    {
                        // Turret shots go through AddProjectile like the player's own primary fire
                        // but spend no ammo; flipFlop -1 still plays the machine-gun sound.
                        AddProjectile(index, pos, PlayerManager.PlayerList[index].Velocity, AutoTurretRotation[index], 0, -1);

                        AutoTurretCooldownTimer[index] = AutoTurretFireInterval;
                        AutoTurretHeatCounter[index] += 4f;
                    }
                }
            }
            else
            {
                // A stowed turret cools twice as fast as a deployed one.
                AutoTurretHeatCounter[index] -= 0.5f;
            }


            // Clamping keeps heat in 0-100, the range the colour tint and the 50 and 5 thresholds
            // below expect.
            if (AutoTurretHeatCounter[index] < 0)
            {
                AutoTurretHeatCounter[index] = 0;
            }
            // Overheat: heat is held at 100 and the turret is forced to retract. Example with
            // updates 16.7 ms apart: the 15 updates between shots remove 3.75 heat against 4 added
            // per shot, so continuous fire climbs by about 0.25 per shot.
            if (AutoTurretHeatCounter[index] >= 100)
            {
                AutoTurretHeatCounter[index] = 100;
                isAutoTurretOverHeated[index] = true;
                DeactivateAutoTurret(index);
                AudioManager.PlayPlayerSound("autoturretOverheat", index);
                AudioManager.PlayPlayerSound("autoturretRetract", index);
            }
            // Recovery threshold. At 0.5 per update while stowed, falling from 100 to 50 takes 100
            // updates.
            if (isAutoTurretOverHeated[index] == true && AutoTurretHeatCounter[index] <= 50)
            {
                isAutoTurretOverHeated[index] = false;
            }
            // Automatic redeploy once heat is 5 or less, but only if the player still wants the
            // turret on, it is not already on and no animation is playing; a player who switched
            // it off is not redeployed.
            if (isAutoTurretOverHeated[index] == false && AutoTurretHeatCounter[index] <= 5 && toggleAutoTurretOn[index] == true && IsAutoTurretOn[index] == false && AutoTurretRetractAnimation[index].Active == false && AutoTurretDeployAnimation[index].Active == false)
            {
                ActivateAutoTurret(index);
                AudioManager.PlayPlayerSound("autoturretDeploy", index);
            }
            
            // The body is placed and updated even while stowed; Draw decides from IsAutoTurretOn
            // whether to show it.
            AutoTurretAnimation[index].Color = Color.Lerp(Color.White, Color.Red, AutoTurretHeatCounter[index] / 100f);
            AutoTurretAnimation[index].Position = pos;
            AutoTurretAnimation[index].Angle = AutoTurretRotation[index];

            AutoTurretAnimation[index].Update(gameTime);
        }

        private static float DetermineRotDir(Vector2 objectPosition, float objectRotation, float RotationRate, Vector2 targetPosition)
        {
            float rotDiff = 0;
            //calculate the distance between where we are pointing now and where we want to point
            float targetAngle = VectorToAngle(targetPosition - objectPosition);
            float degAngle = RadToDeg(targetAngle);
            Console.WriteLine("TargetAngle: " + degAngle);
            float diffAngle = 0;
            if (targetAngle < 0) { diffAngle = objectRotation - (float)Math.PI * 2.0f - targetAngle; }
            else { diffAngle = objectRotation - targetAngle; }
            float ndegDIff = RadToDeg(diffAngle);

            Console.WriteLine("DiffAngle: " + ndegDIff);

            if (diffAngle <= 0)
            {
                if (Math.Abs(diffAngle) < RotationRate)
                {
                    rotDiff =  Math.Abs(diffAngle);
                    Console.WriteLine("right Diff");
                }
                else
                {
                    rotDiff = RotationRate;
                    Console.WriteLine("right Rate");
                }
            }
            else if (diffAngle < RotationRate)
            {
                rotDiff = - diffAngle;
                Console.WriteLine("left Diff");
            }
            else
            {
                rotDiff = -RotationRate;
                Console.WriteLine("left Rate");
            }

            return rotDiff;
        }
        #endregion
        #region HUD
        /// <summary>
        /// Each update, a side whose delay has run out loses 0.02 opacity, so a full HUD fades out
        /// over 50 updates after its 500 ms hold. Both delays keep counting down below zero. The
        /// bar colours are then rescaled by the new fade amounts, and on the first update of a
        /// round both fades are forced to 0.
        /// </summary>
        private static void UpdateHUDFade(int index, GameTime gameTime)
        {
            if (PrimaryHUDFadeDelay[index] <= 0)
            {
                PrimaryHUDFadeAmount[index] -= .02f;
            }
            if (MissileHUDFadeDelay[index] <= 0)
            {
                MissileHUDFadeAmount[index] -= .02f;
            }

            // The delay is lowered after the fade test, so fading starts on the update after the
            // delay first reaches zero or less.
            PrimaryHUDFadeDelay[index] -= gameTime.ElapsedGameTime.Milliseconds;
            MissileHUDFadeDelay[index] -= gameTime.ElapsedGameTime.Milliseconds;

            if (PrimaryHUDFadeAmount[index] < 0)
            {
                PrimaryHUDFadeAmount[index] = 0;
            }
            if (MissileHUDFadeAmount[index] < 0)
            {
                MissileHUDFadeAmount[index] = 0;
            }

            // Multiplying a Color by a float scales all four channels, fading the gauge together
            // with the rest of the HUD.
            PrimaryHUDAmmoColor[index] = PrimaryAmmoColorHolder[index] * PrimaryHUDFadeAmount[index];
            MissileHUDAmmoColor[index] = MissileAmmoColorHolder[index] * MissileHUDFadeAmount[index];
            // Done last, so a HUD refresh made during this first update is hidden too.
            if (isFirstUpdate == true)
            {
                PrimaryHUDFadeAmount[index] = 0;
                MissileHUDFadeAmount[index] = 0;
            }
        }

        /// <summary>
        /// Returns true only on the update where the selected primary first reaches LowAmmo or
        /// less. Later low updates return false until ammo rises above LowAmmo and clears the
        /// latch. Example with LowAmmo 20: going from 21 to 20 reports once, and 19, 18 and so on
        /// stay quiet.
        /// </summary>
        private static bool CheckPrimaryAmmo(int index)
        {
            if (SelectedPrimaryWeapon[index] >= 0)
            {
                if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo <= WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].LowAmmo)
                {
                    if (!isPrimaryAmmoLow[index])
                    {
                        isPrimaryAmmoLow[index] = true;
                        return true;
                    }
                }
                else
                {
                    isPrimaryAmmoLow[index] = false;
                }
            }

            return false;
        }

        /// <summary>
        /// Same edge detection for the missile side, counting a selection of 6 or more as real.
        /// </summary>
        private static bool CheckMissileAmmo(int index)
        {
            if (SelectedMissileWeapon[index] >= 6)
            {
                if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo <= WeaponInventory[index].weapon[SelectedMissileWeapon[index]].LowAmmo)
                {
                    if (!isMissileAmmoLow[index])
                    {
                        isMissileAmmoLow[index] = true;
                        return true;
                    }
                }
                else
                {
                    isMissileAmmoLow[index] = false;
                }
            }

            return false;
        }

        /// <summary>
        /// Refreshes a side when its weapon was switched, a pickup is flagged, or its ammo just
        /// dropped into low. A refresh picks the icon and the red-to-green bar colour, shows that
        /// side fully and restarts its 500 ms hold; the fade then runs every update. Example: 60 of
        /// 200 rounds gives Percent 0.3, a colour 30% of the way from red to green.
        /// </summary>
        private static void UpdateWeaponHUD(int index, GameTime gameTime)
        {
            bool primaryAmmoLow = CheckPrimaryAmmo(index);
            bool missileAmmoLow = CheckMissileAmmo(index);
            if (isPrimaryWeaponSwitched[index] == true || isPrimaryPickedUp[index] == true || primaryAmmoLow == true)
            {
                // A flagged pickup shows that weapon. Its type stays set afterwards, so
                // DrawHUDAmmoBar keeps drawing the picked-up weapon's bar until a later refresh
                // without a pickup resets it to -1.
                if (isPrimaryPickedUpType[index] >= 0 && isPrimaryPickedUp[index] == true)
                {
                    AssignPrimaryIconTexture(index, isPrimaryPickedUpType[index]);
                    float Percent = (((float)WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].Ammo / (float)WeaponInventory[index].weapon[isPrimaryPickedUpType[index]].MaxAmmo));                    
                    PrimaryAmmoColorHolder[index] = Color.Lerp(initialIconColor, finalIconColor, Percent);
                }
                else
                {
                    // With no selection (-1), AssignPrimaryIconTexture shows the empty-ammo
                    // overlay and the bar colour keeps its last value.
                    AssignPrimaryIconTexture(index, SelectedPrimaryWeapon[index]);
                    if (SelectedPrimaryWeapon[index] >= 0)
                    {
                        float Percent = (((float)WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo / (float)WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].MaxAmmo));
                        PrimaryAmmoColorHolder[index] = Color.Lerp(initialIconColor, finalIconColor, Percent);
                        isPrimaryPickedUpType[index] = -1;
                    }
                }

                // Both triggers are used up here, so one switch or pickup causes exactly one
                // refresh.
                isPrimaryPickedUp[index] = false;
                isPrimaryWeaponSwitched[index] = false;
                PrimaryHUDFadeAmount[index] = 1;
                PrimaryHUDFadeDelay[index] = WeaponHUDFadeDelay;
                LastSelectedPrimaryWeapon[index] = SelectedPrimaryWeapon[index];
            }

            // Missile side, handled the same way as the primary side above.
            if (isMissileWeaponSwitched[index] == true || isMissilePickedUp[index] == true || missileAmmoLow == true)
            {
                if (isMissilePickedUpType[index] >= 0 && isMissilePickedUp[index] == true)
                {
                    AssignMissileIconTexture(index, isMissilePickedUpType[index]);
                    float Percent = (((float)WeaponInventory[index].weapon[isMissilePickedUpType[index]].Ammo / (float)WeaponInventory[index].weapon[isMissilePickedUpType[index]].MaxAmmo));
                    MissileAmmoColorHolder[index] = Color.Lerp(initialIconColor, finalIconColor, Percent);
                }
                else
                {
                    AssignMissileIconTexture(index, SelectedMissileWeapon[index]);
                    if (SelectedMissileWeapon[index] >= 6)
                    {                      
                        float Percent = (((float)WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo / (float)WeaponInventory[index].weapon[SelectedMissileWeapon[index]].MaxAmmo));
                        MissileAmmoColorHolder[index] = Color.Lerp(initialIconColor, finalIconColor, Percent);
                        isMissilePickedUpType[index] = -1;
                    }
                }

                isMissilePickedUp[index] = false;
                isMissileWeaponSwitched[index] = false;
                MissileHUDFadeAmount[index] = 1;
                MissileHUDFadeDelay[index] = WeaponHUDFadeDelay;
                LastSelectedMissileWeapon[index] = SelectedMissileWeapon[index];
            }

            UpdateHUDFade(index, gameTime);
        }

        /// <summary>
        /// Maps a secondary type 6-14 to its HUD icon and -1 to the empty overlay; any other value
        /// leaves the current icon in place.
        /// </summary>
        private static void AssignMissileIconTexture(int index, int type)
        {
            if (type == -1)
            {
                MissileWeaponIconTexture[index] = AmmoEmptyOverlayTexture;
            }
            else if (type == 6)
            {
                MissileWeaponIconTexture[index] = BasicMissileOverlayTexture;
            }
            else if (type == 7)
            {
                MissileWeaponIconTexture[index] = HomingOverlayTexture;
            }
            else if (type == 8)
            {
                MissileWeaponIconTexture[index] = SwarmOverlayTexture;
            }
            else if (type == 9)
            {
                MissileWeaponIconTexture[index] = MineOverlayTexture;
            }
            else if (type == 10)
            {
                MissileWeaponIconTexture[index] = MagMineOverlayTexture;
            }
            else if (type == 11)
            {
                MissileWeaponIconTexture[index] = TurretOverlayTexture;
            }
            else if (type == 12)
            {
                MissileWeaponIconTexture[index] = NukeOverlayTexture;
            }
            else if (type == 13)
            {
                MissileWeaponIconTexture[index] = DFlowerOverlayTexture;
            }
            else if (type == 14)
            {
                MissileWeaponIconTexture[index] = VortexOverlayTexture;
            }
        }

        /// <summary>
        /// Maps a primary type 0-5 to its HUD icon and -1 to the empty overlay; any other value
        /// leaves the current icon in place.
        /// </summary>
        private static void AssignPrimaryIconTexture(int index, int type)
        {
            if (type == -1)
            {
                PrimaryWeaponIconTexture[index] = AmmoEmptyOverlayTexture;
            }
            else if (type == 0)
            {
                PrimaryWeaponIconTexture[index] = MGOverlayTexture;
            }
            else if (type == 1)
            {
                PrimaryWeaponIconTexture[index] = GGOverlayTexture;
            }
            else if (type == 2)
            {
                PrimaryWeaponIconTexture[index] = SpreadOverlayTexture;
            }
            else if (type == 3)
            {
                PrimaryWeaponIconTexture[index] = BasicLaserOverlayTexture;
            }
            else if (type == 4)
            {
                PrimaryWeaponIconTexture[index] = PlasmaOverlayTexture;
            }
            else if (type == 5)
            {
                PrimaryWeaponIconTexture[index] = DisruptorOverlayTexture;
            }
        }

        #endregion

        #region Weapons Brain

        /// <summary>
        /// Reads one player's gamepad, or hands over to HandleKeyboardMouseInput when
        /// Options.IsKeyboardMouseEnabled names this player. A live player switches weapons with
        /// the shoulders, fires the primary with the right trigger and missiles with the left,
        /// repulses with Y and toggles the turret with the D-pad; retro mode only fires single
        /// bullets. A dead player may still cycle weapons while respawning or warping.
        /// </summary>
        public static void HandleControllerInput(GamePadState gamePadState, GamePadState lastGamePadState, KeyboardState keyState, KeyboardState lastKeyState, MouseState mouseState, MouseState lastMouseState, Player player, GameTime gameTime)
        {
            if (Options.IsKeyboardMouseEnabled == player.PlayerIndex)
            {
                HandleKeyboardMouseInput(keyState, lastKeyState, mouseState, lastMouseState, player, gameTime);
            }
            else
            {
                int index = player.PlayerIndex;
                if (!player.Dead)
                {
                    if (Options.CurrentGameMode != Options.GameModes.Retro)
                    {
                        // The shoulders act on the press edge (pressed now, released last frame),
                        // so holding one switches only once.
                        if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                        {
                            if (lastGamePadState.Buttons.RightShoulder == ButtonState.Released)
                            {
                                switchPrimary(index, player);
                            }
                        }
                        if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                        {
                            if (lastGamePadState.Buttons.LeftShoulder == ButtonState.Released)
                            {
                                switchMissile(index, player);
                            }
                        }

                        // Stored charge is dropped whenever plasma is not selected. switchPrimary
                        // fires any charge before leaving plasma, so this only clears leftover
                        // values.
                        if (SelectedPrimaryWeapon[index] != 4)
                        {
                            PlasmaChargeCounter[index] = 0;
                            PlasmaChargeTimer[index] = 0;
                        }
                        // Held past halfway, the primary fires again each time the cooldown
                        // allows; plasma builds charge instead.
                        if (gamePadState.Triggers.Right > 0.5)
                        {
                            if (PrimaryCooldownTimer[index] <= 0)
                            {
                                if (SelectedPrimaryWeapon[index] == 4) // plasma special behaviour while charging
                                {
                                    HandlePlasmaCharging(index, gameTime);
                                }
                                else
                                {
                                    AddPrimaryWeaponSprite(player);
                                }
                            }
                        }
                        else
                        {
                            AudioManager.StopPlayerSound("plasmaCannonCharge2", index);
                        }

                        // Below 0.2 with charge stored, the plasma shot is released. Between 0.2
                        // and 0.5 there is neither charging nor release, so a trigger resting
                        // there keeps the charge while the charge sound is stopped.
                        if ((gamePadState.Triggers.Right < 0.2) && PlasmaChargeCounter[index] > 0)
                        {
                            AddPrimaryWeaponSprite(player);
                        }

                        if (gamePadState.Triggers.Left > 0.5)
                        {
                            if (MissileCooldownTimer[index] <= 0)
                            {
                                AddMissileWeaponSprite(player);
                            }
                        }

                        if (gamePadState.Buttons.Y == ButtonState.Pressed)
                        {
                            // 8000 ms cooldown, counted down in UpdateRepulsorIndicator; holding Y
                            // just fires again as soon as it expires.
                            if (RepulseCooldownTimer[index] <= 0 && WeaponsManager.isRepulserAllowed)
                            {
                                AddRepulseWave(index, player.Position);
                                RepulseCooldownTimer[index] = 8000;
                                AudioManager.PlayPlayerSound("repulsor", index);
                            }
                        }

                        // A press of any D-pad direction this frame toggles the turret. The toggle
                        // is refused while a deploy or retract animation plays, and deploying is
                        // refused while the turret is overheated.
                        if (gamePadState.DPad.Up == ButtonState.Pressed && lastGamePadState.DPad.Up == ButtonState.Released ||
                            gamePadState.DPad.Down == ButtonState.Pressed && lastGamePadState.DPad.Down == ButtonState.Released ||
                            gamePadState.DPad.Left == ButtonState.Pressed && lastGamePadState.DPad.Left == ButtonState.Released ||
                            gamePadState.DPad.Right == ButtonState.Pressed && lastGamePadState.DPad.Right == ButtonState.Released)
                        {
                            if (isAutoTurretAllowed)
                            {
                                if (IsAutoTurretOn[index] == false && isAutoTurretOverHeated[index] == false && AutoTurretRetractAnimation[index].Active == false && AutoTurretDeployAnimation[index].Active == false)
                                {
                                    toggleAutoTurretOn[index] = true;
                                    ActivateAutoTurret(index);
                                    AudioManager.PlayPlayerSound("autoturretDeploy", index);
                                }
                                else if (IsAutoTurretOn[index] == true && AutoTurretRetractAnimation[index].Active == false && AutoTurretDeployAnimation[index].Active == false)
                                {
                                    toggleAutoTurretOn[index] = false;
                                    DeactivateAutoTurret(index);
                                    AudioManager.PlayPlayerSound("autoturretRetract", index);
                                }
                            }
                        }
                    }
                    else //retro mode shooting
                    {
                        // Retro firing is edge-triggered, by the trigger crossing 0.5 or by X,
                        // with a fixed 100 ms cooldown; AddProjectile sets damage 200 for every
                        // projectile in retro mode.
                        if (gamePadState.Triggers.Right > 0.5 && lastGamePadState.Triggers.Right < 0.5 ||
                               gamePadState.Buttons.X == ButtonState.Pressed && lastGamePadState.Buttons.X == ButtonState.Released)
                        {
                            if (PrimaryCooldownTimer[index] <= 0)
                            {
                                AddProjectile(index, player.Position, player.Velocity, player.Rotation, 200, -1);
                                PrimaryCooldownTimer[index] = 100;
                            }
                        }
                    }
                }
                else
                {
                    // here we handle dead player respawn cycling of weapons
                    if (Options.CurrentGameMode != Options.GameModes.Retro)
                    {
                        // Only while respawning or warping, when the HUD is drawn at the spawn aim
                        // sprite and shows the change.
                        if (player.isRespawning || player.IsPlayerWarping)
                        {
                            if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                            {
                                if (lastGamePadState.Buttons.RightShoulder == ButtonState.Released)
                                {
                                    switchPrimary(index, player);
                                }
                            }
                            if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                            {
                                if (lastGamePadState.Buttons.LeftShoulder == ButtonState.Released)
                                {
                                    switchMissile(index, player);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves to the next primary type, wrapping 5 to 0, without checking ammo;
        /// HandleAvailableWeapons steps past an empty type on the next update. A charged plasma
        /// shot is fired before leaving plasma, so the ammo spent on charging is not wasted. With
        /// no selection (-1) the index stays -1 but the HUD still refreshes.
        /// </summary>
        private static void switchPrimary(int index, Player player)
        {
            if (!player.Dead)
            {
                // The switch sound plays only for live players; cycling during a respawn is
                // silent.
                AudioManager.PlaySound("playerSwitchWeapon", true);
            }
            if (SelectedPrimaryWeapon[index] >= 0)
            {
                // Only a live player fires the stored charge; a dead player's charge is cleared by
                // the respawn values instead.
                if (!player.Dead && (SelectedPrimaryWeapon[index] == 4 && PlasmaChargeCounter[index] > 0))
                {
                    AddPrimaryWeaponSprite(player);
                }
                SelectedPrimaryWeapon[index]++;
                if (SelectedPrimaryWeapon[index] > 5)
                {
                    SelectedPrimaryWeapon[index] = 0;
                }
            }
            isPrimaryWeaponSwitched[index] = true;
        }
        /// <summary>
        /// Same cycle for secondaries, wrapping 14 to 6 and passing through the supers.
        /// </summary>
        private static void switchMissile(int index, Player player)
        {
            if (!player.Dead)
            {
                AudioManager.PlaySound("playerSwitchWeapon", true);
            }
            if (SelectedMissileWeapon[index] >= 6)
            {
                SelectedMissileWeapon[index]++;
                if (SelectedMissileWeapon[index] > 14)
                {
                    SelectedMissileWeapon[index] = 6;
                }
            }
            isMissileWeaponSwitched[index] = true;
        }

        /// <summary>
        /// Keyboard and mouse version of the gamepad handler: wheel up or Up switches primary,
        /// wheel down or Down switches secondary, left button or Left fires or charges, right
        /// button or Right fires missiles, Space repulses and Q toggles the turret. Releasing both
        /// the left button and the Left key with charge stored fires the plasma shot.
        /// </summary>
        public static void HandleKeyboardMouseInput(KeyboardState keyState, KeyboardState lastKeyState, MouseState mouseState, MouseState lastMousestate, Player player, GameTime gameTime)
        {
            int index = player.PlayerIndex;
            if (!player.Dead)
            {
                if (Options.CurrentGameMode != Options.GameModes.Retro)
                {
                    // The wheel direction comes from the change in the cumulative ScrollWheelValue
                    // since the last frame, so one notch switches once.
                    if (mouseState.ScrollWheelValue > lastMousestate.ScrollWheelValue ||
                        (keyState.IsKeyDown(Keys.Up) && lastKeyState.IsKeyUp(Keys.Up)))
                    {
                        switchPrimary(index, player);
                    }
                    if (mouseState.ScrollWheelValue < lastMousestate.ScrollWheelValue ||
                        (keyState.IsKeyDown(Keys.Down) && lastKeyState.IsKeyUp(Keys.Down)))
                    {
                        switchMissile(index, player);
                    }

                    if (SelectedPrimaryWeapon[index] != 4)
                    {
                        PlasmaChargeCounter[index] = 0;
                        PlasmaChargeTimer[index] = 0;
                    }

                    // Either the mouse button or the Left key counts as holding fire.
                    if (mouseState.LeftButton == ButtonState.Pressed || keyState.IsKeyDown(Keys.Left))
                    {
                        if (PrimaryCooldownTimer[index] <= 0)
                        {
                            if (SelectedPrimaryWeapon[index] == 4) // plasma special behaviour while charging
                            {
                                HandlePlasmaCharging(index, gameTime);
                            }
                            else
                            {
                                AddPrimaryWeaponSprite(player);
                            }
                        }
                    }
                    else
                    {
                        AudioManager.StopPlayerSound("plasmaCannonCharge2", index);
                    }

                    // Release requires both inputs up, so letting go of one while the other is
                    // held keeps charging.
                    if (mouseState.LeftButton == ButtonState.Released && keyState.IsKeyUp(Keys.Left) &&  PlasmaChargeCounter[index] > 0)
                    {
                        AddPrimaryWeaponSprite(player);
                    }

                    if (mouseState.RightButton == ButtonState.Pressed || keyState.IsKeyDown(Keys.Right))
                    {
                        if (MissileCooldownTimer[index] <= 0)
                        {
                            AddMissileWeaponSprite(player);
                        }
                    }

                    // The 8000 ms cooldown also limits a held Space key to one wave per cooldown.
                    if (keyState.IsKeyDown(Keys.Space))
                    {
                        if (RepulseCooldownTimer[index] <= 0 && WeaponsManager.isRepulserAllowed)
                        {
                            AddRepulseWave(index, player.Position);
                            RepulseCooldownTimer[index] = 8000;
                            AudioManager.PlayPlayerSound("repulsor", index);
                        }
                    }
                    if (keyState.IsKeyDown(Keys.Q))
                    {
                        if (isAutoTurretAllowed)
                        {
                            if (IsAutoTurretOn[index] == false && isAutoTurretOverHeated[index] == false && AutoTurretRetractAnimation[index].Active == false && AutoTurretDeployAnimation[index].Active == false)
                            {
                                toggleAutoTurretOn[index] = true;
                                ActivateAutoTurret(index);
                                AudioManager.PlayPlayerSound("autoturretDeploy", index);
                            }
                            else if (IsAutoTurretOn[index] == true && AutoTurretRetractAnimation[index].Active == false && AutoTurretDeployAnimation[index].Active == false)
                            {
                                toggleAutoTurretOn[index] = false;
                                DeactivateAutoTurret(index);
                                AudioManager.PlayPlayerSound("autoturretRetract", index);
                            }
                        }
                    }

                }
                else
                {
                    //retro mode
                    if (mouseState.LeftButton == ButtonState.Pressed && lastMousestate.LeftButton == ButtonState.Released ||
                    (keyState.IsKeyDown(Keys.Left) && lastKeyState.IsKeyUp(Keys.Left)))
                    {
                        //just to nothing extra special, for the retro levels.
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, 200, -1);
                    }
                }
            }
            else
            {
                // Dead players may only cycle weapons, and only while respawning or warping.
                if (Options.CurrentGameMode != Options.GameModes.Retro)
                {
                    if (player.isRespawning || player.IsPlayerWarping)
                    {
                        if (mouseState.ScrollWheelValue > lastMousestate.ScrollWheelValue ||
                        (keyState.IsKeyDown(Keys.Up) && lastKeyState.IsKeyUp(Keys.Up)))
                        {
                            switchPrimary(index, player);
                        }
                        if (mouseState.ScrollWheelValue < lastMousestate.ScrollWheelValue ||
                            (keyState.IsKeyDown(Keys.Down) && lastKeyState.IsKeyUp(Keys.Down)))
                        {
                            switchMissile(index, player);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one charge step per 100 ms of held fire, up to 10, spending one ammo per step, so a
        /// full charge costs 10 ammo. The charge sound is played again at each step. With no ammo
        /// left, charging stops and the sound stops, but the charge already stored is kept for
        /// release.
        /// </summary>
        private static void HandlePlasmaCharging(int index, GameTime gameTime)
        {

            if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > 0)
            {
                PlasmaChargeTimer[index] += gameTime.ElapsedGameTime.Milliseconds;

                // A step is taken only below the cap of 10, so once fully charged, holding on
                // spends no more ammo.
                if (PlasmaChargeTimer[index] >= PlasmaChargeInterval && PlasmaChargeCounter[index] < 10)
                {
                    PlasmaChargeCounter[index]++;
                    takeAwayAmmo(SelectedPrimaryWeapon[index], index);
                    PlasmaChargeTimer[index] = 0f;
                    PlasmaSoundTimer[index] = AudioManager.PlayPlayerSound("plasmaCannonCharge2", index, PlasmaSoundTimer[index]);
                }
                if (PlasmaChargeCounter[index] > 10)
                {
                    PlasmaChargeCounter[index] = 10;
                }
            }
            else
            {
                AudioManager.StopPlayerSound("plasmaCannonCharge2", index);
            }
        }

        /// <summary>
        /// Fires the selected primary: sets the cooldown from the weapon's Cooldown, spends one
        /// ammo (except for plasma, whose charge already paid) and creates that weapon's
        /// projectiles. The machine gun fires two shots with alternating flipFlop values, the
        /// second gun one shot cycling 1, 2, 0, the spread gun five shots with flipFlop 0-4, and
        /// the lasers one shot with -1. Plasma fires one shot carrying the charge count and clears
        /// the charge. With no selection it flags the HUD instead.
        /// </summary>
        private static void AddPrimaryWeaponSprite(Player player)
        {
            int index = player.PlayerIndex;
            if (SelectedPrimaryWeapon[index] >= 0)
            {
                // Plasma passes even at zero ammo, because its ammo was spent while charging and
                // the shot still has to leave.
                if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > 0 || WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 4)
                {
                    PrimaryCooldownTimer[index] = WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Cooldown;
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 0)
                    {
                        // One ammo pays for both machine-gun shots.
                        takeAwayAmmo(0, index);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, BulletFlipFlopper(index));
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, BulletFlipFlopper(index));
                        
                        return;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 1)
                    {
                        takeAwayAmmo(1, index);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, BulletFlipFlopper(index));
                        return;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 2)
                    {
                        takeAwayAmmo(2, index);
                        // All five spread shots share the same position, velocity and angle; only
                        // the flipFlop index 0-4 tells them apart.
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, 0);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, 1);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, 2);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, 3);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, 4);
                        return;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 3)
                    {
                        takeAwayAmmo(3, index);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, -1);
                        return;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 4)
                    {
                        // Damage and size scale with this count in AddProjectile; the charge is
                        // cleared so the next press starts from zero.
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, PlasmaChargeCounter[index]);
                        PlasmaChargeCounter[index] = 0;
                        PlasmaChargeTimer[index] = 0;
                        return;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 5)
                    {
                        takeAwayAmmo(5, index);
                        AddProjectile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type, -1);
                        return;
                    }
                }
            }
            else if (SelectedPrimaryWeapon[index] < 0)
            {
                isPrimaryWeaponSwitched[index] = true;
            }
        }

       

        private static void takeAwayAmmo(int weaponNumber, int index, int amountToTake = 1)
        {
            // Ammo is always deducted in game modes declared after BountyBrawl. In the earlier
            // modes it is skipped for weapons whose start option is Unlimited. This depends on the
            // GameModes declaration order.
            if (Options.CurrentGameMode > Options.GameModes.BountyBrawl || Options.thisWeaponStart[weaponNumber] != Options.WeaponStart.Unlimited)
            {
                // Callers check Ammo > 0 before firing, so a single deduction takes it to 0 at the
                // lowest.
                WeaponInventory[index].weapon[weaponNumber].Ammo -= amountToTake;
            }           
        }

        /// <summary>
        /// Fires one round of the selected secondary when it has ammo: cooldown from the weapon,
        /// one ammo spent and a new missile queued through AddMissile with flipFlop -1. An empty
        /// selection does nothing here; HandleAvailableWeapons moves on from it.
        /// </summary>
        private static void AddMissileWeaponSprite(Player player)
        {
            int index = player.PlayerIndex;
            if (SelectedMissileWeapon[index] >= 6)
            {
                if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo > 0)
                {
                    MissileCooldownTimer[index] = WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Cooldown;
                    takeAwayAmmo(SelectedMissileWeapon[index], index);
                    AddMissile(index, player.Position, player.Velocity, player.Rotation, WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Type, -1);

                    return;
                }
            }
            else if (SelectedMissileWeapon[index] < 0)
            {
                isMissileWeaponSwitched[index] = true;
            }
        }

        /// <summary>
        /// Adds each weapon in a pickup to the player's inventory by its type, then caps that slot
        /// at the weapon's MaxAmmo. It does not touch the selection or HUD flags; a selection of -1
        /// picks up the new weapon on the next HandleAvailableWeapons.
        /// </summary>
        public static void HandleWeaponPickup(List<Weapon> weaponsContained, int index)
        {
            foreach (Weapon thisWeapon in weaponsContained)
            {
                WeaponInventory[index].weapon[thisWeapon.Type].Add(thisWeapon);
                if (WeaponInventory[index].weapon[thisWeapon.Type].Ammo > thisWeapon.MaxAmmo)
                {
                    WeaponInventory[index].weapon[thisWeapon.Type].Ammo = thisWeapon.MaxAmmo;
                }
            }
        }

        /// <summary>
        /// Counts both cooldowns down by real elapsed milliseconds, stopping once at or below zero,
        /// and keeps each selection on a stocked weapon. An empty primary advances cyclically and
        /// settles on the first type with ammo, or becomes -1 after six tries; the missile side
        /// does the same over 6-14 with nine tries. A -1 selection is searched again every update,
        /// so a later pickup is selected automatically.
        /// </summary>
        public static void HandleAvailableWeapons(GameTime gameTime, int index)
        {
            if (PrimaryCooldownTimer[index] > 0)
            {
                // TotalMilliseconds keeps fractions, unlike the Milliseconds component other
                // timers here use. Example: a 16.67 ms frame lowers this timer by 16.67 but the
                // repulse timer by 16.
                PrimaryCooldownTimer[index] -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            if (MissileCooldownTimer[index] > 0)
            {
                MissileCooldownTimer[index] -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            }

                      
            if (SelectedPrimaryWeapon[index] >= 0)
            {
                // Example: type 2 empty, with types 3 and 4 holding 0 and 40 rounds: the loop
                // visits 3, then 4, and stops on 4. Landing on the sixth try without ammo sets -1,
                // but a hit on that try still wins because the ammo check comes first.
                if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo <= 0 && WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type != 4)
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        SelectedPrimaryWeapon[index]++;
                        if (SelectedPrimaryWeapon[index] > 5)
                        {
                            SelectedPrimaryWeapon[index] = 0;
                        }
                        if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > 0)
                        {
                            isPrimaryAmmoLow[index] = false;
                            break;
                        }
                        if (i == 5)
                        {
                            SelectedPrimaryWeapon[index] = -1;
                        }
                    }
                }
                else if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo <= 0 && WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 4 && PlasmaChargeCounter[index] <= 0)
                {
                    // Empty plasma stays selected while it still holds charge, so the stored shot
                    // can be released before the switch.
                    for (int i = 0; i <= 5; i++)
                    {
                        SelectedPrimaryWeapon[index]++;
                        if (SelectedPrimaryWeapon[index] > 5)
                        {
                            SelectedPrimaryWeapon[index] = 0;
                        }
                        if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > 0)
                        {
                            isPrimaryAmmoLow[index] = false;
                            break;
                        }
                        if (i == 5)
                        {
                            SelectedPrimaryWeapon[index] = -1;
                        }
                    }
                }
            }
            else 
            {
                // No primary: the pending pickup type is cleared, then the search starts from type
                // 0 and tests 1, 2, 3, 4, 5 and finally 0.
                isPrimaryPickedUpType[index] = -1;
                for (int i = 0; i <= 5; i++)
                {
                    if (SelectedPrimaryWeapon[index] < 0)
                    {
                        SelectedPrimaryWeapon[index] = 0;
                    }
                    SelectedPrimaryWeapon[index]++;
                    if (SelectedPrimaryWeapon[index] > 5)
                    {
                        SelectedPrimaryWeapon[index] = 0;
                    }
                    if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Ammo > 0)
                    {
                        isPrimaryAmmoLow[index] = false;
                        break;
                    }
                    if (i == 5)
                    {
                        SelectedPrimaryWeapon[index] = -1;
                    }
                }                
            }


            if (SelectedMissileWeapon[index] >= 6)
            {
                if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo <= 0)
                {
                    // Nine tries, one per secondary type; i only counts tries and is not the type
                    // being tested.
                    for (int i = 6; i <= 14; i++)
                    {
                        SelectedMissileWeapon[index]++;
                        if (SelectedMissileWeapon[index] > 14)
                        {
                            SelectedMissileWeapon[index] = 6;
                        }
                        if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo > 0)
                        {
                            isMissileAmmoLow[index] = false;
                            break;
                        }
                        if (i == 14)
                        {
                            SelectedMissileWeapon[index] = -1;
                        }
                    }
                }

            }
            else 
            {
                // No secondary: the pending pickup type is cleared, then the search starts at 6
                // and tests 7 through 14 and finally 6.
                isMissilePickedUpType[index] = -1;
                for (int i = 6; i <= 14; i++)
                {
                    if (SelectedMissileWeapon[index] < 0)
                    {
                        SelectedMissileWeapon[index] = 6;
                    }
                    SelectedMissileWeapon[index]++;
                    if (SelectedMissileWeapon[index] > 14)
                    {
                        SelectedMissileWeapon[index] = 6;
                    }
                    
                    if (WeaponInventory[index].weapon[SelectedMissileWeapon[index]].Ammo > 0)
                    {
                        isMissileAmmoLow[index] = false;
                        break;
                    }
                    if (i == 14)
                    {
                        SelectedMissileWeapon[index] = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Advances and returns the barrel counter for the selected gun: the machine gun alternates
        /// 1, 0, 1, 0 and the second gun cycles 1, 2, 0. The machine gun calls it twice per burst,
        /// so each burst gets one shot with 1 and one with 0, and the 0 shot plays the sound. Other
        /// types return the counter unchanged.
        /// </summary>
        private static int BulletFlipFlopper(int index)
        {
            if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 0)
            {
                BulletFlipFlop[index]++;
                if (BulletFlipFlop[index] > 1)
                {
                    BulletFlipFlop[index] = 0;
                }
            }
            else if (WeaponInventory[index].weapon[SelectedPrimaryWeapon[index]].Type == 1)
            {
                BulletFlipFlop[index]++;
                if (BulletFlipFlop[index] > 2)
                {
                    BulletFlipFlop[index] = 0;
                }
            }

            return BulletFlipFlop[index];
        }

        /// <summary>
        /// Builds a projectile for any shooter: types 0-5 are player primaries, 100-104 enemy shots
        /// and 200 the retro bullet. The type picks the sprite, draw depth and firing sound; the
        /// Projectile is built from the ship's position, velocity and angle with the type and
        /// flipFlop, and the owner index is stored on it before it joins ProjectileList directly.
        /// </summary>
        public static void AddProjectile(int playerIndex, Vector2 shipPosition, Vector2 shipVelocity, float shipAngle, int type, int flipFlop)
        {
            Animation animation = new Animation();
            if (type == 0)
            {
                animation.Initialize(BasicMGTexture, Vector2.Zero, new Vector2(2, 2), 5, 26, 1, -1, -1, -1, Color.White, 1.0f, true, 0.36f);
                // Only a shot with flipFlop 0 or less plays the sound, so a two-barrel burst
                // sounds once and turret shots (-1) sound on every shot.
                if (flipFlop <= 0)
                {
                    AudioManager.PlaySound("mgShot2", true);
                }
            }
            else if (type == 1)
            {
                // The second gun plays its sound on every shot, whatever its flipFlop.
                animation.Initialize(BasicMGTexture, Vector2.Zero, new Vector2(2, 2), 5, 26, 1, -1, -1, -1, Color.White, 1.0f, true, 0.36f);
                AudioManager.PlaySound("ggShot1", true);
            }
            else if (type == 2)
            {
                animation.Initialize(BasicMGTexture, Vector2.Zero, new Vector2(2, 2), 5, 26, 1, -1, -1, -1, Color.White, 1.0f, true, 0.36f);
                // Of the five spread shots, only the one with flipFlop 0 plays the sound.
                if (flipFlop <= 0)
                {
                    AudioManager.PlaySound("spreadShot", true);
                }
            }
            else if (type == 3)
            {
                animation.Initialize(BasicLaserTexture, Vector2.Zero, new Vector2(5, 6), 11, 27, 1, -1, -1, -1, Color.White, 1.0f, true, 0.35f);
                AudioManager.PlaySound("basicLaser1", true);
            }
            else if (type == 4)
            {
                // The charge count / 5 goes where other projectiles pass 1.0: 10 charges give 2.0
                // and 5 give 1.0.
                float alpha = (float)flipFlop / 5.0f;
                animation.Initialize(PlasmaShotTexture, Vector2.Zero, new Vector2(25, 21), 51, 71, 120, 1, -1, -1, Color.White, alpha, true, 0.35f, 40);
                AudioManager.PlaySound("laserFireEnemy", true);
            }
            else if (type == 5)
            {
                animation.Initialize(DisruptorTexture, Vector2.Zero, new Vector2(25,25), 51, 51, 8, 40, -1, -1, Color.White, 1.0f, true, 0.35f);
                AudioManager.PlaySound("disruptorShot", true);
            }
            else if (type == 100)
            {
                // Enemy shots use a much lower depth (0.09) than player shots (0.35-0.36).
                animation.Initialize(BasicEnemyBulletTexture, Vector2.Zero, new Vector2(1, 2), 3, 27, 1, -1, -1, -1, Color.White, 1.0f, true, 0.09f);
                AudioManager.PlaySound("purpleLaserShot", true);
            }
            else if (type == 101)
            {
                animation.Initialize(BasicEnemyLaserTexture, Vector2.Zero, new Vector2(2, 5), 5, 32, 1, -1, -1, -1, Color.White, 1.0f, true, 0.09f);
                AudioManager.PlaySound("redLaserShot", true);
            }
            else if (type == 102)
            {
                animation.Initialize(UFOLaserTexture, Vector2.Zero, new Vector2(12, 15), 23, 56, 1, -1, -1, -1, Color.White, 1.0f, true, 0.09f);
                AudioManager.PlaySound("ufoLaserShot", true);
            }
            else if (type == 103)
            {
                animation.Initialize(LaserHardpointShotTexture, Vector2.Zero, new Vector2(5, 6), 11, 27, 1, -1, -1, -1, Color.White, 1.0f, true, 0.09f);
                AudioManager.PlaySound("laserFireEnemy", true);
            }
            else if (type == 104)
            {
                animation.Initialize(UFOLaserTexture, Vector2.Zero, new Vector2(12, 15), 23, 56, 1, -1, -1, -1, Color.White, 1.0f, true, 0.09f);
                AudioManager.PlaySound("ufoLaserShot", true);
            }
            else if (type == 200) //retro Mode bullett
            {
                animation.Initialize(RetroBullettTexture, Vector2.Zero, new Vector2(4, 7), 9, 21, 1, -1, -1, -1, Color.White, 1.0f, true, 0.35f);
                AudioManager.PlaySound("mgShot2", true);
            }

            Projectile thisProjectile = new Projectile(null, null, shipPosition, shipVelocity, shipAngle, type, flipFlop);
            if (type == 4)
            {
                // Plasma damage scales with charge, count / 10 of the base. Example: base 100 with
                // 4 charges gives (int)(100 × 0.4) = 40.
                float percent = (float)flipFlop / 10;
                thisProjectile.Damage = (int)(thisProjectile.Damage * percent);
            }
            // Retro mode sets every projectile's damage to 200, overriding the plasma scaling
            // above.
            if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                thisProjectile.Damage = 200;
            }
            thisProjectile.Animations = animation;
            thisProjectile.PlayerWhoShot = playerIndex;
            WeaponsManager.ProjectileList.Add(thisProjectile);
        }

        /// <summary>
        /// Builds a missile, mine, turret or super for any shooter and queues it in
        /// MissileToAddList for the next Update. Each type gets a body sprite and, for flying
        /// types, an exhaust; mines and the turret get a second layer tinted with the owner's
        /// colour, and the nuke a tinted aura. The minis (20, 21) launch silently, since they
        /// appear in bursts of 5 or 30.
        /// </summary>
        public static void AddMissile(int playerIndex, Vector2 shipPosition, Vector2 shipVelocity, float shipAngle, int missileType, int flipFlop)
        {
            Missile thisMissile = new Missile(null, null, shipPosition, shipVelocity, shipAngle, missileType, flipFlop);
            Animation animation = new Animation();
            Animation exhaustAnimation = new Animation();

            Color playerColor = Color.White;
            // A negative owner index skips the player lookup and leaves the tint white.
            if (playerIndex >= 0)
            {
                playerColor = PlayerManager.PlayerList[playerIndex].PlayerColor;
            }

            if (missileType == 6)
            {
                animation.Initialize(BasicMissileTexture, Vector2.Zero, new Vector2(3, 3), 7, 20, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, 0), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 7)
            {
                animation.Initialize(HomingMissileTexture, Vector2.Zero, new Vector2(3, 3), 7, 20, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustBlueTexture, Vector2.Zero, new Vector2(32, 0), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 8) // improved swarm mine
            {
                animation.Initialize(SwarmMissileTexture, Vector2.Zero, new Vector2(8, 5), 17, 59, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, -95), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 9)// regular mine
            {
                // Mines, turrets and nukes take UniqueDepth, so each new one gets a slightly
                // different depth and overlaps between many of them stay consistent; each colour
                // layer sits about 0.001 from its body.
                animation.Initialize(MineTexture, Vector2.Zero, new Vector2(20, 20), 41, 41, 1, -1, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.34f));
                Animation overlayAnimation = new Animation();
                overlayAnimation.Initialize(MineColorTexture, Vector2.Zero, new Vector2(20, 20), 41, 41, 1, -1, -1, -1, playerColor, 1.0f, true, UniqueDepth(0.341f));
                thisMissile.ColorUnderAnimation = overlayAnimation;

                AudioManager.PlaySound("mineDrop", true);
            }
            else if (missileType == 10)// magmine
            {
                animation.Initialize(MagMineTexture, Vector2.Zero, new Vector2(20, 20), 41, 41, 6, 100, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.34f));
                Animation overlayAnimation = new Animation();
                overlayAnimation.Initialize(MagMineColorTexture, Vector2.Zero, new Vector2(20, 20), 41, 41, 6, 100, -1, -1, playerColor, 1.0f, true, UniqueDepth(0.341f));
                thisMissile.ColorUnderAnimation = overlayAnimation;

                AudioManager.PlaySound("mineDrop", true);
            }
            else if (missileType == 11)// turret
            {
                animation.Initialize(TurretBottomTexture, Vector2.Zero, new Vector2(20, 20), 41, 41, 1, -1, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.34f));
                Animation overlayTurretAnimation = new Animation();
                overlayTurretAnimation.Initialize(TurretTopTexture, Vector2.Zero, new Vector2(22, 22), 45, 45, 1, -1, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.339f));
                // The turret top starts aimed along the ship's heading.
                overlayTurretAnimation.Angle = shipAngle;
                thisMissile.TurretTopAnimation = overlayTurretAnimation;

                Animation overlayColorAnimation = new Animation();
                overlayColorAnimation.Initialize(TurretColorTexture, Vector2.Zero, new Vector2(22, 22), 45, 45, 1, -1, -1, -1, playerColor, 1.0f, true, UniqueDepth(0.3391f));
                thisMissile.ColorUnderAnimation = overlayColorAnimation;

                AudioManager.PlaySound("mineDrop", true);
            }
            else if (missileType == 12)// nuke
            {
                animation.Initialize(NukeMissileTexture, Vector2.Zero, new Vector2(19, 17), 40, 79, 1, -1, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.34f));
                Animation auraAnimation = new Animation();
                auraAnimation.Initialize(NukeAuraTexture, Vector2.Zero, new Vector2(75, 75), 151, 151, 1, -1, -1, -1, playerColor, 1.0f, true, UniqueDepth(0.341f));
                thisMissile.auraAnimation = auraAnimation;
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, -40), 65, 115, 8, 30, -1, -1, Color.White, 1.0f, true, UniqueDepth(0.341f));
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 13)// deathflower
            {
                animation.Initialize(DFlowerTexture, Vector2.Zero, new Vector2(14, 14), 29, 54, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, -85), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 14)// vortex
            {
                animation.Initialize(VortexTexture, Vector2.Zero, new Vector2(7, 5), 15, 54, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, -85), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }
            else if (missileType == 20)// mini swarm version
            {
                animation.Initialize(SwarmMiniMissileTexture, Vector2.Zero, new Vector2(3, 3), 7, 20, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, 0), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
            }
            else if (missileType == 21)// mini swarm version
            {
                animation.Initialize(SwarmMiniMissileTexture, Vector2.Zero, new Vector2(3, 3), 7, 20, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustOrangeTexture, Vector2.Zero, new Vector2(32, 0), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
            }
            else if (missileType == 104)
            {
                animation.Initialize(EnemyHomingMissileTexture, Vector2.Zero, new Vector2(10, 5), 21, 44, 1, -1, -1, -1, Color.White, 1.0f, true, 0.34f);
                exhaustAnimation.Initialize(ExhaustPurpleTexture, Vector2.Zero, new Vector2(32, -70), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, 0.341f);
                AudioManager.PlaySound("missileLaunch1", true);
            }

            thisMissile.Animations = animation;
            thisMissile.ExhaustAnimation = exhaustAnimation;
            thisMissile.PlayerWhoShot = playerIndex;
            // Queued rather than added, so Update can call this while it walks MissileList.
            MissileToAddList.Add(thisMissile);
        }

        /// <summary>
        /// Creates one of four explosion kinds: 0 standard, 1 nuke, 2 small and 3 vortex. The owner
        /// and damage are stored on the Explosion, a matching particle effect is started through
        /// ParticleEffectManager, and the explosion is queued for the next Update.
        /// </summary>
        public static void AddExplosion(int playerIndex, Vector2 shipPosition, Vector2 shipVelocity, float shipAngle, int explosionType, float damage, Color color)
        {
            Animation animation = new Animation();
            if (explosionType == 0)
            {
                // Only type 0 uses the color argument; the other kinds are drawn white.
                animation.Initialize(BasicExplosionTexture, Vector2.Zero, new Vector2(50, 50), 100, 100, 30, 30, -1, 1, color, 1.75f, false, UniqueDepth(0.31f), 15);
                AudioManager.PlaySound("explosion", false);
            }
            else if (explosionType == 1)
            {
                // Each nuke explosion lowers its owner's nuke count by one; a negative owner skips
                // it.
                if (playerIndex >= 0)
                {
                    WeaponsManager.ActiveNukeCounter[playerIndex] -= 1;
                }
                animation.Initialize(NukeExplosionTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 60, 30, -1, 1, Color.White, 1.5f, false, UniqueDepth(0.31f), 8);
                AudioManager.PlaySound("explosion2", false);
            }
            else if (explosionType == 2) // disruptor explode small version as bullets are made bigger
            {
                animation.Initialize(BasicExplosionTexture, Vector2.Zero, new Vector2(50, 50), 100, 100, 30, 30, -1, 1, Color.White, 0.75f, false, UniqueDepth(0.31f), 15);
                AudioManager.PlaySound("explosion", false);
            }
            else if (explosionType == 3) // vortex explosion
            {
                animation.Initialize(VortexExplosionTexture, Vector2.Zero, new Vector2(150, 150), 301, 301, 36, 30, -1, -1, Color.White, 2f, true, UniqueDepth(0.9f), 6);
                AudioManager.PlaySound("blackHole", false);
            }

            Explosion thisExplosion = new Explosion(animation, null, shipPosition, shipVelocity, shipAngle, explosionType);
            thisExplosion.PlayerWhoShot = playerIndex;
            thisExplosion.Damage = damage;
            ParticleEffectManager.AddExplosionEffect(shipPosition, shipVelocity, shipAngle, explosionType);
            WeaponsManager.ExplosionToAddList.Add(thisExplosion);
        }

        /// <summary>
        /// Adds the nuke shock wave and, when the centre lies within 380 px of a screen edge, extra
        /// waves offset by one screen width and/or height, so the wave also reaches the far side of
        /// a wrapping screen. The extra waves use RepulserBlankTexture instead of the wave art.
        /// Example: a blast at (100, 50) adds waves at +ResolutionX, at +(ResolutionX, ResolutionY)
        /// and at +ResolutionY, three for a corner.
        /// </summary>
        public static void AddNukeWave(int playerIndex, Vector2 position)
        {
            Animation animation = new Animation();
            animation.Initialize(NukeWaveTexture, position, new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
            // ShockWave kinds passed here: 0 repulse, 1 disruptor, 2 nuke.
            ShockWave wave = new ShockWave(animation, playerIndex, 2);
            WeaponsManager.ShockWaveList.Add(wave);

            // Margin from an edge within which wrapped copies are added.
            int distFromEdgeToDraw = 380;

            // The diagonal copies are nested inside the side tests, so a corner gets the
            // horizontal copy, the diagonal copy and, from the vertical test below, the vertical
            // copy.
            if (position.X < distFromEdgeToDraw)
            {
                Animation animation1 = new Animation();
                animation1.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, 0), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                ShockWave wave1 = new ShockWave(animation1, playerIndex, 2);
                WeaponsManager.ShockWaveList.Add(wave1);

                if (position.Y < distFromEdgeToDraw)
                {
                    Animation animation3 = new Animation();
                    animation3.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                    ShockWave wave3 = new ShockWave(animation3, playerIndex, 2);
                    WeaponsManager.ShockWaveList.Add(wave3);
                }
                if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation5 = new Animation();
                    animation5.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                    ShockWave wave5 = new ShockWave(animation5, playerIndex, 2);
                    WeaponsManager.ShockWaveList.Add(wave5);
                }
            }
            if (position.X > GlobalVariables.ResolutionX - distFromEdgeToDraw)
            {
                Animation animation2 = new Animation();
                animation2.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, 0), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                ShockWave wave2 = new ShockWave(animation2, playerIndex, 2);
                WeaponsManager.ShockWaveList.Add(wave2);

                if (position.Y < distFromEdgeToDraw)
                {
                    Animation animation4 = new Animation();
                    animation4.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                    ShockWave wave4 = new ShockWave(animation4, playerIndex, 2);
                    WeaponsManager.ShockWaveList.Add(wave4);
                }
                if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation6 = new Animation();
                    animation6.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                    ShockWave wave6 = new ShockWave(animation6, playerIndex, 2);
                    WeaponsManager.ShockWaveList.Add(wave6);
                }
            }
            // Vertical copies are added independently of the horizontal tests above.
            if (position.Y < distFromEdgeToDraw)
            {
                Animation animation7 = new Animation();
                animation7.Initialize(RepulserBlankTexture, position + new Vector2(0, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                ShockWave wave7 = new ShockWave(animation7, playerIndex, 2);
                WeaponsManager.ShockWaveList.Add(wave7);
            }
            if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
            {
                Animation animation8 = new Animation();
                animation8.Initialize(RepulserBlankTexture, position + new Vector2(0, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0f, true, 0.251f);
                ShockWave wave8 = new ShockWave(animation8, playerIndex, 2);
                WeaponsManager.ShockWaveList.Add(wave8);
            }
        }

        /// <summary>
        /// Disruptor version: a wave with 250 px half-size, a 195 px edge margin and the same
        /// wrapped blank copies; the burst sound plays once, for the main wave only.
        /// </summary>
        public static void AddDistortionWave(int playerIndex, Vector2 position)
        {
            Animation animation = new Animation();
            animation.Initialize(DisruptorWaveTexture, position, new Vector2(250, 250), 501, 501, 16, 40, -1, -1, Color.White, 0.1f, true, 0.251f, 4);
            ShockWave wave = new ShockWave(animation, playerIndex, 1);
            WeaponsManager.ShockWaveList.Add(wave);
            AudioManager.PlaySound("disruptorExplode", true);

            int distFromEdgeToDraw = 195;

            if (position.X < distFromEdgeToDraw)
            {
                Animation animation1 = new Animation();
                animation1.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, 0), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave1 = new ShockWave(animation1, playerIndex, 1);
                WeaponsManager.ShockWaveList.Add(wave1);

                if (position.Y < distFromEdgeToDraw)
                {
                    Animation animation3 = new Animation();
                    animation3.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave3 = new ShockWave(animation3, playerIndex, 1);
                    WeaponsManager.ShockWaveList.Add(wave3);
                }
                if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation5 = new Animation();
                    animation5.Initialize(RepulserBlankTexture, position + new Vector2(GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave5 = new ShockWave(animation5, playerIndex, 1);
                    WeaponsManager.ShockWaveList.Add(wave5);
                }
            }
            if (position.X > GlobalVariables.ResolutionX - distFromEdgeToDraw)
            {
                Animation animation2 = new Animation();
                animation2.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, 0), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave2 = new ShockWave(animation2, playerIndex, 1);
                WeaponsManager.ShockWaveList.Add(wave2);

                if (position.Y < distFromEdgeToDraw)
                {
                    Animation animation4 = new Animation();
                    animation4.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave4 = new ShockWave(animation4, playerIndex, 1);
                    WeaponsManager.ShockWaveList.Add(wave4);
                }
                if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation6 = new Animation();
                    animation6.Initialize(RepulserBlankTexture, position + new Vector2(-GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave6 = new ShockWave(animation6, playerIndex, 1);
                    WeaponsManager.ShockWaveList.Add(wave6);
                }
            }
            if (position.Y < distFromEdgeToDraw)
            {
                Animation animation7 = new Animation();
                animation7.Initialize(RepulserBlankTexture, position + new Vector2(0, GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave7 = new ShockWave(animation7, playerIndex, 1);
                WeaponsManager.ShockWaveList.Add(wave7);
            }
            if (position.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
            {
                Animation animation8 = new Animation();
                animation8.Initialize(RepulserBlankTexture, position + new Vector2(0, -GlobalVariables.ResolutionY), new Vector2(250, 250), 501, 501, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave8 = new ShockWave(animation8, playerIndex, 1);
                WeaponsManager.ShockWaveList.Add(wave8);
            }
        }

        /// <summary>
        /// Repulse version with the 487 px half-size wave and the 380 px margin; the caller sets
        /// the cooldown and plays the sound.
        /// </summary>
        public static void AddRepulseWave(int playerIndex, Vector2 shipPosition)
        {
            Animation animation = new Animation();
            animation.Initialize(RepulserTexture, shipPosition, new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
            ShockWave wave = new ShockWave(animation, playerIndex, 0);
            WeaponsManager.ShockWaveList.Add(wave);

            int distFromEdgeToDraw = 380;

            if (shipPosition.X < distFromEdgeToDraw)
            {
                Animation animation1 = new Animation();
                animation1.Initialize(RepulserBlankTexture, shipPosition + new Vector2(GlobalVariables.ResolutionX, 0), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave1 = new ShockWave(animation1, playerIndex, 0);
                WeaponsManager.ShockWaveList.Add(wave1);

                if (shipPosition.Y < distFromEdgeToDraw)
                {
                    Animation animation3 = new Animation();
                    animation3.Initialize(RepulserBlankTexture, shipPosition + new Vector2(GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave3 = new ShockWave(animation3, playerIndex, 0);
                    WeaponsManager.ShockWaveList.Add(wave3);
                }
                if (shipPosition.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation5 = new Animation();
                    animation5.Initialize(RepulserBlankTexture, shipPosition + new Vector2(GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave5 = new ShockWave(animation5, playerIndex, 0);
                    WeaponsManager.ShockWaveList.Add(wave5);
                }
            }
            if (shipPosition.X > GlobalVariables.ResolutionX - distFromEdgeToDraw)
            {
                Animation animation2 = new Animation();
                animation2.Initialize(RepulserBlankTexture, shipPosition + new Vector2(-GlobalVariables.ResolutionX, 0), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave2 = new ShockWave(animation2, playerIndex, 0);
                WeaponsManager.ShockWaveList.Add(wave2);

                if (shipPosition.Y < distFromEdgeToDraw)
                {
                    Animation animation4 = new Animation();
                    animation4.Initialize(RepulserBlankTexture, shipPosition + new Vector2(-GlobalVariables.ResolutionX, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave4 = new ShockWave(animation4, playerIndex, 0);
                    WeaponsManager.ShockWaveList.Add(wave4);
                }
                if (shipPosition.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
                {
                    Animation animation6 = new Animation();
                    animation6.Initialize(RepulserBlankTexture, shipPosition + new Vector2(-GlobalVariables.ResolutionX, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                    ShockWave wave6 = new ShockWave(animation6, playerIndex, 0);
                    WeaponsManager.ShockWaveList.Add(wave6);
                }
            }
            if (shipPosition.Y < distFromEdgeToDraw)
            {
                Animation animation7 = new Animation();
                animation7.Initialize(RepulserBlankTexture, shipPosition + new Vector2(0, GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave7 = new ShockWave(animation7, playerIndex, 0);
                WeaponsManager.ShockWaveList.Add(wave7);
            }
            if (shipPosition.Y > GlobalVariables.ResolutionY - distFromEdgeToDraw)
            {
                Animation animation8 = new Animation();
                animation8.Initialize(RepulserBlankTexture, shipPosition + new Vector2(0, -GlobalVariables.ResolutionY), new Vector2(487, 487), 975, 975, 1, -1, -1, -1, Color.White, 0.1f, true, 0.251f);
                ShockWave wave8 = new ShockWave(animation8, playerIndex, 0);
                WeaponsManager.ShockWaveList.Add(wave8);
            }
        }
        #endregion

        #region general helper functions
        /// <summary>
        /// Picks the wrapped or the straight search from Options.CurrentWallMode. Both return the
        /// nearest target's position (shifted when wrapped), its distance through closestObject and
        /// its velocity, or (-100, -100) with distance 9999 when nothing is closer than range.
        /// </summary>
        private static Vector2 FindClosestObject(out float closestObject, int range, Vector2 position, int index, bool isAutoTurret, out Vector2 targetVelocity)
        {
            Vector2 returnVector;
            if (Options.CurrentWallMode == Options.WallModes.WrapAround)
            {
                returnVector = FindClosestObjectWrap(out closestObject, range, position, index, isAutoTurret, out targetVelocity);
            }
            else
            {
                returnVector = FindClosestObjectNonWrap(out closestObject, range, position, index, isAutoTurret, out targetVelocity);
            }           
            return returnVector;
        }

        /// <summary>
        /// Targets are other living players, only outside co-op, and active enemies of types 10-15.
        /// The tests are strictly below range and strictly below the best so far, so on a tie the
        /// first one found wins, and players are checked before enemies.
        /// </summary>
        private static Vector2 FindClosestObjectNonWrap(out float closestObject, int range, Vector2 position, int index, bool isAutoTurret, out Vector2 targetVelocity)
        {
            closestObject = 9999f;
            targetVelocity = Vector2.Zero;

            float thisClosest = 0f;

            // Sentinel for "nothing found"; callers test its X against -100.
            Vector2 returnVector = new Vector2(-100, -100);

            if (!Options.CoopMode)
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null && !player.Dead && player.PlayerIndex != index)
                    {
                        thisClosest = Vector2.Distance(player.Position, position);
                        if (thisClosest < closestObject)
                        {
                            if (thisClosest < range)
                            {
                                closestObject = thisClosest;
                                returnVector = player.Position;
                                targetVelocity = player.Velocity;
                            }
                        }
                    }
                }
            }

            foreach (Enemy thisEnemy in EnemyManager.EnemyList)
            {
                if (thisEnemy.Active)
                {
                    if (thisEnemy.EnemyType >= 10 && thisEnemy.EnemyType <= 15)
                    {
                        thisClosest = Vector2.Distance(thisEnemy.Position, position);
                        if (thisClosest < closestObject)
                        {
                            if (thisClosest < range)
                            {
                                closestObject = thisClosest;
                                returnVector = thisEnemy.Position;
                                targetVelocity = thisEnemy.Velocity;
                            }
                        }
                    }
                }
            }
            
            return returnVector;
        }

        /// <summary>
        /// Measures each candidate the short way around a wrapping screen: when the gap on an axis
        /// exceeds half the screen, the candidate is moved one screen across on that axis toward
        /// this ship. Example with ResolutionX 1280: a ship at x 100 and a target at x 1200 are
        /// 1100 apart, more than 640, so the target is treated as at x −80, 180 away, and the
        /// turret aims across the left edge.
        /// </summary>
        private static Vector2 FindClosestObjectWrap(out float closestObject, int range, Vector2 position, int index, bool isAutoTurret, out Vector2 targetVelocity)
        {
            closestObject = 9999f;
            targetVelocity = Vector2.Zero;

            float thisClosest = 0f;

            Vector2 returnVector = new Vector2(-100, -100);
            Vector2 possibleVector = new Vector2(-100, -100);

            if (!Options.CoopMode)
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null && !player.Dead && player.PlayerIndex != index)
                    {
                        possibleVector = player.Position;
                        if (Math.Abs(position.X - player.Position.X) > GlobalVariables.ResolutionX / 2)
                        {
                            if (position.X > player.Position.X)
                            {
                                possibleVector.X = possibleVector.X + GlobalVariables.ResolutionX;
                            }
                            else
                            {
                                possibleVector.X = possibleVector.X - GlobalVariables.ResolutionX;
                            }
                        }
                        if (Math.Abs(position.Y - player.Position.Y) > GlobalVariables.ResolutionY / 2)
                        {
                            if (position.Y > player.Position.Y)
                            {
                                possibleVector.Y = possibleVector.Y + GlobalVariables.ResolutionY;
                            }
                            else
                            {
                                possibleVector.Y = possibleVector.Y - GlobalVariables.ResolutionY;
                            }
                        }

                        thisClosest = Vector2.Distance(possibleVector, position);
                        if (thisClosest < closestObject)
                        {
                            if (thisClosest < range)
                            {
                                closestObject = thisClosest;
                                // The shifted position is returned rather than the target's real
                                // one, so the aim points across the edge.
                                returnVector = possibleVector;
                                targetVelocity = player.Velocity;
                            }
                        }
                    }
                }
            }

            foreach (Enemy thisEnemy in EnemyManager.EnemyList)
            {
                if (thisEnemy.Active)
                {                    
                    if (thisEnemy.EnemyType >= 10 && thisEnemy.EnemyType <= 15)
                    {
                        possibleVector = thisEnemy.Position;
                        if (Math.Abs(position.X - thisEnemy.Position.X) > GlobalVariables.ResolutionX / 2)
                        {
                            if (position.X > thisEnemy.Position.X)
                            {
                                possibleVector.X = possibleVector.X + GlobalVariables.ResolutionX;
                            }
                            else
                            {
                                possibleVector.X = possibleVector.X - GlobalVariables.ResolutionX;
                            }
                        }
                        if (Math.Abs(position.Y - thisEnemy.Position.Y) > GlobalVariables.ResolutionY / 2)
                        {
                            if (position.Y > thisEnemy.Position.Y)
                            {
                                possibleVector.Y = possibleVector.Y + GlobalVariables.ResolutionY;
                            }
                            else
                            {
                                possibleVector.Y = possibleVector.Y - GlobalVariables.ResolutionY;
                            }
                        }

                        thisClosest = Vector2.Distance(possibleVector, position);
                        if (thisClosest < closestObject)
                        {
                            if (thisClosest < range)
                            {
                                closestObject = thisClosest;
                                returnVector = possibleVector;
                                targetVelocity = thisEnemy.Velocity;
                            }
                        }
                    }
                }
            }

            return returnVector;
        }

        /// <summary>
        /// Moves queued missiles and explosions into the live lists and empties the queues. Update
        /// calls it first, so items created during the previous frame start updating now.
        /// </summary>
        private static void CopyToAddLists()
        {
            foreach (Missile thisMissile in MissileToAddList)
            {
                MissileList.Add(thisMissile);
            }
            MissileToAddList.Clear();

            foreach (Explosion thisExp in ExplosionToAddList)
            {
                ExplosionList.Add(thisExp);
            }
            ExplosionToAddList.Clear();
        }

        /// <summary>
        /// Adds a counter that grows by 0.0000001 per call to a base depth, so sprites of the same
        /// kind get distinct depths. The counter resets to 0 near 0.0001, roughly every thousand
        /// calls, which keeps the offset below the 0.0001 to 0.001 gaps between related layers.
        /// Example: successive calls on 0.34 return about 0.3400001, 0.3400002 and so on.
        /// </summary>
        private static float UniqueDepth(float depth)
        {
            uniqueDepthCounter += 0.0000001f;
            if (uniqueDepthCounter >= 0.0000999f)
            {
                uniqueDepthCounter = 0;
            }
            depth += uniqueDepthCounter;
            return depth;
        }

        public static float DegToRad(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }
        public static float RadToDeg(float radians)
        {
            return (float)(radians * 180f / Math.PI);
        }
        public static float VectorToSpeed(Vector2 vector)
        {
            return (float)Math.Sqrt(Math.Pow(vector.X, 2) + Math.Pow(vector.Y, 2));
        }
        /// <summary>
        /// Angle measured clockwise from straight up on screen (negative Y), matching
        /// AngleToVector: (0, −1) gives 0, (1, 0) gives π/2 and (0, 1) gives π. Math.Atan2 returns
        /// results in −π to π.
        /// </summary>
        public static float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2((double)vector.X, (double)(-vector.Y));
        }
        /// <summary>
        /// Inverse of VectorToAngle: a unit vector for an angle, with 0 pointing up (0, −1) and π/2
        /// pointing right (1, 0).
        /// </summary>
        public static Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        /// <summary>
        /// Adds or subtracts one full turn, so inputs between −2π and 4π land in [0, 2π], with 2π
        /// itself kept. One turn is enough for its callers: the turret aim in [0, 2π] minus an
        /// angle in −π to π lies in −π to 3π, and a single 8° step stays close to range. Example:
        /// −0.04 becomes about 6.24.
        /// </summary>
        private static float KeepRotationUnderTwoPI(float angle)
        {
            if (angle > 2 * Math.PI)
            {
                angle -= (float)(2 * Math.PI);
            }
            else if (angle < 0)
            {
                angle += (float)(2 * Math.PI);
            }
            return angle;
        }
        #endregion

        public static Random random = new Random();
        /// <summary>
        /// Set at the end of the first LoadContent; it blocks reloading.
        /// </summary>
        static bool isContentLoaded = false;
        /// <summary>
        /// HUD offsets from the ship, or from the spawn aim sprite: primaries to the right,
        /// missiles to the left, with boxes 22 px above centre.
        /// </summary>
        static Vector2 primaryHUDOffset = new Vector2(75, -22);
        static Vector2 primaryIconOffset = new Vector2(75, -5);
        static Vector2 missileHUDOffset = new Vector2(-90, -22);
        static Vector2 missileIconOffset = new Vector2(-70, -5);
        /// <summary>
        /// Origins at (37, 37) for the HUD boxes and (25, 25) for the icons, so the offsets above
        /// place the centres of the box and the icon.
        /// </summary>
        static Vector2 HUDTextureOrigin = new Vector2(37f, 37f);
        static Vector2 IconTextureOrigin = new Vector2(25f, 25f);
        /// <summary>
        /// Dark red background and bright red overlay, used once a weapon is at or below LowAmmo.
        /// </summary>
        static Color LowAmmoBGBarColor = new Color(100, 0, 0, 255);
        static Color LowAmmoShotsColor = new Color(255, 30, 30, 255);

        /// <summary>
        /// Left edge of the missile gauge; unlike the primary gauge it is not shifted, so the
        /// missile gauge grows from here to the right.
        /// </summary>
        static Vector2 missileAmmoBarPos = new Vector2(-125, 30);
        /// <summary>
        /// Full bar width in pixels on both sides; gauge widths are this times the ammo fraction,
        /// and low-ammo strips are this times Ammo / LowAmmo.
        /// </summary>
        static int ammoBarWidth = 86;

        static Color bullettColor = Color.Yellow;
        /// <summary>
        /// Dark shades lie 55% of the way to black; they mark stocked but unselected types in the
        /// inventory squares.
        /// </summary>
        static Color bullettColorDark = Color.Lerp(bullettColor, Color.Black, 0.55f);

        static Color laserColor = Color.Aqua;
        static Color laserColorDark = Color.Lerp(laserColor, Color.Black, 0.55f);

        static Color missileColor = Color.Red;
        static Color missileColorDark = Color.Lerp(missileColor, Color.Black, 0.55f);

        static Color deploysColor = Color.LimeGreen;
        static Color deploysColorDark = Color.Lerp(deploysColor, Color.Black, 0.55f);

        static Color superColor = Color.DarkViolet;
        static Color superColorDark = Color.Lerp(superColor, Color.Black, 0.55f);

        static Vector2 inventorySquaresOrigin = new Vector2(2, 5);

        static float uniqueDepthCounter = 0;  //we need to create unique depth for some sprites so we know how to overlap them 
        #region Test var
        static Texture2D TestPixel;
        #endregion

    }
}

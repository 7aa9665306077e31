// Resources: fonts and textures shared by several screens and managers, loaded once at start-up.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    /// <summary>
    /// Shared assets. SplashMenuScreen calls LoadContent once, on its loading thread, before the
    /// managers load their own content; everything else only reads these fields.
    /// </summary>
    static class Resources
    {
        #region Fonts
        /// <summary>
        /// The four fonts are the first assets LoadContent sets. Like every field here, they stay
        /// null until LoadContent runs.
        /// </summary>
        public static SpriteFont menuFont;
        public static SpriteFont menuFontCustom;
        public static SpriteFont textFont;
        public static SpriteFont textFontBig;
        #endregion

        #region Title screen
        /// <summary>
        /// Title screen art, all loaded from the Textures/Title folder.
        /// </summary>
        public static Texture2D backgroundTexture;
        public static Texture2D asteroidsTexture;
        public static Texture2D earthTexture;
        public static Texture2D titleTexture;
        /// <summary>
        /// One On and one Off texture for each player slot, eight fields for four players. Both
        /// states of every slot are loaded up front, so switching between them is only a choice of
        /// field.
        /// </summary>
        public static Texture2D Player1OnTexture;
        public static Texture2D Player2OnTexture;
        public static Texture2D Player3OnTexture;
        public static Texture2D Player4OnTexture;
        public static Texture2D Player1OffTexture;
        public static Texture2D Player2OffTexture;
        public static Texture2D Player3OffTexture;
        public static Texture2D Player4OffTexture;
        #endregion

        #region Briefing room
        /// <summary>
        /// Briefing room art, all loaded from Textures/Briefing.
        /// </summary>
        public static Texture2D EarthMarsExploded;
        public static Texture2D EarthMarsPlanets;
        public static Texture2D InnerSystemPlanets;
        public static Texture2D OuterSystemPlanets;
        public static Texture2D StarBackground;
        /// <summary>
        /// The briefing room's rocks; a different asset from the title screen's asteroidsTexture.
        /// </summary>
        public static Texture2D AsteroidsTexture;
        public static Texture2D ShipTexture;
        /// <summary>
        /// Selection1 to Selection3 are three separate assets with no array over them.
        /// </summary>
        public static Texture2D Selection1;
        public static Texture2D Selection2;
        public static Texture2D Selection3;
        /// <summary>
        /// SelectionText and RandomText are images of text, loaded as textures rather than drawn
        /// with one of the fonts above.
        /// </summary>
        public static Texture2D SelectionText;
        public static Texture2D RandomText;
        #endregion

        #region Menus and mission results
        /// <summary>
        /// gradientTexture is the only asset in this class loaded from the GSM folder instead of
        /// Textures.
        /// </summary>
        public static Texture2D gradientTexture;
        /// <summary>
        /// Both mission result frames come from Textures/MenuFrames.
        /// </summary>
        public static Texture2D MissionClearTexture;
        public static Texture2D MissionFailedTexture;
        #endregion

        #region Pins and medals
        /// <summary>
        /// Pins for Relaxed, Challenging, Destructive and Catastrophic. The Relaxed and
        /// Challenging pins are drawn as one 1080x1080 frame, the other two as one 1920x1080 frame.
        /// </summary>
        public static Texture2D easyPinTexture;
        public static Texture2D normalPinTexture;
        public static Texture2D destructPinTexture;
        public static Texture2D cataPinTexture;
        /// <summary>
        /// Genuine medals, each a sheet of 30 frames of 256x256, 8 to a row.
        /// </summary>
        public static Texture2D bronzeMedalTexture;
        /// <summary>
        /// At 8 frames of 256 pixels to a row, 30 frames fill three full rows and six frames of a
        /// fourth. Each of these sheets therefore spans at least 2048x1024 pixels.
        /// </summary>
        public static Texture2D silverMedalTexture;
        public static Texture2D goldMedalTexture;
        #endregion

        #region Weapon overlays (HUD and mission info icons, by weapon type)
        /// <summary>
        /// Fifteen overlays, one for each weapon, declared in the same order as Pedia pages 1 to
        /// 15, from Machine Gun to Vortex Bomb.
        /// </summary>
        public static Texture2D MGOverlayTexture;
        public static Texture2D GGOverlayTexture;
        public static Texture2D SpreadOverlayTexture;
        public static Texture2D BasicLaserOverlayTexture;
        public static Texture2D PlasmaOverlayTexture;
        public static Texture2D DisruptorOverlayTexture;
        public static Texture2D BasicMissileOverlayTexture;
        public static Texture2D HomingOverlayTexture;
        public static Texture2D SwarmOverlayTexture;
        /// <summary>
        /// In that order, MineOverlayTexture sits where the Bomb-Bot does, and it loads
        /// minePowerup3.
        /// </summary>
        public static Texture2D MineOverlayTexture;
        public static Texture2D MagMineOverlayTexture;
        public static Texture2D TurretOverlayTexture;
        public static Texture2D NukeOverlayTexture;
        public static Texture2D DFlowerOverlayTexture;
        public static Texture2D VortexOverlayTexture;
        #endregion

        #region Supply crates
        /// <summary>
        /// Seventeen crate textures: the fifteen weapons in the same order as the overlays, then
        /// the health and shield crates.
        /// </summary>
        public static Texture2D MGPowerupTexture;
        public static Texture2D GGPowerupTexture;
        public static Texture2D SpreadPowerupTexture;
        public static Texture2D BasicLaserPowerupTexture;
        public static Texture2D PlasmaPowerupTexture;
        public static Texture2D DisruptorPowerupTexture;
        public static Texture2D BasicMissilePowerupTexture;
        public static Texture2D HomingMissilePowerupTexture;
        public static Texture2D SwarmMissilePowerupTexture;
        public static Texture2D MinePowerupTexture;
        public static Texture2D MagMinePowerupTexture;
        public static Texture2D TurretPowerupTexture;
        public static Texture2D NukeMissilePowerupTexture;
        public static Texture2D DFlowerPowerupTexture;
        public static Texture2D VortexPowerupTexture;
        public static Texture2D HealthPowerupTexture;
        public static Texture2D ShieldPowerupTexture;
        #endregion

        /// <summary>
        /// Loads every shared asset through the game's content manager, so the assets live as long
        /// as the game.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            // Each Load takes an asset name relative to the content root, without a file
            // extension. XNA's ContentManager caches by that name, so loading the same name
            // elsewhere returns the same object, and a missing asset throws a
            // ContentLoadException.
            menuFont = content.Load<SpriteFont>("Fonts/menufont");
            menuFontCustom = content.Load<SpriteFont>("Fonts/menufontCustom");
            textFont = content.Load<SpriteFont>("Fonts/textfont");
            textFontBig = content.Load<SpriteFont>("Fonts/textfontBig");

            // The assignments run in order. If any load throws, the fields after it stay null
            // while the ones before it are already set.
            backgroundTexture = content.Load<Texture2D>("Textures/Title/background");
            asteroidsTexture = content.Load<Texture2D>("Textures/Title/asteroids");
            earthTexture = content.Load<Texture2D>("Textures/Title/earth");
            titleTexture = content.Load<Texture2D>("Textures/Title/title");
            Player1OnTexture = content.Load<Texture2D>("Textures/Title/Player1On");
            Player2OnTexture = content.Load<Texture2D>("Textures/Title/Player2On");
            Player3OnTexture = content.Load<Texture2D>("Textures/Title/Player3On");
            Player4OnTexture = content.Load<Texture2D>("Textures/Title/Player4On");
            Player1OffTexture = content.Load<Texture2D>("Textures/Title/Player1Off");
            Player2OffTexture = content.Load<Texture2D>("Textures/Title/Player2Off");
            Player3OffTexture = content.Load<Texture2D>("Textures/Title/Player3Off");
            Player4OffTexture = content.Load<Texture2D>("Textures/Title/Player4Off");

            EarthMarsExploded = content.Load<Texture2D>("Textures/Briefing/EarthMarsExploded");
            EarthMarsPlanets = content.Load<Texture2D>("Textures/Briefing/EarthMarsPlanets");
            InnerSystemPlanets = content.Load<Texture2D>("Textures/Briefing/InnerSystemPlanets");
            OuterSystemPlanets = content.Load<Texture2D>("Textures/Briefing/OuterSystemPlanets");
            StarBackground = content.Load<Texture2D>("Textures/Briefing/StarBackground");
            // AsteroidsTexture, with a capital A, is filled from Textures/Briefing/Asteroids.
            // Assigning to asteroidsTexture here instead would replace the title screen's rocks.
            AsteroidsTexture = content.Load<Texture2D>("Textures/Briefing/Asteroids");
            ShipTexture = content.Load<Texture2D>("Textures/Briefing/Ship");
            Selection1 = content.Load<Texture2D>("Textures/Briefing/Selection1");
            Selection2 = content.Load<Texture2D>("Textures/Briefing/Selection2");
            Selection3 = content.Load<Texture2D>("Textures/Briefing/Selection3");
            SelectionText = content.Load<Texture2D>("Textures/Briefing/SelectionText");
            RandomText = content.Load<Texture2D>("Textures/Briefing/RandomText");

            gradientTexture = content.Load<Texture2D>("GSM/gradient");
            MissionClearTexture = content.Load<Texture2D>("Textures/MenuFrames/MissionClear");
            MissionFailedTexture = content.Load<Texture2D>("Textures/MenuFrames/MissionFailed");

            // The pin asset names follow colours, not difficulties: Relaxed loads GreenPin,
            // Challenging BluePin, Destructive GloriousPinGold and Catastrophic GloriousPinPurp.
            easyPinTexture = content.Load<Texture2D>("Textures/Menus/GreenPin");
            normalPinTexture = content.Load<Texture2D>("Textures/Menus/BluePin");
            destructPinTexture = content.Load<Texture2D>("Textures/Menus/GloriousPinGold");
            cataPinTexture = content.Load<Texture2D>("Textures/Menus/GloriousPinPurp");
            // Each medal asset name ends in _Sprite1. The field holds the whole 30-frame sheet,
            // not a single frame.
            bronzeMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalBronze_Sprite1");
            silverMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalSilver_Sprite1");
            goldMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalGold_Sprite1");

            // Most overlays load their weapon's Powerup3 asset, but the Nuke, Death Flower and
            // Vortex overlays load Powerup2. The suffix is part of each name and must match the
            // content exactly.
            MGOverlayTexture = content.Load<Texture2D>("Textures/Overlays/mgPowerup3");
            GGOverlayTexture = content.Load<Texture2D>("Textures/Overlays/ggPowerup3");
            SpreadOverlayTexture = content.Load<Texture2D>("Textures/Overlays/spreadPowerup3");
            BasicLaserOverlayTexture = content.Load<Texture2D>("Textures/Overlays/laserPowerup3");
            PlasmaOverlayTexture = content.Load<Texture2D>("Textures/Overlays/plasmaPowerup3");
            DisruptorOverlayTexture = content.Load<Texture2D>("Textures/Overlays/disruptorPowerup3");
            BasicMissileOverlayTexture = content.Load<Texture2D>("Textures/Overlays/missilePowerup3");
            HomingOverlayTexture = content.Load<Texture2D>("Textures/Overlays/homingPowerup3");
            SwarmOverlayTexture = content.Load<Texture2D>("Textures/Overlays/swarmPowerup3");
            MineOverlayTexture = content.Load<Texture2D>("Textures/Overlays/minePowerup3");
            MagMineOverlayTexture = content.Load<Texture2D>("Textures/Overlays/magMinePowerup3");
            TurretOverlayTexture = content.Load<Texture2D>("Textures/Overlays/turretPowerup3");
            NukeOverlayTexture = content.Load<Texture2D>("Textures/Overlays/nukePowerup2");
            DFlowerOverlayTexture = content.Load<Texture2D>("Textures/Overlays/dFlowerPowerup2");
            VortexOverlayTexture = content.Load<Texture2D>("Textures/Overlays/vortexPowerup2");

            // Each crate field is its asset name with Texture appended, so the two are renamed
            // together.
            MGPowerupTexture = content.Load<Texture2D>("Textures/Powerups/MGPowerup");
            GGPowerupTexture = content.Load<Texture2D>("Textures/Powerups/GGPowerup");
            SpreadPowerupTexture = content.Load<Texture2D>("Textures/Powerups/SpreadPowerup");
            BasicLaserPowerupTexture = content.Load<Texture2D>("Textures/Powerups/BasicLaserPowerup");
            PlasmaPowerupTexture = content.Load<Texture2D>("Textures/Powerups/PlasmaPowerup");
            DisruptorPowerupTexture = content.Load<Texture2D>("Textures/Powerups/DisruptorPowerup");
            BasicMissilePowerupTexture = content.Load<Texture2D>("Textures/Powerups/BasicMissilePowerup");
            HomingMissilePowerupTexture = content.Load<Texture2D>("Textures/Powerups/HomingMissilePowerup");
            SwarmMissilePowerupTexture = content.Load<Texture2D>("Textures/Powerups/SwarmMissilePowerup");
            MinePowerupTexture = content.Load<Texture2D>("Textures/Powerups/MinePowerup");
            MagMinePowerupTexture = content.Load<Texture2D>("Textures/Powerups/MagMinePowerup");
            TurretPowerupTexture = content.Load<Texture2D>("Textures/Powerups/TurretPowerup");
            NukeMissilePowerupTexture = content.Load<Texture2D>("Textures/Powerups/NukeMissilePowerup");
            DFlowerPowerupTexture = content.Load<Texture2D>("Textures/Powerups/DFlowerPowerup");
            VortexPowerupTexture = content.Load<Texture2D>("Textures/Powerups/VortexPowerup");
            // These last two loads are the health and shield crates. With them, LoadContent has
            // set every field in the class, 70 in all.
            HealthPowerupTexture = content.Load<Texture2D>("Textures/Powerups/HealthPowerup");
            ShieldPowerupTexture = content.Load<Texture2D>("Textures/Powerups/ShieldPowerup");
        }
    }
}

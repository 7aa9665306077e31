/*
 * Keeps the four-slot roster of ship players as shared static state. In a new game, PlayerList
 * gets one entry per slot, null where a slot is not checked in, so a player's list position
 * matches its PlayerIndex. AddPlayer builds every player's animations from the textures and font
 * that LoadContent stores, so LoadContent needs to run before Initialize. The race, mine-sweep and
 * reset setters rewrite fields on the players already in the list. Update and Draw pass each frame
 * to every non-null player in list order.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace World_Destroyers
{
    static class PlayerManager
    {
        /// <summary>
        /// Every loop in this class skips null entries, because slots that are not checked in are
        /// kept as null placeholders rather than removed.
        /// </summary>
        public static List<Player> PlayerList = new List<Player>();
        /// <summary>
        /// Initialize reads this when starting a new game: entry i being true creates a player for
        /// slot i. Its four entries line up with the four start arrays below.
        /// </summary>
        public static bool[] PlayersCheckedIn = new bool[4];
        /// <summary>
        /// Corners of a 1920x1080 layout, each 100 units in, indexed by PlayerIndex. For example,
        /// slot 1 starts at (1820, 100).
        /// </summary>
        public static readonly Vector2[] StartPosition =
        {
            new Vector2(100, 100),
            new Vector2(1920 - 100, 100),
            new Vector2(100, 1080-100),
            new Vector2(1920-100, 1080-100)
        };
        /// <summary>
        /// Radians, built once at static initialisation through DegToRad. For example, 135 degrees
        /// becomes about 2.356.
        /// </summary>
        public static readonly float[] StartRotation =
        {
             DegToRad(135),
            DegToRad(225),
            DegToRad(45),
            DegToRad(315)
    
        };
        /// <summary>
        /// Only players created for a new game take their colour from here. Re-entered players keep
        /// their own PlayerColor.
        /// </summary>
        public static readonly Color[] StartColor =
        {
            Color.Crimson,
            Color.DodgerBlue,
            Color.Green,
            Color.Gold
        };
        
        //=======================
        //=         Random      =
        //=======================
        public static Random random = new Random();

        //=======================
        //=     Individual      =
        //=     Textures        =
        //=======================
        static Texture2D ShipTexture;
        /// <summary>
        /// These textures are loaded once by LoadContent and shared by every player's animations.
        /// They stay null until it runs.
        /// </summary>
        static Texture2D ShipColourTexture;
        static Texture2D ShieldTextureUnder;
        static Texture2D ShieldTextureOver;
        static Texture2D HealthBarTexture;
        static Texture2D PlayerExhaustTexture;
        static Texture2D WarpAimTexture;
        static Texture2D WarpArrowTexture;
        static Texture2D WarpIndicatorTexture;
        static Texture2D WarpIndicatorTexture2;
        static SpriteFont font;
        public static Texture2D BlankTexture;

        //=======================
        //=         Flags       =
        //=======================
        static bool isContentLoaded = false;

        
        /// <summary>
        /// With isnewgame, the list is rebuilt from PlayersCheckedIn. Otherwise every existing
        /// player keeps its object and identity and only gets fresh animations and sprites through
        /// AddPlayer.
        /// </summary>
        public static void Initialize(bool isnewgame = true)
        {//true if initializing for a new set of players, false if previous players are re-entered
            if (isnewgame)
            {
                // Clearing first keeps the list exactly four long after the loop. Without it, a
                // second new game would append four more entries after the old ones.
                ClearLists();
                for (int i = 0; i < 4; ++i)
                {
                    if (PlayersCheckedIn[i])
                    {
                        AddPlayer("Player" + (i + 1), i, StartPosition[i], StartRotation[i], StartColor[i], null);
                    }
                    else
                    {
                        // The placeholder keeps later players at their slot index. For example,
                        // with only slots 0 and 2 checked in, the list becomes [Player1, null,
                        // Player3, null].
                        Player player = null;
                        PlayerList.Add(player);
                    }

                }
            }
            else
            {
                foreach (Player player in PlayerList)
                {
                    if (player != null)
                    {
                        // AddPlayer reads the index and colour from the passed player and leaves
                        // its name alone, so the empty name, zero position and White passed here
                        // do not reach the player.
                        AddPlayer("", player.PlayerIndex, Vector2.Zero, 0, Color.White, player);
                    }
                }
            }

            // Cleared after both branches, so every Initialize call leaves this flag false.
            Options.hasPlayerSpawned = false;
        }

        public static void ClearLists()
        {
            PlayerList.Clear();
        }

        /// <summary>
        /// Puts each player at its own corner, active and visible with 99 lives, and turns off its
        /// shields, warp indicators, spawn aim sprites and every exhaust animation. Health and
        /// Deaths are left as they were.
        /// </summary>
        public static void SetPlayerValuesRace()
        {
            foreach (Player player in PlayerList)
            {
                if (player != null)
                {
                    player.Lives = 99;
                    player.GameOver = false;
                    player.Velocity = Vector2.Zero;
                    // PlayerIndex must be 0 to 3, or these array reads throw
                    // IndexOutOfRangeException.
                    player.Position = StartPosition[player.PlayerIndex];
                    player.Rotation = StartRotation[player.PlayerIndex];
                    player.Active = true;
                    player.Dead = false;
                    player.Animations.Active = true;
                    player.UnderlayAnimation.Active = true;
                    player.IsShieldOn = false;
                    player.ShieldAnimation[0].Active = false;
                    player.ShieldAnimation[1].Active = false;
                    player.HealthBarAnimation1.Active = true;
                    player.WarpIndicatorAnimation[0].Active = false;
                    player.WarpIndicatorAnimation[1].Active = false;
                    player.isRespawning = false;
                    player.SpawnAimSprite[0].Active = false;
                    player.SpawnAimSprite[1].Active = false;
                    foreach (Animation animation in player.ExhaustAnimation)
                    {
                        animation.Active = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same reset as the race setup, except for 200 lives and Health set to 100.
        /// </summary>
        public static void SetPlayerValuesMineSweep()
        {
            foreach (Player player in PlayerList)
            {
                if (player != null)
                {
                    player.Lives = 200;
                    player.Health = 100;
                    player.GameOver = false;
                    player.Velocity = Vector2.Zero;
                    player.Position = StartPosition[player.PlayerIndex];
                    player.Rotation = StartRotation[player.PlayerIndex];
                    player.Active = true;
                    player.Dead = false;
                    player.Animations.Active = true;
                    player.UnderlayAnimation.Active = true;
                    player.IsShieldOn = false;
                    player.ShieldAnimation[0].Active = false;
                    player.ShieldAnimation[1].Active = false;
                    player.HealthBarAnimation1.Active = true;
                    player.WarpIndicatorAnimation[0].Active = false;
                    player.WarpIndicatorAnimation[1].Active = false;
                    player.isRespawning = false;
                    player.SpawnAimSprite[0].Active = false;
                    player.SpawnAimSprite[1].Active = false;
                    foreach (Animation animation in player.ExhaustAnimation)
                    {
                        animation.Active = false;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves each player in the opposite state to the mode setters: dead, inactive, hidden and
        /// respawning, with Deaths back to 0. Position is not touched; instead both spawn aim
        /// sprites are shown at the slot's start corner, and the arrow is turned to the start
        /// rotation.
        /// </summary>
        public static void ResetPlayerValues(int lives)
        {
            foreach (Player player in PlayerList)
            {
                if (player != null)
                {
                    player.Lives = lives;
                    player.Deaths = 0;
                    player.GameOver = false;
                    player.Velocity = Vector2.Zero;
                    player.Active = false;
                    player.Dead = true;
                    player.Animations.Active = false;
                    player.IsShieldOn = false;
                    player.ShieldAnimation[0].Active = false;
                    player.ShieldAnimation[1].Active = false;
                    player.HealthBarAnimation1.Active = false;
                    player.WarpIndicatorAnimation[0].Active = false;
                    player.WarpIndicatorAnimation[1].Active = false;
                    player.UnderlayAnimation.Active = false;
                    player.isRespawning = true;
                    player.SpawnAimSprite[0].Active = true;
                    player.SpawnAimSprite[0].Position = StartPosition[player.PlayerIndex];
                    player.SpawnAimSprite[1].Active = true;
                    player.SpawnAimSprite[1].Position = StartPosition[player.PlayerIndex];
                    player.SpawnAimSprite[1].Rotation = StartRotation[player.PlayerIndex];
                }
            }
        }

        /// <summary>
        /// Guarded by isContentLoaded, so only the first call loads anything. Later calls, even
        /// with another ContentManager, keep the first set of assets.
        /// </summary>
        public static void LoadContent(ContentManager content, bool isnewgame = true)
        {
            if (!isContentLoaded)
            {
                ShipTexture = content.Load<Texture2D>("Textures/Player/PlayerShipMII_Sprite_ShipMask1_77");
                ShipColourTexture = content.Load<Texture2D>("Textures/Player/PlayerShipMII_White77");
                ShieldTextureUnder = content.Load<Texture2D>("Textures/Player/PlayerShield_WhiteMat_semiTransparent");
                ShieldTextureOver = content.Load<Texture2D>("Textures/Player/PlayerShield_Overlay2");
                BlankTexture = content.Load<Texture2D>("GSM/blank");
                HealthBarTexture = content.Load<Texture2D>("Textures/Player/healthBar2");
                PlayerExhaustTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 blue");
                WarpAimTexture = content.Load<Texture2D>("Textures/Player/WarpInReticule8");
                WarpArrowTexture = content.Load<Texture2D>("Textures/Player/WarpArrow1");
                WarpIndicatorTexture = content.Load<Texture2D>("Textures/Player/WarpGlowSprite3");
                WarpIndicatorTexture2 = content.Load<Texture2D>("Textures/Player/WarpChargeGlow");
                font = content.Load<SpriteFont>("Fonts/textfont");

                // Set only after every load returns. If one Load throws, the flag stays false and
                // the next call retries all of them.
                isContentLoaded = true;
            }
           
        }

        

        /// <summary>
        /// Players update in list order, which in a new game is slot order.
        /// </summary>
        public static void Update(GameTime gameTime)
        {

            foreach (Player player in PlayerList)
            {
                if (player != null)
                {
                    player.Update(gameTime);
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (Player player in PlayerList)
            {
                if (player != null)
                {
                    player.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Builds a full new set of animations and spawn sprites for one slot. Given an existing
        /// player, it takes the index and colour from that player and attaches the new objects to
        /// it. Given null, it creates a Player and appends it. Spawn sprites are placed from
        /// StartPosition and StartRotation at the index, not from the startPosition and
        /// startRotation arguments.
        /// </summary>
        private static void AddPlayer(string name, int index, Vector2 startPosition, float startRotation, Color color, Player player)
        {
            if (player != null)//use values from passed in player
            {
                color = player.PlayerColor;
                index = player.PlayerIndex;
            }
            //ship body
            Animation ShipAnimation = new Animation();
            Animation UnderlayAnimation = new Animation();

            // Each layer gets a base depth plus a small running offset from UniqueDepth, so no two
            // animations get the same depth. For example, the ship gets about 0.25 and the
            // underlay about 0.2501.
            ShipAnimation.Initialize(ShipTexture, Vector2.Zero,
                                    new Vector2(38, 38), 77, 77, 4,  
                                    -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.25f));
            // Only the underlay takes the player's colour; the ship texture above it is drawn in
            // White.
            UnderlayAnimation.Initialize(ShipColourTexture, Vector2.Zero,
                                        new Vector2(38, 38), 77, 77, 1,
                                        -1,-1,-1, color, 1f, true, UniqueDepth(0.2501f));
            //shields

            Animation[] ShieldAnimation = new Animation[2];
            for (int i = 0; i < ShieldAnimation.Length; ++i)
            {
                ShieldAnimation[i] = new Animation();
            }
            // The inner shield is tinted with the player colour, while the outer shield stays
            // White.
            ShieldAnimation[0].Initialize(ShieldTextureUnder, Vector2.Zero,
                              new Vector2(50, 50), 101, 101, 1,
                              -1, -1, -1, color, 1f, true, UniqueDepth(0.2471f));
            ShieldAnimation[1].Initialize(ShieldTextureOver, Vector2.Zero,
                                           new Vector2(50, 50), 101, 101, 1,
                                           -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.247f));

            //Healthbar
            Animation healthBarAnimation1 = new Animation();

            healthBarAnimation1.Initialize(HealthBarTexture, Vector2.Zero,
                                            new Vector2(6, 2), 13, 35, 1,
                                            -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.249f));

            //warp indicators
            Animation WarpIndicatorAnimation1 = new Animation();
            Animation WarpIndicatorAnimation2 = new Animation();
            // Only this call passes the extra trailing argument, 20.
            WarpIndicatorAnimation1.Initialize(WarpIndicatorTexture, Vector2.Zero,
                                            new Vector2(50, 10), 101, 101, 39, 30, -1, -1, Color.White, 1f, true, UniqueDepth(0.2522f), 20);

            WarpIndicatorAnimation2.Initialize(WarpIndicatorTexture2, Vector2.Zero, new Vector2(50, 10), 101, 101, 20, 60, -1, -1, Color.White, 1f, true, UniqueDepth(0.2491f));


            //Ship exhaust
            Animation[] ExhaustAnimation = new Animation[3];
            // The three exhaust animations share one texture and the same settings, apart from the
            // 0.8f and 0.4f argument.
            for (int i = 0; i < ExhaustAnimation.Length; ++i)
            {
                ExhaustAnimation[i] = new Animation();
            }
            ExhaustAnimation[0].Initialize(PlayerExhaustTexture, Vector2.Zero,
                                           new Vector2(32, 32), 65, 115, 8,
                                           30, -1, -1, Color.White, 0.8f, true, UniqueDepth(0.251f));
            ExhaustAnimation[1].Initialize(PlayerExhaustTexture, Vector2.Zero,
                                           new Vector2(32, 32), 65, 115, 8,
                                           30, -1, -1, Color.White, 0.4f, true, UniqueDepth(0.251f));
            ExhaustAnimation[2].Initialize(PlayerExhaustTexture, Vector2.Zero,
                                           new Vector2(32, 32), 65, 115, 8,
                                           30, -1, -1, Color.White, 0.4f, true, UniqueDepth(0.251f));
            //Spawn aim sprite
            Animation spawnAimAnimation = new Animation();
            Animation spawnAimAnimation2 = new Animation();
            spawnAimAnimation.Initialize(WarpAimTexture, Vector2.Zero,
                                       new Vector2(38, 38), 79, 77, 6,
                                       120, -1, -1, Color.White, 2, true, UniqueDepth(0.1869f));
            spawnAimAnimation2.Initialize(WarpArrowTexture, Vector2.Zero,new Vector2(38,50), 77, 77, 1, -1, -1, -1, color,1.5f, true, UniqueDepth(0.1870f));
            // Both spawn sprites start at the slot's corner. Only the arrow gets the slot's start
            // rotation; the reticule starts at 0.
            Sprite spawnAimSprite = new Sprite(spawnAimAnimation, null, StartPosition[index], Vector2.Zero, 0);
            Sprite spawnAimSprite2 = new Sprite(spawnAimAnimation2, null, StartPosition[index], Vector2.Zero, StartRotation[index]);


            //=================
            //=   Init SETUP  =
            //=================

            if (player != null)
            {
                // Initialize runs before the assignments, so the freshly built objects below are
                // what the player is left with. The indexed writes require the player's
                // WarpIndicatorAnimation and SpawnAimSprite arrays to already hold at least two
                // elements.
                player.Initialize();
                player.Animations = ShipAnimation;
                player.UnderlayAnimation = UnderlayAnimation;
                player.ShieldAnimation = ShieldAnimation;
                player.HealthBarAnimation1 = healthBarAnimation1;
                player.WarpIndicatorAnimation[0] = WarpIndicatorAnimation1;
                player.WarpIndicatorAnimation[1] = WarpIndicatorAnimation2;
                player.ExhaustAnimation = ExhaustAnimation;
                player.SpawnAimSprite[0] = spawnAimSprite;
                player.SpawnAimSprite[1] = spawnAimSprite2;
                player.font = font;
            }
            else
            {
                // The new player's indexed warp and spawn arrays must already be at least two
                // long, because they are written by index below.
                Player newPlayer = new Player(null, null, Vector2.Zero, Vector2.Zero, 0);
                newPlayer.Animations = ShipAnimation;
                newPlayer.UnderlayAnimation = UnderlayAnimation;
                newPlayer.ShieldAnimation = ShieldAnimation;
                newPlayer.HealthBarAnimation1 = healthBarAnimation1;
                newPlayer.WarpIndicatorAnimation[0] = WarpIndicatorAnimation1;
                newPlayer.WarpIndicatorAnimation[1] = WarpIndicatorAnimation2;
                newPlayer.ExhaustAnimation = ExhaustAnimation;

                newPlayer.SpawnAimSprite[0] = spawnAimSprite;
                newPlayer.SpawnAimSprite[1] = spawnAimSprite2;

                newPlayer.PlayerName = name;
                newPlayer.PlayerIndex = index;
                newPlayer.PlayerColor = color;
                newPlayer.font = font;

                // Appended rather than inserted. When Initialize calls this on iteration i, the
                // new player lands at list position i.
                PlayerList.Add(newPlayer);
            }  
        }

        /// <summary>
        /// Shared across every call and never reset, except by the wrap in UniqueDepth, so offsets
        /// keep rising across players and across Initialize calls.
        /// </summary>
        static float uniqueDepthCounter = 0f;
        /// <summary>
        /// Adds a step of 0.0000001 to the running counter on each call. Each AddPlayer makes
        /// twelve calls, so four players use 48 steps. For example, the first call with 0.25f
        /// returns about 0.2500001.
        /// </summary>
        static float UniqueDepth(float depth)
        {
            uniqueDepthCounter += .0000001f;
            // Wrapping keeps the offset below 0.0001, the smallest gap between base depths, as
            // between 0.247 and 0.2471. The largest offset, about 0.2470998, therefore still stays
            // below 0.2471, and layers with different bases keep their order.
            if (uniqueDepthCounter >= .0000999f) uniqueDepthCounter = 0;
            depth += uniqueDepthCounter;
            return depth;
        }

        /// <summary>
        /// The maths is done in double and narrowed to float. For example, 180 gives about
        /// 3.1415927.
        /// </summary>
        public static float DegToRad(float degrees)
        {
            return (float)(degrees * Math.PI / 180);
        }
    }
}

/*
 * Turns the players' live stats into a ranked scoreboard each frame and draws it for whichever
 * game mode is active. It also draws the end-of-level story summary. Each Update call takes a
 * fresh snapshot of every non-null player from PlayerManager, sorts it ascending by the stat the
 * mode ranks on, and applies the mode's rule: shared-score extra lives in Retro and Horde, or a
 * winner index or the hasPlayerWon flag in the competitive modes. Draw reads the same sorted
 * ScoresList, so it shows the state from the latest Update, while floating score and message texts
 * live in NumberDisplayList. Initialize (or InitializeStoryMode for the summary) and LoadContent
 * have to run before Update or Draw, because the thresholds, font and textures are set only there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace World_Destroyers
{
    static class ScoreBoardManager
    {
        /// <summary>
        /// Ranked snapshot rebuilt by Update in the scored modes. It is sorted ascending, so the
        /// leader is the last element, which is why the Draw helpers loop from the end.
        /// </summary>
        public static ScoreHolder[] ScoresList;
        /// <summary>
        /// Floating texts added by AddEnemyScoreDisplay and AddPlayerMessageDisplay. ClearScores
        /// empties the list and updateNumberDisplay drops entries whose Duration has run out.
        /// </summary>
        public static List<NumberDisplay> NumberDisplayList = new List<NumberDisplay>();
        /// <summary>
        /// Per-player story counters indexed by position in PlayerManager.PlayerList rather than by
        /// drawn column; InitializeStoryMode always makes four entries.
        /// </summary>
        public static StoryScore[] StoryScoresArray;

        /// <summary>
        /// Sum of every present player's PointScore in Horde mode, recomputed from scratch on each
        /// Update rather than accumulated, so a player leaving changes the total.
        /// </summary>
        private static int hordeSharedScore; public static int HordeScore { get { return hordeSharedScore; } }
        /// <summary>
        /// Absolute shared-score threshold for the next Horde extra life; Update only ever raises
        /// it.
        /// </summary>
        private static int hordePointsNeededForNextLife;
        /// <summary>
        /// Gap added to the threshold after each Horde extra life; Update widens it before adding
        /// it.
        /// </summary>
        private static int hordeIntervalPointsNeededForNextLife;

        /// <summary>
        /// Retro counterpart of the Horde total, also a fresh sum on each Update.
        /// </summary>
        private static int retroSharedScore; public static int RetroScore { get { return retroSharedScore; } }
        private static int retroPointsNeededForNextLife;
        private static int retroIntervalPointsNeededForNextLife;
        /// <summary>
        /// Extra lives still to be granted before the Retro interval grows by 5000.
        /// </summary>
        private static int retroLivesUntilNextIntervalIncrease;
        /// <summary>
        /// Length of that countdown. It grows by two each time the countdown runs out, so the
        /// interval rises after 2 lives, then after 4 more, then after 6 more.
        /// </summary>
        private static int totalRetroLivesUntilNextIntervalIncrease;

        private static int KillWinLimit = 15;

        /// <summary>
        /// Win threshold for TimeScore in King of the Hill and Tag Time. DrawTimeScores treats
        /// TimeScore as milliseconds, so this is 60 seconds.
        /// </summary>
        private static int TimeWinLimit = 60000;
        /// <summary>
        /// Set by Update when a time-based mode reaches its limit; Update never clears it, only
        /// Initialize resets it.
        /// </summary>
        public static bool hasPlayerWon;

        private static int PointWinLimit = 50;

        /// <summary>
        /// Running offset shared by every floating text so each one gets a slightly different layer
        /// depth; UniqueDepthMaker advances and wraps it.
        /// </summary>
        private static float uniqueDepthCounter = 0;

        static SpriteFont font;

        private static Texture2D summaryFrameTexture;
        private static Texture2D asteroidTexture;
        private static Texture2D DestroyerTexture;
        private static Texture2D Destroyer2Texture;
        private static Texture2D Destroyer3Texture;
        private static Texture2D LaserHardpointTexture;
        private static Texture2D Laser2HardpointTexture;
        private static Texture2D MissileHardpointTexture;
        private static Texture2D Missile2HardpointTexture;
        private static Texture2D Missile3HardpointTexture;
        private static Texture2D HangerHardpointTexture;
        private static Texture2D Hanger2HardpointTexture;
        private static Texture2D Hanger3HardpointTexture;
        private static Texture2D ShieldHardpointTexture;
        private static Texture2D Shield2HardpointTexture;
        private static Texture2D hunterTexture;
        private static Texture2D fighter1Texture;
        private static Texture2D fighter2Texture;
        private static Texture2D UFOTexture;
        private static Texture2D rockRocketTexture;
        private static Texture2D NukeTexture;

        /// <summary>
        /// Makes LoadContent load only on its first call; later calls, even with another
        /// ContentManager, keep the first textures.
        /// </summary>
        static bool isContentLoaded = false;

        private static readonly string destroyedString = "Destroyed:";
        private static readonly string damageString = "Damage:";

        /// <summary>
        /// Bottom row of the in-play ranking; higher-ranked rows stack upward 20 pixels per index
        /// from here.
        /// </summary>
        static Vector2 playingPos = new Vector2(900, 140);
        /// <summary>
        /// Origin of the Horde ranking once the game is over, drawn at a lower layer depth than the
        /// in-play list.
        /// </summary>
        static Vector2 gameOverPos = new Vector2(60, 600);
        static Vector2 totalScorePos = new Vector2(960, 60);
        /// <summary>
        /// Left edge of the HI text; the OLD label is right-aligned to end at this same x of 1500.
        /// </summary>
        static Vector2 hiScorePos = new Vector2(1500, 60);

        /// <summary>
        /// An empty string means no high score is shown for the current mode; ClearScores sets it
        /// together with highScore.
        /// </summary>
        private static string highScoreText = "";
        private static int highScore = 0;

        //Initialize the scoreboard
        public static void Initialize()
        {
            ScoresList = new ScoreHolder[4];

            for (int i = 0; i < Options.NumberOfPlayers; i++)
            {
                ScoresList[i] = new ScoreHolder();
            }

            // ClearScores reads PlayerManager.PlayerList and the HighScoreManager tables, so both
            // need to be ready before Initialize runs.
            ClearScores();

            // Replaces the four-slot array with a snapshot holding one ScoreHolder per non-null
            // player. This gives Draw valid, correctly sized data before the first Update.
            ScoresList = DumpListToScoreArray();
            hordeSharedScore = 0;

            // Extra-life thresholds depend on the endless sub-mode. For any other value these two
            // fields keep whatever the previous game left in them.
            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                hordePointsNeededForNextLife = 10000;
                hordeIntervalPointsNeededForNextLife = 10000;
            }

            else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
            {
                hordePointsNeededForNextLife = 25000;
                hordeIntervalPointsNeededForNextLife = 25000;
            }
            
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                // Survival starts its first threshold at two billion, close to int.MaxValue, so
                // the shared score has to reach that before any extra life is granted.
                hordePointsNeededForNextLife = 2000000000;
                hordeIntervalPointsNeededForNextLife = 25000;
            }

            
            // Retro always starts with a 10000-point first life and interval, and the interval
            // grows after the first two lives.
            retroSharedScore = 0;
            retroPointsNeededForNextLife = 10000;
            retroIntervalPointsNeededForNextLife = 10000;
            retroLivesUntilNextIntervalIncrease = 2;
            totalRetroLivesUntilNextIntervalIncrease = 2;

            hasPlayerWon = false;
        }

        /// <summary>
        /// Resets per-game display state: each player's MineScore, the cached high score and its
        /// text, and all floating texts.
        /// </summary>
        private static void ClearScores()
        {
            foreach (Player p in PlayerManager.PlayerList)
            {
                if (p != null)
                    p.MineScore = 0;
            }

            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                // Takes the first entry of the table for the current player count as the score to
                // beat. Fighters and any other endless mode show no high score.
                highScore = HighScoreManager.HordeHighScores[Options.NumberOfPlayers][0].Points;
                highScoreText = highScore.ToString();
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                highScore = HighScoreManager.SurvivalHighScores[Options.NumberOfPlayers][0].Points;
                highScoreText = highScore.ToString();
            }
            else
            {
                highScore = 0;
                highScoreText = "";
            }
            
            NumberDisplayList.Clear();
        }

        public static void InitializeStoryMode()
        {
            // Always four records, whatever the player count, so DrawStoryModeStats can index them
            // by PlayerList position.
            StoryScoresArray = new StoryScore[4];

            for (int i = 0; i < 4; i++)
            {
                StoryScoresArray[i] = new StoryScore();
            }

            // Zeroes every counter array explicitly; the array lengths come from StoryScore, so
            // this loop adapts if they change.
            foreach (StoryScore ss in StoryScoresArray)
            {
                for (int j = 0; j < ss.KillCounts.Length; j++)
                {
                    ss.KillCounts[j] = 0;
                }
                for (int j = 0; j < ss.DestroyerKillCounts.Length; j++)
                {
                    ss.DestroyerKillCounts[j] = 0;
                }
                for (int j = 0; j < ss.HardpointKillCounts.Length; j++)
                {
                    ss.HardpointKillCounts[j] = 0;
                }
                for (int j = 0; j < ss.DamageCounts.Length; j++)
                {
                    ss.DamageCounts[j] = 0;
                }
            }
        }

        //Load the scoreboard sprite content
        public static void LoadContent(ContentManager content) 
        {
            // Loads the font, the summary frame and one icon per enemy, destroyer tier and
            // hardpoint kind used by the story summary.
            if (!isContentLoaded)
            {
                font = content.Load<SpriteFont>("Fonts/menufont");
                summaryFrameTexture = content.Load<Texture2D>("Textures/MenuFrames/lvlSummaryFrame2");

                //Enemy Textures
                asteroidTexture = content.Load<Texture2D>("Textures/EnemySingleFrames/singleLargeAsteroid");
                DestroyerTexture = content.Load<Texture2D>("Textures/EnemySingleFrames/Destroyer1");
                Destroyer2Texture = content.Load<Texture2D>("Textures/EnemySingleFrames/Destroyer2");
                Destroyer3Texture = content.Load<Texture2D>("Textures/EnemySingleFrames/Destroyer3");
                LaserHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_Laser3Trim");
                Laser2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_LaserIIITrim1");
                MissileHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_Missile3Trim");
                Missile2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_MissileIITrim1");
                Missile3HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_MissileIIITrim1");
                HangerHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarITrim");
                Hanger2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarIITrim");
                Hanger3HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarIIITrim");
                ShieldHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_ShieldITrim");
                Shield2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_ShieldIITrim");
                hunterTexture = content.Load<Texture2D>("Textures/EnemySingleFrames/singleHunter");
                fighter1Texture = content.Load<Texture2D>("Textures/Enemy/alienShip1");
                fighter2Texture = content.Load<Texture2D>("Textures/Enemy/alienShipLarge1");
                UFOTexture = content.Load<Texture2D>("Textures/Enemy/UFO2");
                rockRocketTexture = content.Load<Texture2D>("Textures/EnemySingleFrames/singleRockRocket");
                NukeTexture = content.Load<Texture2D>("Textures/EnemySingleFrames/singleEnemyNuke");

                isContentLoaded = true;
            }
        }

        //Update the Scoreboard, assign each players total score from their individual stats
        //This is done in this way to make it easy to sum the score up
        public static int Update(GameTime gameTime)
        {
            // -1 means no winner this frame. Only Deathmatch, PointMania, BountyBrawl and
            // MineSweep ever replace it with a player index.
            int winningPlayerIndex = -1;

            //Certain game modes differ in scoreboard displayed, score summing and end of game logic
            if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                ScoresList = DumpListToScoreArray();
                // Ascending sort puts the highest scorer last; the stable sort keeps snapshot
                // order among equal scores.
                ScoresList = ScoresList.OrderBy(e => e.PointScore).ToArray();

                retroSharedScore = ScoresList.Sum(e => e.PointScore);

                // At most one extra life per call; if the score jumps past two thresholds, the
                // next frame grants the next one. From the start, lives come at 10000 and 20000.
                // The interval then becomes 15000 with a four-life countdown, giving lives at
                // 35000, 50000, 65000 and 80000, after which the interval is 20000 and the next
                // life is at 100000.
                if (retroSharedScore >= retroPointsNeededForNextLife) // Extra Lives
                {
                    retroLivesUntilNextIntervalIncrease--;
                    if (retroLivesUntilNextIntervalIncrease <= 0)
                    {
                        retroIntervalPointsNeededForNextLife += 5000;
                        totalRetroLivesUntilNextIntervalIncrease += 2;
                        retroLivesUntilNextIntervalIncrease = totalRetroLivesUntilNextIntervalIncrease;
                    }
                    // The threshold is absolute, so adding the interval to it, rather than to the
                    // current score, keeps the schedule fixed however far the score overshot.
                    retroPointsNeededForNextLife += retroIntervalPointsNeededForNextLife;
                    // The score is shared, so every present player gets the life and an Extra Life
                    // label at their own position.
                    foreach (Player p in PlayerManager.PlayerList)
                    {
                        if (p != null)
                        {
                            p.Lives += 1;
                            AddPlayerMessageDisplay(p.Position, "Extra Life", p.PlayerColor);
                        }
                    }
                }

                // Floating texts only advance in the modes that call this, so in other modes they
                // stay frozen until the mode changes.
                updateNumberDisplay(gameTime);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.PointScore).ToArray();

                hordeSharedScore = ScoresList.Sum(e => e.PointScore);

                // The interval grows before it is added, so the steps widen after every life.
                // Horde: 10000, then 25000 (+15000), then 45000 (+20000). Fighters: 25000,
                // then 75000 (+50000), then 150000 (+75000).
                if (hordeSharedScore >= hordePointsNeededForNextLife)
                {
                    // Only the Horde endless mode widens the gap by 5000; Fighters and Survival
                    // both widen it by 25000.
                    if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
                        hordeIntervalPointsNeededForNextLife += 5000;
                    else
                        hordeIntervalPointsNeededForNextLife += 25000;

                    hordePointsNeededForNextLife += hordeIntervalPointsNeededForNextLife;
                    foreach (Player p in PlayerManager.PlayerList)
                    {
                        if (p != null)
                        {
                            p.Lives += 1;
                            AddPlayerMessageDisplay(p.Position, "Extra Life", p.PlayerColor);
                        }
                    }
                }

                updateNumberDisplay(gameTime);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch)
            {
                ScoresList = DumpListToScoreArray();
                // Deathmatch ranks by KillScore, but the winner comes from who is still in the
                // game, not from the ranking.
                ScoresList = ScoresList.OrderBy(e => e.KillScore).ToArray();

                int livingHumanPlayers = 0;
                foreach (Player p in PlayerManager.PlayerList)
                {
                    if (p != null && !p.GameOver)
                    {
                        livingHumanPlayers += 1;
                    }
                }
                // The match ends when zero or one player is left in the game. With zero left,
                // nobody matches below and the result stays -1.
                if (livingHumanPlayers <= 1)
                {
                    foreach (Player p in PlayerManager.PlayerList)
                    {
                        if (p != null && !p.GameOver)
                        {
                            winningPlayerIndex = p.PlayerIndex;
                        }
                    }
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.PointMania)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.PointScore).ToArray();

                // Expects at least one non-null player; the last element is the leader. On a tie
                // the stable sort keeps snapshot order: with players 0 and 1 both at the target,
                // the snapshot [1, 0] stays as it is and player 0 wins.
                if (ScoresList[ScoresList.Length - 1].PointScore >= Options.targetScore)
                {
                    winningPlayerIndex = ScoresList[ScoresList.Length - 1].PlayerIndex;
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.PointScore).ToArray();

                // Bounty Brawl advances floating texts before the win check, so the frame that
                // ends the match still moves them.
                updateNumberDisplay(gameTime);
                if (ScoresList[ScoresList.Length - 1].PointScore >= Options.targetScore)
                {
                    winningPlayerIndex = ScoresList[ScoresList.Length - 1].PlayerIndex;
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.KingOfTheHill)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.TimeScore).ToArray();

                // Time modes report a win through hasPlayerWon rather than the return value, which
                // stays -1 for them.
                if (ScoresList[ScoresList.Length - 1].TimeScore >= TimeWinLimit)
                {
                    hasPlayerWon = true;
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.TagTime)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.TimeScore).ToArray();

                if (ScoresList[ScoresList.Length - 1].TimeScore >= TimeWinLimit)
                {
                    hasPlayerWon = true;
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
            {
                ScoresList = DumpListToScoreArray();
                ScoresList = ScoresList.OrderBy(e => e.MineScore).ToArray();

                // MineSweep returns the current leader on every frame, so callers get a player
                // index whether or not the round is decided.
                winningPlayerIndex = ScoresList[ScoresList.Length - 1].PlayerIndex;
            }
            else if (Options.CurrentGameMode == Options.GameModes.Race)
            {
                // Race keeps no ranking here; only the floating texts advance.
                updateNumberDisplay(gameTime);
            }

            return winningPlayerIndex;
        }

        //Update the NumberDisplays, which are just decay purely graphical objects (text bubbles that phase in and then off the screen
        //as the player scores points
        private static void updateNumberDisplay(GameTime gameTime)
        {
            // Entries with time left are advanced; expired ones are removed from the list in
            // place.
            for (int i = 0; i < NumberDisplayList.Count(); i++)
            {
                if (NumberDisplayList[i].Duration > 0)
                {
                    NumberDisplayList[i].Update(gameTime);
                }
                else
                    NumberDisplayList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Draws one summary column per present player, 300 pixels apart, with rows 50 pixels apart
        /// counted by levelOffset. fadeAmount scales the frame and text colours, so 0 hides them
        /// and 1 draws them at full strength.
        /// </summary>
        public static void DrawStoryModeStats(SpriteBatch spriteBatch, float fadeAmount = 1f)
        {
            int levelOffset = 0;
            int startX = 0;
            int yOffset = 85;

            // startX centres the columns on x 960 and works out as 960 - 150 * (players - 1). Two
            // players give 810, so columns sit at 810 and 1110; four give 510, so the last column
            // is at 1410.
            if (Options.NumberOfPlayers == 1)
            {
                startX = 960;
            }
            else if (Options.NumberOfPlayers == 2)
            {
                startX = 810;
            }
            else if (Options.NumberOfPlayers == 3)
            {
                startX = 660;
            }
            else if (Options.NumberOfPlayers == 4)
            {
                startX = 510;
            }

            // Counts the columns actually drawn, so a null slot in PlayerList leaves no gap.
            int summaryCounter = 0;

            for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
            {
                if (PlayerManager.PlayerList[i] != null)
                {
                    // The frame sits 10 pixels above the player label and is centred horizontally
                    // on the column by its own half width.
                    spriteBatch.Draw(summaryFrameTexture, new Vector2(startX, yOffset) + new Vector2(summaryCounter * 300, -10),
                        null, PlayerManager.PlayerList[i].PlayerColor * fadeAmount, 0.0f, new Vector2(summaryFrameTexture.Width / 2, 0), 1.0f, SpriteEffects.None, 0.01f);

                    string playerString = "Player " + (i + 1);
                    spriteBatch.DrawString(font, playerString, new Vector2(startX, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50),
                        PlayerManager.PlayerList[i].PlayerColor * fadeAmount, 0.0f, new Vector2(font.MeasureString(playerString).X / 2, 0), 1.0f, SpriteEffects.None, 0f);
                    levelOffset++;

                    //Enemies Destroyed:
                    spriteBatch.DrawString(font, destroyedString, new Vector2(startX, yOffset - 20) + new Vector2(summaryCounter * 300, levelOffset * 50),
                        Color.White * fadeAmount, 0, new Vector2(font.MeasureString(destroyedString).X / 2, 0), 1.0f, SpriteEffects.None, 0f);
                    levelOffset++;

                    // A row appears only for enemy types with kills. DrawEnemyTextures returns the
                    // extra rows that wrapped hardpoint icons used, and those are added to
                    // levelOffset so the next type starts below them.
                    for (int j = 0; j < StoryScoresArray[i].KillCounts.Length; j++)
                    {
                        if (StoryScoresArray[i].KillCounts[j] > 0)
                        {
                            levelOffset += DrawEnemyTextures(spriteBatch, j, new Vector2(startX, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50), i);

                            // Destroyers and hardpoints are shown as one icon per kill, so only
                            // the other types get an x count beside their single icon.
                            if (j != 0 && j != 1)
                            {
                                spriteBatch.DrawString(font, " x " + StoryScoresArray[i].KillCounts[j],
                                    new Vector2(startX - 10, yOffset + 8) + new Vector2(summaryCounter * 300, levelOffset * 50),
                                    Color.White * fadeAmount, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1.0f, SpriteEffects.None, 0f);
                            }
                            levelOffset++;
                        }

                    }

                    //Damages
                    levelOffset++;
                    spriteBatch.DrawString(font, damageString, new Vector2(startX, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50),
                        Color.White * fadeAmount, 0, new Vector2(font.MeasureString(damageString).X / 2, 0), 1.0f, SpriteEffects.None, 0f);
                    levelOffset++;

                    // Index 0 is shown with its own label from DamageCountStrings. Index 1 shows
                    // the sum of indices 1 and 2 as damage taken. Later indices draw nothing.
                    for (int j = 0; j < StoryScoresArray[i].DamageCounts.Length; j++)
                    {
                        if (j == 0)
                        {
                            spriteBatch.DrawString(font, StoryScoresArray[i].DamageCountStrings[j] + " - " + StoryScoresArray[i].DamageCounts[j],
                                new Vector2(startX - 100, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50),
                                Color.White * fadeAmount, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
                            levelOffset++;
                        }
                        else if (j == 1)
                        {
                            int damageTaken = StoryScoresArray[i].DamageCounts[1] + StoryScoresArray[i].DamageCounts[2];
                            spriteBatch.DrawString(font, "Taken - " + damageTaken,
                                new Vector2(startX - 100, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50),
                                Color.White * fadeAmount, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
                            levelOffset++;
                        }
                    }

                    //Ships Lost
                    spriteBatch.DrawString(font, "Ships Lost - " + PlayerManager.PlayerList[i].Deaths,
                        new Vector2(startX - 100, yOffset) + new Vector2(summaryCounter * 300, levelOffset * 50),
                        Color.White * fadeAmount, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);

                    // Resets the row counter so the next player's column starts at the top.
                    levelOffset = 0;
                    summaryCounter++;
                }
            }
        }

        /// <summary>
        /// Overwrites every present player's story counters with fixed sample values. Kill types
        /// from index 2 up get 10 each, destroyers 6 and hardpoints 13, matching the tier and kind
        /// counts set below.
        /// </summary>
        private static void LevelSummaryTester()
        {
            for (int j = 0; j < PlayerManager.PlayerList.Count; j++)
            {
                if (PlayerManager.PlayerList[j] != null)
                {
                    //Kills
                    for (int i = 0; i < StoryScoresArray[j].KillCounts.Length; i++)
                    {
                        StoryScoresArray[j].KillCounts[i] = 10;
                        StoryScoresArray[j].KillCounts[0] = 6;
                        StoryScoresArray[j].KillCounts[1] = 13;

                        StoryScoresArray[j].DamageCounts[0] = 2000;
                        StoryScoresArray[j].DamageCounts[1] = 2000;
                        StoryScoresArray[j].DamageCounts[2] = 2000;
                    }

                    //Destroyers
                    StoryScoresArray[j].DestroyerKillCounts[0] = 3;
                    StoryScoresArray[j].DestroyerKillCounts[1] = 2;
                    StoryScoresArray[j].DestroyerKillCounts[2] = 1;

                    StoryScoresArray[j].HardpointKillCounts[0] = 2;
                    StoryScoresArray[j].HardpointKillCounts[1] = 2;
                    StoryScoresArray[j].HardpointKillCounts[2] = 2;
                    StoryScoresArray[j].HardpointKillCounts[3] = 2;
                    StoryScoresArray[j].HardpointKillCounts[4] = 2;
                    StoryScoresArray[j].HardpointKillCounts[5] = 1;
                    StoryScoresArray[j].HardpointKillCounts[6] = 1;
                    StoryScoresArray[j].HardpointKillCounts[7] = 1;
                    StoryScoresArray[j].HardpointKillCounts[8] = 0;
                    StoryScoresArray[j].HardpointKillCounts[9] = 0;
                }
            }
        }

        /// <summary>
        /// Draws one destroyer icon per kill, tier by tier from DestroyerKillCounts, in a single
        /// row centred on position. More than seven destroyers falls back to a text count.
        /// </summary>
        private static void DrawDestroyerTextures(SpriteBatch spriteBatch, Vector2 position, int playerIndex)
        {
            int count = 0;
            float depth = 0;

            // The row width comes from KillCounts[0] while the icons come from
            // DestroyerKillCounts, so the row is centred only when the tier counts add up to it.
            // DrawEnemyTextures reaches this method only when KillCounts[0] is above zero, so the
            // division below never sees zero.
            int KillCount = StoryScoresArray[playerIndex].KillCounts[0];

            if (KillCount <= 7)
            {
                float xSpacing = 0f;
                // Integer division, then capped at 60: 3 kills give 83, capped to 60; 5 give 50; 7
                // give 35. Shifting left by half the row width centres it. With 5 kills at spacing
                // 50 the icons fall at -100, -50, 0, 50 and 100.
                xSpacing = 250 / KillCount; if (xSpacing > 60) xSpacing = 60;
                position += new Vector2(-xSpacing * (KillCount - 1) / 2f, 0);
                for (int j = 0; j < StoryScoresArray[playerIndex].DestroyerKillCounts.Length; j++)
                {
                    Texture2D enemyTexture = LaserHardpointTexture;
                    for (int i = 0; i < StoryScoresArray[playerIndex].DestroyerKillCounts[j]; i++)
                    {
                        if (j == 0) enemyTexture = DestroyerTexture;
                        else if (j == 1) enemyTexture = Destroyer2Texture;
                        else if (j == 2) enemyTexture = Destroyer3Texture;

                        Vector2 offset = new Vector2(xSpacing * count, 0);

                        // Each later icon gets a depth 0.0001 lower, so overlapping icons keep a
                        // fixed order.
                        depth = .001f - (count) / 10000f;
                        spriteBatch.Draw(enemyTexture, position + offset, null, Color.White,
                            0f, new Vector2(enemyTexture.Width / 2, enemyTexture.Height / 2), .5f, SpriteEffects.None, depth);
                        count++;
                    }
                }
            }
            else
            {
                string KillCountString = "Destroyers - " + KillCount;
                spriteBatch.DrawString(font, KillCountString, position, Color.White, 0,
                    new Vector2(font.MeasureString(KillCountString).X / 2, font.MeasureString(KillCountString).Y / 2),
                    1.0f, SpriteEffects.None, .001f);
            }
        }

        /// <summary>
        /// Lays hardpoint icons out in rows of seven, 50 pixels apart, and returns how many extra
        /// rows it started so the caller can push later rows down. More than 14 hardpoints falls
        /// back to a text count.
        /// </summary>
        private static int DrawHardpointTextures(SpriteBatch spriteBatch, Vector2 position, int playerIndex)
        {
            int hardPointYOffsetCounter = 0;

            int count = 0;
            int xCounter = 0;
            float depth = 0;

            int KillCount = StoryScoresArray[playerIndex].KillCounts[1];

            if (KillCount <= 14)
            {
                float xSpacing = 0f;
                // Spacing works as for destroyers, but from seven kills on it is fixed at 34, so a
                // full row spans 204 pixels. With 10 kills, 250/10 = 25 is replaced by 34. The row
                // is centred as a full row starting at -102, seven icons run from -102 to 102, and
                // the last three start a new row at -102.
                xSpacing = 250 / KillCount; if (xSpacing > 60) xSpacing = 60;
                if (KillCount >= 7) xSpacing = 34;
                if (KillCount <= 7)
                    position += new Vector2(-xSpacing * (KillCount - 1) / 2f, 0);
                else
                    position += new Vector2(-xSpacing * 6 / 2f, 0);

                for (int j = 0; j < StoryScoresArray[playerIndex].HardpointKillCounts.Length; j++)
                {
                    // Starts from the laser icon; the index checks below choose the texture for
                    // each of the ten hardpoint kinds.
                    Texture2D enemyTexture = LaserHardpointTexture;
                    for (int i = 0; i < StoryScoresArray[playerIndex].HardpointKillCounts[j]; i++)
                    {
                        if (j == 0) enemyTexture = LaserHardpointTexture;
                        else if (j == 1) enemyTexture = Laser2HardpointTexture;
                        else if (j == 2) enemyTexture = MissileHardpointTexture;
                        else if (j == 3) enemyTexture = Missile2HardpointTexture;
                        else if (j == 4) enemyTexture = Missile3HardpointTexture;
                        else if (j == 5) enemyTexture = HangerHardpointTexture;
                        else if (j == 6) enemyTexture = Hanger2HardpointTexture;
                        else if (j == 7) enemyTexture = Hanger3HardpointTexture;
                        else if (j == 8) enemyTexture = ShieldHardpointTexture;
                        else if (j == 9) enemyTexture = Shield2HardpointTexture;

                        Vector2 offset = new Vector2(xSpacing * xCounter, 0);

                        // Depth follows the position in the current row, so it restarts after each
                        // wrap.
                        depth = .001f - (xCounter) / 10000f;
                        spriteBatch.Draw(enemyTexture, position + offset, null, Color.White,
                            0f, new Vector2(enemyTexture.Width / 2, enemyTexture.Height / 2), .8f, SpriteEffects.None, depth);

                        xCounter++;
                        // The wrap happens after the seventh icon in a row, but never while
                        // drawing the last hardpoint kind (index 9).
                        if (xCounter >= 7 && j < StoryScoresArray[playerIndex].HardpointKillCounts.Length - 1 && i < StoryScoresArray[playerIndex].HardpointKillCounts[j])
                        {
                            hardPointYOffsetCounter++;
                            position.Y += 50;
                            xCounter = 0;
                        }
                    }
                }
            }
            else
            {
                string KillCountString = "Hardpoints - " + KillCount;
                spriteBatch.DrawString(font, KillCountString, position, Color.White, 0,
                    new Vector2(font.MeasureString(KillCountString).X / 2, font.MeasureString(KillCountString).Y / 2),
                    1.0f, SpriteEffects.None, .001f);
            }

            return hardPointYOffsetCounter;
        }

        /// <summary>
        /// Chooses how a kill type is shown. Types 0 and 1 go to the multi-icon drawers; types 2 to
        /// 8 draw a single icon 50 pixels left of position with a per-type scale. Any other type
        /// falls through to the asteroid at scale 1. Only hardpoints can return extra rows; every
        /// other type returns 0.
        /// </summary>
        private static int DrawEnemyTextures(SpriteBatch spriteBatch, int enemyType, Vector2 position, int playerIndex)
        {
            int hardPointYOffsetCounter = 0;
            Texture2D enemyTexture = asteroidTexture;
            Vector2 offset = new Vector2(-50f, 0);
            float textureScale = 1;
            bool isDrawn = false;

            if (enemyType == 0) // Destroyers
            {
                DrawDestroyerTextures(spriteBatch, position, playerIndex);
                isDrawn = true;
            }
            else if (enemyType == 1) // Hardpoints
            {
                hardPointYOffsetCounter = DrawHardpointTextures(spriteBatch, position, playerIndex);
                isDrawn = true;
            }
            else if (enemyType == 2)
            {
                enemyTexture = asteroidTexture; textureScale = .5f;
            }
            else if (enemyType == 3) { enemyTexture = hunterTexture; }
            else if (enemyType == 4) { enemyTexture = fighter1Texture; }
            else if (enemyType == 5) { enemyTexture = fighter2Texture; }
            else if (enemyType == 6) { enemyTexture = UFOTexture; textureScale = .6f; }
            else if (enemyType == 7) { enemyTexture = rockRocketTexture; textureScale = .7f; }
            else if (enemyType == 8) { enemyTexture = NukeTexture; textureScale = .7f; }

            // Skips the single-icon draw for types 0 and 1, which already drew their own rows.
            if (!isDrawn)
            {
                spriteBatch.Draw(enemyTexture, position + offset, null, Color.White,
                    0f, new Vector2(enemyTexture.Width / 2, enemyTexture.Height / 2), textureScale, SpriteEffects.None, 0f);
            }

            return hardPointYOffsetCounter;
        }

        //Draw the Scoreboard based on the current scoreboard type
        public static void Draw(SpriteBatch spriteBatch, bool isGameOver = false)
        {
            if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                DrawHordeScores(spriteBatch, isGameOver);
                DrawNumberDisplays(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                DrawRetroScores(spriteBatch, isGameOver);
                DrawNumberDisplays(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch)
            {
                DrawKillScores(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.PointMania)
            {
                DrawPointManiaScores(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                DrawBountyBrawlScores(spriteBatch);
                DrawNumberDisplays(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.KingOfTheHill)
            {
                DrawTimeScores(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.TagTime)
            {
                DrawTimeScores(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Race)
            {
                DrawNumberDisplays(spriteBatch);
            }
            else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
            {
                DrawMineScores(spriteBatch);
            }
        }

        private static void DrawNumberDisplays(SpriteBatch spriteBatch)
        {
            foreach (NumberDisplay nd in NumberDisplayList)
            {
                nd.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// ScoresList is ascending and y is playingPos.Y - 20 * i, so the leader lands highest.
        /// With four players the leader is at y 80 and the lowest score at y 140.
        /// </summary>
        private static void DrawBountyBrawlScores(SpriteBatch spriteBatch)
        {
            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                spriteBatch.DrawString(font,
                    ScoresList[i].Name + " - " + ScoresList[i].PointScore,
                    playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                    Vector2.Zero, 1.0f, SpriteEffects.None, .83f);
            }
        }

        private static void DrawHordeScores(SpriteBatch spriteBatch, bool isGameOver)
        {
            // The shared total is drawn on its own above the per-player list.
            spriteBatch.DrawString(font, hordeSharedScore.ToString(), totalScorePos,
                Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);

            // Only the Horde and Survival tables set highScoreText; when it is empty, neither HI
            // nor OLD is drawn.
            if (highScoreText != "")
            {
                // OLD marks the stored high score as beaten while play goes on. Measuring its
                // width right-aligns it so it ends where HI starts.
                if (hordeSharedScore > highScore && !isGameOver)
                {
                    spriteBatch.DrawString(font, "OLD ", new Vector2(1500 - font.MeasureString("OLD ").X, 60),
                        Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
                }
                spriteBatch.DrawString(font, "HI: " + highScoreText, hiScorePos, Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
            }

            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                // After game over the ranking moves to gameOverPos at layer depth .1 instead of
                // the in-play .83.
                if (isGameOver)
                {
                    spriteBatch.DrawString(font, ScoresList[i].Name + " - " + ScoresList[i].PointScore,
                        gameOverPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                        new Vector2(0, 0), 1.0f, SpriteEffects.None, .1f);
                }
                else
                {
                    spriteBatch.DrawString(font, ScoresList[i].Name + " - " + ScoresList[i].PointScore,
                        playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                        new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
                }
            }
        }

        private static void DrawRetroScores(SpriteBatch spriteBatch, bool isGameOver)
        {
            spriteBatch.DrawString(font, retroSharedScore.ToString(), totalScorePos,
                Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);

            // Retro reads its high score table on every draw rather than using the highScore
            // cached by ClearScores, and unlike Horde it always shows a HI line.
            if (retroSharedScore > HighScoreManager.RetroHighScores[Options.NumberOfPlayers][0].Points && !isGameOver)
            {
                spriteBatch.DrawString(font, "OLD ", new Vector2(1500 - font.MeasureString("OLD ").X, 60),
                    Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
            }
            spriteBatch.DrawString(font, "HI: " + HighScoreManager.RetroHighScores[Options.NumberOfPlayers][0].Points.ToString(), hiScorePos,
                Color.Aqua, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);

            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                spriteBatch.DrawString(font, ScoresList[i].Name + " - " + ScoresList[i].PointScore,
                    playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                    new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
            }
        }

        private static void DrawMineScores(SpriteBatch spriteBatch)
        {
            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                // Skips empty slots before reading names and MineScore.
                if (ScoresList[i] != null)
                {
                    spriteBatch.DrawString(font, ScoresList[i].Name + " - " + ScoresList[i].MineScore,
                        playingPos + new Vector2(-40, -20 * i), ScoresList[i].color, 0,
                        new Vector2(0, 0), 1.2f, SpriteEffects.None, .83f);
                }
            }
        }

        private static void DrawKillScores(SpriteBatch spriteBatch)
        {
            // Header drawn above the columns of each row below, which lists name, Lives and
            // KillScore.
            spriteBatch.DrawString(font, "           S   K",
                new Vector2(900, 60),
                Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);

            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                // The KillNumerator/KillDenominator fraction is appended only when the numerator
                // is positive.
                if (ScoresList[i].KillNumerator > 0)
                {
                    spriteBatch.DrawString(font, ScoresList[i].Name + "   " + ScoresList[i].Lives + "   " + ScoresList[i].KillScore
                            + " " + ScoresList[i].KillNumerator + "/" + ScoresList[i].KillDenominator,
                        playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                        new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
                }
                else
                {
                    spriteBatch.DrawString(font, ScoresList[i].Name + "   " + ScoresList[i].Lives + "   " + ScoresList[i].KillScore,
                        playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                        new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
                }
            }
        }

        private static void DrawPointManiaScores(SpriteBatch spriteBatch)
        {
            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                spriteBatch.DrawString(font, ScoresList[i].Name + "   " + ScoresList[i].PointScore, playingPos + new Vector2(0, -20 * i), ScoresList[i].color, 0,
                            new Vector2(0, 0), 1.0f, SpriteEffects.None, .83f);
            }
        }

        private static void DrawTimeScores(SpriteBatch spriteBatch)
        {
            for (int i = ScoresList.Length - 1; i >= 0; i--) //Loop backwards through the list to draw from the winning player first
            {
                // TimeScore is in milliseconds. The s\.ff format shows the seconds part and
                // hundredths, so 12345 gives 12.34, and whole minutes are not shown.
                TimeSpan timespan = TimeSpan.FromMilliseconds(ScoresList[i].TimeScore);
                spriteBatch.DrawString(font, ScoresList[i].Name + " - " + timespan.ToString("s\\.ff"), new Vector2(900, 60 - 20 * i), ScoresList[i].color, 0,
                            new Vector2(0, 0), 0.5f, SpriteEffects.None, .83f);
            }
        }

        /// <summary>
        /// Builds a new ScoreHolder for each present player, filled from that player's stats at
        /// call time. Players are read from the end of PlayerList, so [A, null, C] becomes [C, A],
        /// and the stable sorts in Update keep that order among ties.
        /// </summary>
        private static ScoreHolder[] DumpListToScoreArray()
        {
            List<Player> tempPlayerList = new List<Player>();
            for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--) // List is backwards to encourage recent kills on the top
            {
                if (PlayerManager.PlayerList[i] != null)
                    tempPlayerList.Add(PlayerManager.PlayerList[i]);
            }
            ScoreHolder[] tempScoreHolderList = new ScoreHolder[tempPlayerList.Count];

            for (int i = tempPlayerList.Count - 1; i >= 0; i--)
            {
                tempScoreHolderList[i] = new ScoreHolder();

                tempScoreHolderList[i].Name = tempPlayerList[i].PlayerName;
                tempScoreHolderList[i].color = tempPlayerList[i].PlayerColor;
                tempScoreHolderList[i].PlayerIndex = tempPlayerList[i].PlayerIndex;
                tempScoreHolderList[i].KillScore = tempPlayerList[i].KillScore;
                tempScoreHolderList[i].KillNumerator = tempPlayerList[i].KillNumerator;
                tempScoreHolderList[i].KillDenominator = tempPlayerList[i].KillDenominator;
                tempScoreHolderList[i].TimeScore = tempPlayerList[i].TimeScore;
                tempScoreHolderList[i].PointScore = tempPlayerList[i].PointScore;
                tempScoreHolderList[i].DeathScore = tempPlayerList[i].Deaths;
                tempScoreHolderList[i].MineScore = tempPlayerList[i].MineScore;
                tempScoreHolderList[i].Lives = tempPlayerList[i].Lives;
            }
            return tempScoreHolderList;
        }

        /// <summary>
        /// Size and lifetime grow with the log of numValue, base 100 in Retro and base 250
        /// otherwise. In Retro 100 gives a multiplier of 1 (duration 800, scale 1) and 1000 gives
        /// 1.5 (duration 1200). Elsewhere 250 gives 1 and 62500 gives 2. Values of 1 or less give a
        /// zero or negative multiplier.
        /// </summary>
        public static void AddEnemyScoreDisplay(Vector2 position, string value, double numValue, int enemyType, Color textColor)
        {
            int duration = 800;
            int pushDuration = 100;
            Vector2 initialPosition = position;
            Vector2 initialVelocity = new Vector2(0, -4);
            Vector2 initialAcceleration = new Vector2(0, 0.04f);
            float shrinkMultiplier = .95f;
            float scaleMaxMultiplier = 1;

            if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                scaleMaxMultiplier *= (float)(Math.Log(numValue) / Math.Log(100));
                duration = (int)(duration * (Math.Log(numValue) / Math.Log(100)));
            }
            else
            {
                scaleMaxMultiplier *= (float)(Math.Log(numValue) / Math.Log(250));
                duration = (int)(duration * (Math.Log(numValue) / Math.Log(250)));
            }


            float initialRotation = 0;
            float rotationSpeed = 0;
            float initialScale = 1;
            Color initialColor = textColor;
            Color colorFadeSpeed = new Color(0, 0, 0, 0);
            // Adding the shared offset to .84 keeps score texts below the .845 base of player
            // messages, because the offset stays under .0001.
            float depth = UniqueDepthMaker(.84f);

            NumberDisplay num = new NumberDisplay(font, value, duration, initialPosition, initialVelocity, initialAcceleration, shrinkMultiplier, scaleMaxMultiplier,
                initialRotation, rotationSpeed, initialScale, initialColor, colorFadeSpeed, pushDuration, depth);
            NumberDisplayList.Add(num);
        }

        public static void AddPlayerMessageDisplay(Vector2 position, string message, Color playerColor)
        {
            int duration = 1200;
            // pushDuration comes to 100 here, the same as for enemy score displays.
            int pushDuration = duration-1100;
            Vector2 initialPosition = position;
            Vector2 initialVelocity = new Vector2(0, -4);
            Vector2 initialAcceleration = new Vector2(0, 0.04f);
            float shrinkMultiplier = .95f;
            float scaleMaxMultiplier = 1;
            float initialRotation = 0;
            float rotationSpeed = 0;
            float initialScale = 1;
            Color initialColor = playerColor;
            Color colorFadeSpeed = new Color(0, 0, 0, 0);
            float depth = UniqueDepthMaker(.845f);

            NumberDisplay num = new NumberDisplay(font, message, duration, initialPosition, initialVelocity, initialAcceleration, shrinkMultiplier, scaleMaxMultiplier,
                initialRotation, rotationSpeed, initialScale, initialColor, colorFadeSpeed, pushDuration, depth);
            NumberDisplayList.Add(num);
        }

        /// <summary>
        /// Adds a counter that grows by 0.0000001 per call and wraps to zero near 0.0001. Texts
        /// created close together therefore get different depths, with about a thousand distinct
        /// values before they repeat. The counter is shared by both display kinds.
        /// </summary>
        private static float UniqueDepthMaker(float depth)
        {
            uniqueDepthCounter += .0000001f;
            if (uniqueDepthCounter >= .0000999f)
            {
                uniqueDepthCounter = 0;
            }
            depth += uniqueDepthCounter;
            return depth;
        }
    }
}

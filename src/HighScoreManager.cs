/*
 * Keeps in-memory high-score tables for several game modes, seeds them with default entries, and
 * updates them when a finished run beats a stored entry. Initialize must run before any check
 * method, because it allocates the inner arrays and RaceHighScores, which stay null until then.
 * The check methods use Options.NumberOfPlayers as a table index and return true only when they
 * changed a table. Each ranked table keeps its weakest entry in slot 4. A better score overwrites
 * that slot, LINQ re-sorts the array into a new one, and the matching FileIO save method runs for
 * that player count.
 */
using System;
using System.Linq;

namespace World_Destroyers
{
    public static class HighScoreManager
    {
        #region Data Structs

        /// <summary>
        /// Ranked in ascending order of Deaths, so fewer deaths is better and slot 4 holds the
        /// largest count.
        /// </summary>
        public struct DeathScore
        {
            public int Deaths;
            public DateTime DateTimeScoreSet;
        }

        /// <summary>
        /// Ranked by Points alone, largest first; LevelReached is only carried along with the
        /// entry.
        /// </summary>
        public struct PointScore
        {
            public int Points;
            public int LevelReached;
            public DateTime DateTimeScoreSet;
        }

        /// <summary>
        /// TimeMS is read two ways: the time tables keep the larger value as the record, while the
        /// race table keeps the smaller.
        /// </summary>
        public struct TimeScore
        {
            public float TimeMS;
            public DateTime DateTimeScoreSet;
        }

        #endregion
        #region Class Arrays

        /// <summary>
        /// Indexed by [player-count index, difficulty index]. Only the outer arrays exist here;
        /// each cell stays null until Initialize gives it a five-entry array.
        /// </summary>
        public static DeathScore [,][] DeathHighScores = new DeathScore [5, 5] [];
        public static TimeScore [] [] TimeHighScores = new TimeScore [5] [];
        public static PointScore [] [] HordeHighScores = new PointScore [5] [];
        public static PointScore [] [] SurvivalHighScores = new PointScore [5] [];
        public static PointScore [] [] RetroHighScores = new PointScore [5] [];

        /// <summary>
        /// One entry per track, six in all, allocated only by Initialize.
        /// </summary>
        public static TimeScore[] RaceHighScores;

        /// <summary>
        /// Timestamp for every seeded entry, so defaults differ from records stamped with
        /// DateTime.Now.
        /// </summary>
        public static readonly DateTime DefaultDateTime = new DateTime(1979, 11, 1, 1, 0, 0);

        #endregion
        #region Initialize Function

        /// <summary>
        /// Replaces every table with new default arrays, so calling it again discards any scores
        /// recorded since the last call.
        /// </summary>
        public static void Initialize()
        {
            RaceHighScores = new TimeScore[6];
            RaceHighScores[0].TimeMS = 27000f;
            RaceHighScores[0].DateTimeScoreSet = DefaultDateTime;
            RaceHighScores[1].TimeMS = 32000f;
            RaceHighScores[1].DateTimeScoreSet = DefaultDateTime;
            RaceHighScores[2].TimeMS = 55000f;
            RaceHighScores[2].DateTimeScoreSet = DefaultDateTime;
            RaceHighScores[3].TimeMS = 58000f;
            RaceHighScores[3].DateTimeScoreSet = DefaultDateTime;
            RaceHighScores[4].TimeMS = 40000f;
            RaceHighScores[4].DateTimeScoreSet = DefaultDateTime;
            RaceHighScores[5].TimeMS = 40000f;
            RaceHighScores[5].DateTimeScoreSet = DefaultDateTime;

            for (var i = 0; i < 5; i++)
            {//5 = Number of players (1, 2, 3, 4, 5+)
                for (var l = 0; l < 5; l++)
                {//5 = Number of difficulties
                    DeathHighScores[i, l] = new DeathScore[5];
                    // Seed value is base × i × (1 + 0.5·l), truncated to int. For example, i = 2,
                    // l = 3 gives 120 × 2.5 = 300 for slot 0 and 200 × 2.5 = 500 for slot 4. For i
                    // = 0 all five entries are 0, so the strict less-than test in
                    // FindIfDeathScoreSet cannot pass with a non-negative count.
                    DeathHighScores[i, l][0].Deaths = (int)((60 * i) * (1f + (l * 0.5f)));
                    DeathHighScores[i, l][0].DateTimeScoreSet = DefaultDateTime;
                    DeathHighScores[i, l][1].Deaths = (int)((70 * i) * (1f + (l * 0.5f)));
                    DeathHighScores[i, l][1].DateTimeScoreSet = DefaultDateTime;
                    DeathHighScores[i, l][2].Deaths = (int)((80 * i) * (1f + (l * 0.5f)));
                    DeathHighScores[i, l][2].DateTimeScoreSet = DefaultDateTime;
                    DeathHighScores[i, l][3].Deaths = (int)((90 * i) * (1f + (l * 0.5f)));
                    DeathHighScores[i, l][3].DateTimeScoreSet = DefaultDateTime;
                    DeathHighScores[i, l][4].Deaths = (int)((100 * i) * (1f + (l * 0.5f)));
                    DeathHighScores[i, l][4].DateTimeScoreSet = DefaultDateTime;
                }
                // All seven level records start at 0, so any positive time beats them under the
                // greater-than test in FindIfTimeRecordSet.
                TimeHighScores[i] = new TimeScore[7];
                //7 mission map levels
                TimeHighScores[i][0].TimeMS = 0f;
                TimeHighScores[i][0].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][1].TimeMS = 0f;
                TimeHighScores[i][1].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][2].TimeMS = 0f;
                TimeHighScores[i][2].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][3].TimeMS = 0f;
                TimeHighScores[i][3].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][4].TimeMS = 0f;
                TimeHighScores[i][4].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][5].TimeMS = 0f;
                TimeHighScores[i][5].DateTimeScoreSet = DefaultDateTime;
                TimeHighScores[i][6].TimeMS = 0f;
                TimeHighScores[i][6].DateTimeScoreSet = DefaultDateTime;

                // Seeds are written in descending Points order so slot 4 is already the lowest,
                // the entry the check methods compare against.
                HordeHighScores[i] = new PointScore[5];
                HordeHighScores[i][0].Points = 30000;
                HordeHighScores[i][0].LevelReached = 9;
                HordeHighScores[i][0].DateTimeScoreSet = DefaultDateTime;
                HordeHighScores[i][1].Points = 25000;
                HordeHighScores[i][1].LevelReached = 7;
                HordeHighScores[i][1].DateTimeScoreSet = DefaultDateTime;
                HordeHighScores[i][2].Points = 20000;
                HordeHighScores[i][2].LevelReached = 6;
                HordeHighScores[i][2].DateTimeScoreSet = DefaultDateTime;
                HordeHighScores[i][3].Points = 15000;
                HordeHighScores[i][3].LevelReached = 5;
                HordeHighScores[i][3].DateTimeScoreSet = DefaultDateTime;
                HordeHighScores[i][4].Points = 10000;
                HordeHighScores[i][4].LevelReached = 3;
                HordeHighScores[i][4].DateTimeScoreSet = DefaultDateTime;

                SurvivalHighScores[i] = new PointScore[5];
                SurvivalHighScores[i][0].Points = 10000;
                SurvivalHighScores[i][0].LevelReached = 5;
                SurvivalHighScores[i][0].DateTimeScoreSet = DefaultDateTime;
                SurvivalHighScores[i][1].Points = 8000;
                SurvivalHighScores[i][1].LevelReached = 4;
                SurvivalHighScores[i][1].DateTimeScoreSet = DefaultDateTime;
                SurvivalHighScores[i][2].Points = 6000;
                SurvivalHighScores[i][2].LevelReached = 4;
                SurvivalHighScores[i][2].DateTimeScoreSet = DefaultDateTime;
                SurvivalHighScores[i][3].Points = 4000;
                SurvivalHighScores[i][3].LevelReached = 3;
                SurvivalHighScores[i][3].DateTimeScoreSet = DefaultDateTime;
                SurvivalHighScores[i][4].Points = 2000;
                SurvivalHighScores[i][4].LevelReached = 3;
                SurvivalHighScores[i][4].DateTimeScoreSet = DefaultDateTime;

                RetroHighScores[i] = new PointScore[5];
                RetroHighScores[i][0].Points = 19990;
                RetroHighScores[i][0].LevelReached = 7;
                RetroHighScores[i][0].DateTimeScoreSet = DefaultDateTime;
                RetroHighScores[i][1].Points = 15000;
                RetroHighScores[i][1].LevelReached = 5;
                RetroHighScores[i][1].DateTimeScoreSet = DefaultDateTime;
                RetroHighScores[i][2].Points = 10000;
                RetroHighScores[i][2].LevelReached = 4;
                RetroHighScores[i][2].DateTimeScoreSet = DefaultDateTime;
                RetroHighScores[i][3].Points = 8000;
                RetroHighScores[i][3].LevelReached = 3;
                RetroHighScores[i][3].DateTimeScoreSet = DefaultDateTime;
                RetroHighScores[i][4].Points = 6000;
                RetroHighScores[i][4].LevelReached = 2;
                RetroHighScores[i][4].DateTimeScoreSet = DefaultDateTime;
            }
        }

        #endregion
        #region Check and Set High Scores

        /// <summary>
        /// Checks difficulty indexes 0 through the current one inclusive, so one run can enter the
        /// tables for its own difficulty and every lower one. Example with nP = 1 and current
        /// difficulty index 2: the slot-4 values are 100, 150 and 200. A total of 150 fails at l =
        /// 0, ties and fails at l = 1, and replaces the entry at l = 2.
        /// </summary>
        public static bool FindIfDeathScoreSet(int totalDeaths)
        {
            // Used directly as the first array index, so it must lie in 0 to 4.
            var nP = Options.NumberOfPlayers;
            var result = false;
            for (var i = 0; i <= (int)Options.CurrentDifficulty; i++)
            {
                if (totalDeaths < DeathHighScores[nP, i][4].Deaths)
                {
                    DeathHighScores[nP, i][4].Deaths = totalDeaths;
                    DeathHighScores[nP, i][4].DateTimeScoreSet = DateTime.Now;
                    // OrderBy is stable, so the new entry lands after any older entries with an
                    // equal count.
                    DeathHighScores[nP, i] = DeathHighScores[nP, i].OrderBy(e => e.Deaths).ToArray();
                    // Runs once for each difficulty table that changed, so one call can save
                    // several times.
                    FileIO.SaveDeathScores(nP);
                    result = true;
                }
            }

            if (result) return true;
            return false;
        }

        /// <summary>
        /// Needs strictly more points than slot 4. Example: a score of 9000 against the seeds
        /// replaces 6000, and the sort gives 19990, 15000, 10000, 9000, 8000.
        /// </summary>
        public static bool FindIfRetroScoreSet(int totalScore, int currentWave)
        {
            var nP = Options.NumberOfPlayers;
            if (totalScore > RetroHighScores[nP][4].Points)
            {
                RetroHighScores[nP][4].Points = totalScore;
                RetroHighScores[nP][4].LevelReached = currentWave;
                RetroHighScores[nP][4].DateTimeScoreSet = DateTime.Now;
                RetroHighScores[nP] = RetroHighScores[nP].OrderByDescending(e => e.Points).ToArray();
                FileIO.SaveRetroScores(nP);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses between the Horde and Survival tables by Options.CurrentEndlessMode. Any other
        /// mode returns false without touching a table.
        /// </summary>
        public static bool FindIfHordeScoreSet(int totalScore, int currentWave)
        {
            var nP = Options.NumberOfPlayers;
            switch (Options.CurrentEndlessMode)
            {
                case Options.EndlessModes.Horde:
                {
                    // A tie with the lowest entry does not count; only a strictly higher total
                    // enters.
                    if (totalScore > HordeHighScores[nP][4].Points)
                    {
                        HordeHighScores[nP][4].Points = totalScore;
                        HordeHighScores[nP][4].LevelReached = currentWave;
                        HordeHighScores[nP][4].DateTimeScoreSet = DateTime.Now;
                        HordeHighScores[nP] = HordeHighScores[nP].OrderByDescending(e => e.Points).ToArray();
                        FileIO.SaveHordeScores(nP);
                        return true;
                    }

                    return false;
                }
                case Options.EndlessModes.Survival:
                {
                    if (totalScore > SurvivalHighScores[nP][4].Points)
                    {
                        SurvivalHighScores[nP][4].Points = totalScore;
                        SurvivalHighScores[nP][4].LevelReached = currentWave;
                        SurvivalHighScores[nP][4].DateTimeScoreSet = DateTime.Now;
                        SurvivalHighScores[nP] = SurvivalHighScores[nP].OrderByDescending(e => e.Points).ToArray();
                        FileIO.SaveSurvivalScores(nP);
                        return true;
                    }

                    return false;
                }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only runs at Genuine difficulty; every other difficulty returns false at once. Each
        /// level holds a single record, so nothing is sorted. The larger time wins, and level must
        /// be 0 to 6.
        /// </summary>
        public static bool FindIfTimeRecordSet(float timeScore, int level)
        {
            if (Options.CurrentDifficulty != Options.DifficultyModes.Genuine)
                return false;
            var nP = Options.NumberOfPlayers;
            if (timeScore > TimeHighScores[nP][level].TimeMS)
            {
                TimeHighScores[nP][level].TimeMS = timeScore;
                TimeHighScores[nP][level].DateTimeScoreSet = DateTime.Now;
                FileIO.SaveTimeScores(nP);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lower time wins, and track must be 0 to 5. This table is not split by player count, so
        /// SaveRaceScores takes no argument.
        /// </summary>
        public static bool FindIfRaceRecordSet(float raceScore, int track)
        {
            if (raceScore < RaceHighScores[track].TimeMS)
            {
                RaceHighScores[track].TimeMS = raceScore;
                RaceHighScores[track].DateTimeScoreSet = DateTime.Now;
                FileIO.SaveRaceScores();
                return true;
            }

            return false;
        }

        #endregion
    }
}

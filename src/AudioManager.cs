/*
 * Loads every compiled sound and music asset found in the Content/Sounds and Content/Music folders
 * once, at construction, and exposes static methods to play, pause, stop and fade them. Initialize
 * builds the single instance and registers it as a game component. All the banks are static fields
 * shared by the static methods, so Initialize must run before any other call. Short effects are
 * played either fire-and-forget from the effect bank or as new instances tracked in a list that
 * Update prunes, while each of four player slots keeps its own copies of the player sounds. Music
 * is picked from game mode and level number and goes through PlayMusic, which also mirrors the
 * choice into Options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace World_Destroyers
{
    /// <summary>
    /// Although it derives from GameComponent, the static Update below takes no GameTime, so it is
    /// not the component override and runs only when something calls it explicitly.
    /// </summary>
    public class AudioManager : Microsoft.Xna.Framework.GameComponent
    {
        /* AudioManager is a singleton. Initialize it from inside a class that is derived from Microsoft.Xna.Framework.Game.
         * 
         * AudioManager audioManager = AudioManager.Instance;
        */

        // Singletons can be defined sort of like a global variable.
        private static AudioManager audioManager = null;

        /// <summary>
        /// Becomes true only when every asset loads without a NoAudioHardwareException; after that
        /// exception it stays false and the banks may be partly filled or still null.
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// Shared by chooseRandomSong and the battle music choice; it is created in the
        /// constructor, so it is null before Initialize.
        /// </summary>
        private static Random random;
        /// <summary>
        /// One instance per sound file, keyed by file name without extension. This class only
        /// stops, pauses, resumes and disposes these instances; it never starts them itself.
        /// </summary>
        private static Dictionary<string, SoundEffectInstance> soundInstanceBank;
        /// <summary>
        /// Source effects keyed the same way; PlaySound reads them, and PlayPlayerSound reads them
        /// for the duration it returns.
        /// </summary>
        private static Dictionary<string, SoundEffect> soundEffectBank;
        /// <summary>
        /// Fixed at four slots, indexed by player index, so any index outside 0 to 3 throws
        /// IndexOutOfRangeException in the player sound methods.
        /// </summary>
        private static Dictionary<string, SoundEffectInstance>[] playerSoundBank = new Dictionary<string, SoundEffectInstance>[4];
        /// <summary>
        /// Holds the instances started by the non fire-and-forget path of PlaySound; Update removes
        /// them once they reach Stopped.
        /// </summary>
        private static List<SoundEffectInstance> currentlyPlaying = new List<SoundEffectInstance>();

        /// <summary>
        /// Songs keyed by music file name without extension; PlayMusic ignores any name missing
        /// from it.
        /// </summary>
        private static Dictionary<string, Song> MusicBank;
        private static List<String> MusicNames;
        /// <summary>
        /// Empty string means no track is recorded; PlayMusic compares against it so the same track
        /// is not restarted.
        /// </summary>
        private static String currentlyPlayingMusic;
        /// <summary>
        /// Set by FadeOutMusic and cleared either when Update drives the volume to zero or on any
        /// PlayMusic call.
        /// </summary>
        private static bool musicIsFading = false;

        /// <summary>
        /// Multiplies every effect volume; for example sound level 10 out of a highest level of 10
        /// plays at 0.4, and at 0.16 for the extra-quiet sounds.
        /// </summary>
        private static float soundScaler = 0.4f;

        /// <summary>
        /// Each of these is loaded into every player slot, so each must exist under Content/Sounds
        /// or the constructor throws, because only NoAudioHardwareException is caught there.
        /// </summary>
        private static String[] playerSoundNames = { "playerThrust", "playerReverseThrust",
            "playerLowHp", "playerLowShields", "repulsor",  "playerWarpIn", "autoturretOverheat",
            "plasmaCannonCharge2", "autoturretDeploy", "autoturretRetract" };
        
        /// <summary>
        /// Null until Initialize has been called with a non-null game.
        /// </summary>
        public static AudioManager Instance
        {
            get { return audioManager; }
        }

        /// <summary>
        /// Reads through the instance, so calling this before Initialize throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsInitialized
        {
            get { return audioManager.isInitialized; }
        }

        /// <summary>
        /// A null game returns without creating anything. A second call builds another component,
        /// reloads every asset and replaces the shared static banks.
        /// </summary>
        public static void Initialize(Game game)
        {
            if (game == null)
            {
                return;
            }

            // The constructor does all the loading, so the banks are ready as soon as this
            // returns.
            audioManager = new AudioManager(game);
            game.Components.Add(audioManager);

            // Set here rather than in the constructor so it is valid even when loading stopped
            // early on missing audio hardware.
            currentlyPlayingMusic = "";
        }

        /// <summary>
        /// Private, so Initialize is the only way in. The order is: list files, load each effect
        /// and its instance, build the player slots, then load music. A missing content folder is
        /// not caught and ends construction with an exception.
        /// </summary>
        private AudioManager(Game game)
            : base(game)
        {
            try
            {
                random = new Random();

                DirectoryInfo directory = new DirectoryInfo("Content/Sounds");

                // Only compiled .xnb assets count; the names still carry the extension here, which
                // is stripped below.
                FileInfo[] Files = directory.GetFiles("*.xnb");
                string[] fileNames = new string[Files.Length];

                for (int f = 0; f < Files.Length; f++)
                {
                    fileNames[f] = Files[f].Name; // Add just the filename to the array
                }

                DirectoryInfo musicDirectory = new DirectoryInfo("Content/Music");

                Files = musicDirectory.GetFiles("*.xnb");
                string[] musicNames = new string[Files.Length];
                for (int i = 0; i < Files.Length; i++)
                {
                    musicNames[i] = Files[i].Name;
                }

                // Keep a dictionary of all the sound effect instances,
                // so each sound only has to be loaded once, and then played repeatedly.
                soundInstanceBank = new Dictionary<string, SoundEffectInstance>();
                soundEffectBank = new Dictionary<string, SoundEffect>();

                for (int s = 0; s < fileNames.Length; ++s)
                {
                    // For example "repulsor.xnb" becomes the key "repulsor", which is also the
                    // asset name under Sounds/. File names in one folder are distinct, so Add
                    // cannot meet a duplicate key.
                    string key = Path.GetFileNameWithoutExtension(fileNames[s]);
                    // don't save the wavefile extension, and put all the sound effects in a subdirectory
                    // called "Sounds"
                    SoundEffect effect = game.Content.Load<SoundEffect>("Sounds/" + key);

                    soundEffectBank.Add(key, effect);
                    // This shared instance lives in soundInstanceBank, separate from the per-call
                    // instances that PlaySound creates.
                    soundInstanceBank.Add(key, effect.CreateInstance());
                }


                // Every slot gets its own instances of the same effects, so stopping one player's
                // thrust leaves another player's sound playing. ContentManager caches assets by
                // name, so reloading the effect here does not read the file again.
                for (int p = 0; p < playerSoundBank.Length; p++)
                {
                    playerSoundBank[p] = new Dictionary<string, SoundEffectInstance>();
                    // Unlike the loop above, these names come from the fixed array rather than
                    // from the folder listing.
                    for (int s = 0; s < playerSoundNames.Length; s++)
                    {
                        SoundEffect effect = game.Content.Load<SoundEffect>("Sounds/" + playerSoundNames[s]);
                        playerSoundBank[p].Add(playerSoundNames[s], effect.CreateInstance());
                    }
                }

                MusicBank = new Dictionary<string, Song>();
                MusicNames = new List<string>();

                for (int m = 0; m < musicNames.Length; ++m)
                {
                    string key = Path.GetFileNameWithoutExtension(musicNames[m]);
                    // The key is used both as the dictionary key and as the asset path below, so
                    // music names passed to PlayMusic must match the file names exactly, including
                    // case and spaces.
                    MusicNames.Add(key);

                    // don't save the wavefile extension, and put all the music in a subdirectory
                    // called "Music"
                    Song song = game.Content.Load<Song>("Music/" + key);
                    MusicBank.Add(key, song);
                }

                // Set last, so any exception before this point leaves the flag false.
                isInitialized = true;
            }
            catch (NoAudioHardwareException) { }
        }

        /// <summary>
        /// Only instances still Playing are stopped, and then the list is emptied whatever the
        /// state of each instance.
        /// </summary>
        public static void ClearCurrentlyPlaying()
        {
            foreach (SoundEffectInstance sound in currentlyPlaying)
            {
                if (sound.State == SoundState.Playing)
                {
                    sound.Stop();
                }
            }
            currentlyPlaying.Clear();
        }

        public static void Update()
        {
            // Walks backward so RemoveAt never shifts an entry that is still to be visited.
            for (int i = currentlyPlaying.Count - 1; i >= 0; i--)
            {
                if (currentlyPlaying[i].State == SoundState.Stopped)
                {
                    currentlyPlaying.RemoveAt(i);
                }
            }

            if (musicIsFading)
            {
                // The step scales with the volume level, and so does the starting volume from
                // SetMusicVolume (level / highest). The fade therefore lasts 1250 /
                // highestVolumeLevel calls at any level; with a highest level of 10 that is 125
                // calls. At level zero the volume is already zero, so the first call ends the
                // fade.
                MediaPlayer.Volume -= 0.0008f * Options.musicVolumeLevel;

                if (MediaPlayer.Volume <= 0)
                {
                    // The music keeps playing at zero volume; nothing here stops it.
                    MediaPlayer.Volume = 0;
                    musicIsFading = false;
                }
            }
        }

        /// <summary>
        /// Branches are checked in order, so Horde with Survival wins over plain Horde. levelNumber
        /// selects a track for Horde and Retro through its remainder, a fixed table for the
        /// campaign, a random rotation for the modes below 3, and a special case for Race at -1.
        /// </summary>
        public static void PlayLevelMusic(int levelNumber = 0)
        {
            string levelMusic = "";
            if (Options.CurrentGameMode == Options.GameModes.Horde && Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                // For example level 7 gives 7 % 5 = 2, so "Ping Host" plays. In C# a negative
                // level gives a negative remainder that matches no case, so levelMusic stays empty
                // and PlayMusic does nothing.
                switch (levelNumber % 5)
                {
                    case 1:
                        levelMusic = "downdowns";
                        break;
                    case 2:
                        levelMusic = "Ping Host";
                        break;
                    case 3:
                        levelMusic = "digital thrust";
                        break;
                    case 4:
                        levelMusic = "themestest";
                        break;
                    case 0:
                        levelMusic = "Steal It";
                        break;
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                // Same remainder rule over ten tracks; here a negative level falls to the default
                // and plays "pin leaks".
                switch (levelNumber % 10)
                {
                    case 1:
                        levelMusic = "pin leaks";
                        break;
                    case 2:
                        levelMusic = "glass solids";
                        break;
                    case 3:
                        levelMusic = "Steal It";
                        break;
                    case 4:
                        levelMusic = "downdowns";
                        break;
                    case 5:
                        levelMusic = "good notes";
                        break;
                    case 6:
                        levelMusic = "Ping Host";
                        break;
                    case 7:
                        levelMusic = "Baseballs";
                        break;
                    case 8:
                        levelMusic = "digital thrust";
                        break;
                    case 9:
                        levelMusic = "themestest";
                        break;
                    case 0:
                        levelMusic = "grave stones";
                        break;
                    default:
                        levelMusic = "pin leaks";
                        break;
                }

            }
            else if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                switch (levelNumber % 10)
                {
                    case 1:
                        levelMusic = "pin leaks";
                        break;
                    case 2:
                        levelMusic = "glass solids";
                        break;
                    case 3:
                        levelMusic = "good notes";
                        break;
                    case 4:
                        levelMusic = "themestest";
                        break;
                    case 5:
                        levelMusic = "Baseballs";
                        break;
                    case 6:
                        levelMusic = "digital thrust";
                        break;
                    case 7:
                        levelMusic = "Steal It";
                        break;
                    case 8:
                        levelMusic = "grave stones";
                        break;
                    case 9:
                        levelMusic = "downdowns";
                        break;
                    case 0:
                        levelMusic = "Ping Host";
                        break;
                    default:
                        levelMusic = "pin leaks";
                        break;
                }

            }
            else if ((int)Options.CurrentGameMode < 3)
            {
                // Incremented on every call in this branch, so calling PlayLevelMusic twice for
                // one battle advances the rotation twice.
                Options.battlesPlayedThisSession++;

                if (Options.battlesPlayedThisSession == 1)
                {
                    levelMusic = "themestest";
                }
                else
                {
                    // If the remainder matches but the random roll fails, the chain falls through
                    // to the random pick; battle 7 therefore gets "glass solids" or a random song.
                    // Battle 1 always gets the theme, and battles 5, 10 and so on always get
                    // "Steal It".
                    if (Options.battlesPlayedThisSession % 5 == 2 && random.NextDouble() < 0.5)
                    {
                        /* Chance of this happening is 1 in 10 */
                        levelMusic = "glass solids";
                    }
                    else if (Options.battlesPlayedThisSession % 5 == 3 && random.NextDouble() < 0.3333333333333333)
                    {
                        /* Chance of this happening is 1 in 15 */
                        levelMusic = "Ping Host";
                    }
                    else if (Options.battlesPlayedThisSession % 5 == 0)
                    {
                        /* This happens every fifth battle */
                        levelMusic = "Steal It";
                    }
                    else
                    {
                        levelMusic = chooseRandomSong();

                    }

                }

            }
            else if (Options.CurrentGameMode == Options.GameModes.Race && levelNumber == -1)
            {
                // Race with any other level number skips this and uses the campaign table below.
                levelMusic = "rockin";
            }
            else
            {
                // Negative level numbers first hit the default here and are then overwritten by
                // the block below.
                switch (levelNumber)
                {
                    case 1:
                    case 12:
                    case 37:
                    case 61:
                        levelMusic = "pin leaks";
                        break;
                    case 2:
                    case 4:
                    case 28:
                        levelMusic = "glass solids";
                        break;
                    case 3:
                    case 17:
                    case 65:
                        levelMusic = "grave stones";
                        break;
                    case 5:
                    case 15:
                    case 30:
                    case 40:
                    case 63:
                        levelMusic = "Steal It";
                        break;
                    case 6:
                    case 11:
                    case 16:
                    case 21:
                    case 26:
                    case 31:
                    case 36:
                    case 60:
                    case 64:
                        levelMusic = "rockin";
                        break;
                    case 7:
                    case 13:
                    case 19:
                    case 27:
                    case 32:
                        levelMusic = "downdowns";
                        break;
                    case 8:
                    case 14:
                    case 18:
                    case 23:
                    case 29:
                    case 34:
                    case 38:
                        levelMusic = "Baseballs";
                        break;
                    case 9:
                    case 22:
                    case 35:
                        levelMusic = "Ping Host";
                        break;
                    case 10:
                    case 25:
                    case 39:
                    case 62:
                        levelMusic = "themestest";
                        break;
                    case 20:
                        levelMusic = "digital thrust";
                        break;
                    case 24:
                    case 33:
                        levelMusic = "good notes";
                        break;
                    default:
                        levelMusic = "pin leaks";
                        break;

                }

                // Negative numbers are checked in order. For example -35 gives 35 % 5 = 0, so
                // "briefing" plays; -36 gives remainder 1, so "rockin" plays; -37 is below -35, so
                // "briefing" plays; -22 plays "good notes"; -3 plays "pin leaks". -1 has remainder
                // 1 but is excluded and ends on "pin leaks".
                if (levelNumber < 0)
                {


                    if (levelNumber == -20)
                    {
                        levelMusic = "glass solids";
                    }
                    else if (levelNumber == -21)
                    {
                        levelMusic = "digital thrust";
                    }
                    else if (levelNumber <= -60 && levelNumber >= -64)
                    {
                        levelMusic = "rockin";
                    }
                    else if (levelNumber == -65)
                    {
                        levelMusic = "grave stones";
                    }
                    else if (-levelNumber % 5 == 0)
                    {
                        /*Every 5th level is briefing*/
                        levelMusic = "briefing";
                    }
                    else if (-levelNumber % 5 == 1 && -levelNumber != 1)
                    {
                        levelMusic = "rockin";
                    }
                    else if (levelNumber < -35)
                    {
                        levelMusic = "briefing";
                    }
                    else if (levelNumber < -20)
                    {
                        levelMusic = "good notes";
                    }
                    else
                    {
                        levelMusic = "pin leaks";
                    }
                }
            }

            // PlayMusic may still ignore the choice if the name is missing from the bank, already
            // playing, or held back by the music lock.
            PlayMusic(levelMusic);



        }

        private static String chooseRandomSong()
        {
            String returnName = "pin leaks";
            // NextDouble is in [0, 1), so the product truncates to a whole number from 0 to 10 and
            // each of the eleven songs has about a 1 in 11 chance.
            switch ((int)(random.NextDouble() * 11))
            {
                case 0:
                    returnName = "rockin";
                    break;
                case 1:
                    returnName = "pin leaks";
                    break;
                case 2:
                    returnName = "glass solids";
                    break;
                case 3:
                    returnName = "Steal It";
                    break;
                case 4:
                    returnName = "downdowns";
                    break;
                case 5:
                    returnName = "good notes";
                    break;
                case 6:
                    returnName = "Ping Host";
                    break;
                case 7:
                    returnName = "Baseballs";
                    break;
                case 8:
                    returnName = "digital thrust";
                    break;
                case 9:
                    returnName = "themestest";
                    break;
                case 10:
                    returnName = "grave stones";
                    break;
            }
            return returnName;
        }

        public static void SetMusicVolume()
        {
            // For example level 7 with a highest level of 10 gives a volume of 0.7.
            MediaPlayer.Volume = (float)Options.musicVolumeLevel / (float)Options.highestVolumeLevel;
        }

        /// <summary>
        /// The music is changed only when the name is in the bank, it differs from the current
        /// track or startMusicOver is set, and either LockMusic is off or overrideMusicLock is set.
        /// The fade flag and the repeat setting are applied even when none of this holds.
        /// </summary>
        public static void PlayMusic(string musicName, bool isLooping = true, bool startMusicOver = false, bool overrideMusicLock = false)
        {
            musicIsFading = false;
            MediaPlayer.IsRepeating = isLooping;
            if (MusicBank.ContainsKey(musicName) && (musicName != currentlyPlayingMusic || startMusicOver))
            {
                if (!Options.LockMusic || overrideMusicLock)
                {
                    // StopMusic clears the recorded name, which is set again just below. Resetting
                    // the volume undoes any earlier fade.
                    StopMusic();
                    SetMusicVolume();
                    MediaPlayer.Play(MusicBank[musicName]);
                    currentlyPlayingMusic = musicName;
                    // Runs only when playback actually changed, so Options always reflects the
                    // track that last started.
                    setMusicPlayingOption(musicName);
                }
            }
        }

        /// <summary>
        /// Mirrors the key into the Options enum and a display string; for example "themestest" is
        /// shown as "Main Theme". An unknown name leaves both Options values unchanged.
        /// </summary>
        private static void setMusicPlayingOption(string musicName)
        {
            switch (musicName)
            {
                case "Baseballs":
                    Options.enumMusicToPlay = Options.musicName.Baseballs;
                    Options.stringMusicToPlay = "Baseballs";
                    break;
                case "briefing":
                    Options.enumMusicToPlay = Options.musicName.Briefing;
                    Options.stringMusicToPlay = "Briefing";
                    break;
                case "digital thrust":
                    Options.enumMusicToPlay = Options.musicName.DigitalThrust;
                    Options.stringMusicToPlay = "Digital Thrust";
                    break;
                case "downdowns":
                    Options.enumMusicToPlay = Options.musicName.Downdowns;
                    Options.stringMusicToPlay = "Downdowns";
                    break;
                case "glass solids":
                    Options.enumMusicToPlay = Options.musicName.GlassSolids;
                    Options.stringMusicToPlay = "Glass Solids";
                    break;
                case "good notes":
                    Options.enumMusicToPlay = Options.musicName.GoodNotes;
                    Options.stringMusicToPlay = "Good Notes";
                    break;
                case "grave stones":
                    Options.enumMusicToPlay = Options.musicName.GraveStones;
                    Options.stringMusicToPlay = "Grave Stones";
                    break;
                case "pin leaks":
                    Options.enumMusicToPlay = Options.musicName.PinLeaks;
                    Options.stringMusicToPlay = "Pin Leaks";
                    break;
                case "Ping Host":
                    Options.enumMusicToPlay = Options.musicName.PingHost;
                    Options.stringMusicToPlay = "Ping Host";
                    break;
                case "rockin":
                    Options.enumMusicToPlay = Options.musicName.Rockin;
                    Options.stringMusicToPlay = "Rockin";
                    break;
                case "Steal It":
                    Options.enumMusicToPlay = Options.musicName.StealIt;
                    Options.stringMusicToPlay = "Steal It";
                    break;
                case "themestest":
                    Options.enumMusicToPlay = Options.musicName.Themestest;
                    Options.stringMusicToPlay = "Main Theme";
                    break;


            }
        }

        /// <summary>
        /// The reverse of setMusicPlayingOption. Each call passes overrideMusicLock so a chosen
        /// track plays even when LockMusic is set, while the same track already playing is not
        /// restarted.
        /// </summary>
        public static void updateMusicPlayingOption()
        {
            switch (Options.enumMusicToPlay)
            {
                case Options.musicName.Baseballs:
                    PlayMusic("Baseballs", true, false, true);
                    break;
                case Options.musicName.Briefing:
                    PlayMusic("briefing", true, false, true);
                    break;
                case Options.musicName.DigitalThrust:
                    PlayMusic("digital thrust", true, false, true);
                    break;
                case Options.musicName.Downdowns:
                    PlayMusic("downdowns", true, false, true);
                    break;
                case Options.musicName.GlassSolids:
                    PlayMusic("glass solids", true, false, true);
                    break;
                case Options.musicName.GoodNotes:
                    PlayMusic("good notes", true, false, true);
                    break;
                case Options.musicName.GraveStones:
                    PlayMusic("grave stones", true, false, true);
                    break;
                case Options.musicName.PingHost:
                    PlayMusic("Ping Host", true, false, true);
                    break;
                case Options.musicName.PinLeaks:
                    PlayMusic("pin leaks", true, false, true);
                    break;
                case Options.musicName.Rockin:
                    PlayMusic("rockin", true, false, true);
                    break;
                case Options.musicName.StealIt:
                    PlayMusic("Steal It", true, false, true);
                    break;
                case Options.musicName.Themestest:
                    PlayMusic("themestest", true, false, true);
                    break;
            }
        }

        /// <summary>
        /// Resume is requested from any state other than Playing, and Pause only from Playing.
        /// </summary>
        public static void PauseResumeMusic(bool resumeMusic)
        {
            if (resumeMusic)
            {
                if (MediaPlayer.State != MediaState.Playing)
                {
                    MediaPlayer.Resume();
                }
            }
            else
            {
                if (MediaPlayer.State == MediaState.Playing)
                {
                    MediaPlayer.Pause();
                }
            }
        }

        /// <summary>
        /// The recorded name is cleared even when the player was paused or already stopped, so the
        /// next PlayMusic of any track starts it.
        /// </summary>
        public static void StopMusic()
        {
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Stop();
            }
            currentlyPlayingMusic = "";
        }

        /// <summary>
        /// Paused or stopped music is not faded; the flag is set only while music is Playing.
        /// </summary>
        public static void FadeOutMusic()
        {
            if (MediaPlayer.State == MediaState.Playing)
            {
                musicIsFading = true;
            }
        }

        /// <summary>
        /// The volume is reset before each play, so changes to the sound level apply on the next
        /// play. The thrust sounds get an extra 0.4 factor. The duration comes from
        /// soundEffectBank, so a name missing there throws KeyNotFoundException even when the slot
        /// holds it.
        /// </summary>
        public static int PlayPlayerSound(string soundName, int index, int soundTimer = 0)
        {
            if (playerSoundBank[index].ContainsKey(soundName))
            {
                if (soundName == "playerThrust" || soundName == "playerReverseThrust")
                {
                    playerSoundBank[index][soundName].Volume = ((float)Options.soundVolumeLevel * 0.4f * soundScaler) / ((float)Options.highestVolumeLevel);
                }
                else
                {
                    // For example sound level 5 out of 10 gives 5 × 0.4 / 10 = 0.2.
                    playerSoundBank[index][soundName].Volume = ((float)Options.soundVolumeLevel * soundScaler) / ((float)Options.highestVolumeLevel);
                }

                playerSoundBank[index][soundName].Play();
            }
            return (int)soundEffectBank[soundName].Duration.TotalMilliseconds;
        }

        public static void StopPlayerSound(string soundName, int index)
        {
            // An unknown name is ignored; the index must still be 0 to 3.
            if (playerSoundBank[index].ContainsKey(soundName))
            {
                playerSoundBank[index][soundName].Stop();
            }
        }

        /// <summary>
        /// Only Playing instances are stopped; paused ones stay paused.
        /// </summary>
        public static void StopAllPlayerSounds(int index)
        {
            foreach (SoundEffectInstance instance in playerSoundBank[index].Values)
            {
                if (instance.State == SoundState.Playing)
                {
                    instance.Stop();
                }
            }
        }

        /// <summary>
        /// Unknown names are ignored on both paths.
        /// </summary>
        public static void PlaySound(string soundName, bool isFireAndForget = false)
        {
            if (isFireAndForget)
            {
                // play a sound and forget about it which means the player cannot pause/resume them or stop them,
                // ONLY use this for short 1 second sounds!

                if (soundEffectBank.ContainsKey(soundName))
                {
                    // "menuSelect1" gets the extra 0.4 factor, as the thrust sounds do in
                    // PlayPlayerSound. These plays are not tracked, so StopAllSounds and
                    // PauseResumeSounds cannot reach them.
                    if (soundName == "menuSelect1")
                    {
                        soundEffectBank[soundName].Play(((float)Options.soundVolumeLevel * 0.4f * soundScaler) / ((float)Options.highestVolumeLevel), 0f, 0f);
                    }
                    else
                    {
                        soundEffectBank[soundName].Play(((float)Options.soundVolumeLevel * soundScaler) / ((float)Options.highestVolumeLevel), 0f, 0f);
                    }
                }
            }

            else
            {
                // PLay sound that can be paused/stopped etc etc
                if (soundEffectBank.ContainsKey(soundName))
                {
                    // A new instance on each call lets the same sound overlap itself; each
                    // instance stays in currentlyPlaying until Update finds it Stopped.
                    SoundEffectInstance sound = soundEffectBank[soundName].CreateInstance();
                    sound.Volume = ((float)Options.soundVolumeLevel * soundScaler) / ((float)Options.highestVolumeLevel);
                    sound.Play();

                    currentlyPlaying.Add(sound);
                }
            }

        }

        /// <summary>
        /// The tracking list is not cleared here; Update removes the stopped entries later.
        /// </summary>
        public static void StopAllSounds()
        {
            foreach (SoundEffectInstance sound in currentlyPlaying)
            {
                if (sound.State != SoundState.Stopped)
                {
                    sound.Stop();
                }
            }

            foreach (SoundEffectInstance sound in soundInstanceBank.Values)
            {
                if (sound.State != SoundState.Stopped)
                {
                    sound.Stop();
                }
            }

            // Only slots below the current player count are stopped, so slots past that count keep
            // playing.
            for (int pInt = 0; pInt < PlayerManager.PlayerList.Count; pInt++)
            {
                foreach (SoundEffectInstance sound in playerSoundBank[pInt].Values)
                {
                    if (sound.State != SoundState.Stopped)
                    {
                        sound.Stop();
                    }
                }
            }
        }

        public static void PauseResumeSounds(bool resumeSounds)
        {
            // The target state decides which instances to touch: pausing affects only Playing
            // instances, and resuming affects only Paused ones, so stopped sounds are never
            // restarted.
            SoundState searchState = SoundState.Stopped;
            if (resumeSounds)
            {
                searchState = SoundState.Paused;
            }
            else
            {
                searchState = SoundState.Playing;
            }

            foreach (SoundEffectInstance sound in currentlyPlaying)
            {
                if (sound.State == searchState)
                {
                    if (resumeSounds)
                    {
                        sound.Resume();
                    }
                    else
                    {
                        sound.Pause();
                    }
                }
            }

            foreach (SoundEffectInstance sound in soundInstanceBank.Values)
            {
                if (sound.State == searchState)
                {
                    if (resumeSounds)
                    {
                        sound.Resume();
                    }
                    else
                    {
                        sound.Pause();
                    }
                }
            }

            // As in StopAllSounds, the loop covers only slots below the current player count.
            for (int pInt = 0; pInt < PlayerManager.PlayerList.Count; pInt++)
            {
                foreach (SoundEffectInstance sound in playerSoundBank[pInt].Values)
                {
                    if (sound.State == searchState)
                    {
                        if (resumeSounds)
                        {
                            sound.Resume();
                        }
                        else
                        {
                            sound.Pause();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the music and disposes every song, effect and instance. Each static bank is then
        /// set to null, so any later static call that reaches a bank throws NullReferenceException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    MediaPlayer.Stop();

                    // Get rid of every dictionary here

                    foreach (KeyValuePair<string, Song> pair in MusicBank)
                    {
                        pair.Value.Dispose();
                    }
                    MusicBank.Clear();
                    MusicBank = null;

                    foreach (KeyValuePair<string, SoundEffectInstance> pair in soundInstanceBank)
                    {
                        pair.Value.Dispose();
                    }
                    soundInstanceBank.Clear();
                    soundInstanceBank = null;

                    // Instances are disposed along with the effects they were created from.
                    foreach (KeyValuePair<string, SoundEffect> pair in soundEffectBank)
                    {
                        pair.Value.Dispose();
                    }
                    soundEffectBank.Clear();
                    soundEffectBank = null;

                    foreach (SoundEffectInstance pair in currentlyPlaying)
                    {
                        pair.Dispose();
                    }
                    currentlyPlaying.Clear();
                    currentlyPlaying = null;

                    for (int pInt = 0; pInt < playerSoundBank.Length; pInt++)
                    {
                        foreach (KeyValuePair<string, SoundEffectInstance> pair in playerSoundBank[pInt])
                        {
                            pair.Value.Dispose();
                        }

                        playerSoundBank[pInt].Clear();
                        playerSoundBank[pInt] = null;
                    }
                }
            }
            finally
            {
                // In finally, so the base component is disposed even when releasing one of the
                // banks throws.
                base.Dispose(disposing);
            }

        }

    }
}

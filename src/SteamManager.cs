/*
 * Wraps the Steamworks.NET API in a single instance that the game creates once through Initialize,
 * then uses for stats, achievements and callback dispatch. Initialize runs the library checks and
 * exits the game if Steam must relaunch it or the check throws. Otherwise it calls SteamAPI.Init
 * and, only on success, registers four callbacks and requests the user's stats. The isInitialized
 * flag is shared state: each instance method tests it first and returns false or does nothing when
 * Init failed.
 */
using System;
using System.IO;
using Steamworks;

namespace World_Destroyers
{
  public sealed class SteamManager
  {
    private static readonly object syncLock = new object();
    /// <summary>
    /// Stays null when Steam relaunches the app or the relaunch check throws, so Instance then
    /// returns null and a later Initialize call tries again.
    /// </summary>
    private static SteamManager steamManager;
    /// <summary>
    /// False leaves a usable instance whose Steam calls all return false or do nothing.
    /// </summary>
    private bool isInitialized;
    private const int appID = 480;
    /// <summary>
    /// Hold the callback registrations made in Initialize for the life of the instance.
    /// </summary>
    private Callback<GameOverlayActivated_t> steamOverlayActivated;
    private Callback<UserStatsReceived_t> userStatsReceived;
    private Callback<UserStatsStored_t> userStatsStored;
    private Callback<UserAchievementStored_t> userAchievementStored;

    public static SteamManager Instance
    {
      get
      {
        lock (SteamManager.syncLock)
          return SteamManager.steamManager;
      }
    }

    public static bool IsInitialized
    {
      get
      {
        return SteamManager.steamManager.isInitialized;
      }
    }

    private SteamManager()
    {
    }

    public static void Initialize(GameStateManagementGame game)
    {
      if (SteamManager.steamManager != null)
        return;
      Packsize.Test();
      DllCheck.Test();
      try
      {
        // True when the process was not started through Steam; Steam then starts it again, so this
        // copy exits.
        if (SteamAPI.RestartAppIfNecessary(new AppId_t((uint)appID)))
        {
          game.Exit();
          return;
        }
      }
      catch (Exception)
      {
        game.Exit();
        return;
      }
      // Created only after the relaunch check passes, so Init runs in the process Steam launched.
      SteamManager.steamManager = new SteamManager();
      SteamManager.steamManager.isInitialized = SteamAPI.Init();
      if (!SteamManager.steamManager.isInitialized)
        return;
      // Handlers are registered only after a successful Init and fire only from RunCallbacks.
      SteamManager.steamManager.steamOverlayActivated = Callback<GameOverlayActivated_t>.Create(new Callback<GameOverlayActivated_t>.DispatchDelegate(SteamManager.steamManager.OnGameOverlayActivated));
      SteamManager.steamManager.userStatsReceived = Callback<UserStatsReceived_t>.Create(new Callback<UserStatsReceived_t>.DispatchDelegate(SteamManager.steamManager.OnUserStatsReceived));
      SteamManager.steamManager.userStatsStored = Callback<UserStatsStored_t>.Create(new Callback<UserStatsStored_t>.DispatchDelegate(SteamManager.steamManager.OnUserStatsStored));
      SteamManager.steamManager.userAchievementStored = Callback<UserAchievementStored_t>.Create(new Callback<UserAchievementStored_t>.DispatchDelegate(SteamManager.steamManager.OnUserAchievementStored));
      // Stats must be received before they can be read or set; the reply arrives as
      // UserStatsReceived.
      SteamManager.steamManager.RequestCurrentStats();
    }

    public bool RequestCurrentStats()
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      return SteamUserStats.RequestCurrentStats();
    }

    /// <summary>
    /// Returns whether Steam could read the stat, not its value, which is discarded.
    /// </summary>
    public bool GetStat(string name)
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      int pData;
      return SteamUserStats.GetStat(name, out pData);
    }

    /// <summary>
    /// Changes only the local copy until StoreStatsAndAchievements uploads it.
    /// </summary>
    public bool SetStatInt(string name, int value)
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      return SteamUserStats.SetStat(name, value);
    }

    public bool SetStatFloat(string name, float value)
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      return SteamUserStats.SetStat(name, value);
    }

    /// <summary>
    /// Returns whether the lookup succeeded, not whether the achievement is unlocked.
    /// </summary>
    public bool GetAchievement(string name)
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      bool pbAchieved;
      return SteamUserStats.GetAchievement(name, out pbAchieved);
    }

    public bool SetAchievement(string name)
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      return SteamUserStats.SetAchievement(name);
    }

    public bool StoreStatsAndAchievements()
    {
      if (!SteamManager.Instance.isInitialized)
        return false;
      return SteamUserStats.StoreStats();
    }

    /// <summary>
    /// Dispatches pending Steam results to the handlers registered in Initialize; none fire until
    /// this runs.
    /// </summary>
    public void RunCallbacks()
    {
      if (!SteamManager.Instance.isInitialized)
        return;
      SteamAPI.RunCallbacks();
    }

    private void OnGameOverlayActivated(GameOverlayActivated_t callbackState)
    {
      if (!SteamManager.Instance.isInitialized)
        return;
      bool mBActive = (int)callbackState.m_bActive != 0;
    }

    private void OnUserStatsReceived(UserStatsReceived_t callbackState)
    {
    }

    private void OnUserStatsStored(UserStatsStored_t callbackState)
    {
    }

    private void OnUserAchievementStored(UserAchievementStored_t callbackState)
    {
    }

    public void Shutdown()
    {
      if (!SteamManager.steamManager.isInitialized)
        return;
      SteamAPI.Shutdown();
    }

    /// <summary>
    /// With resetAchievements true, unlocked achievements are cleared along with the stats.
    /// </summary>
    public bool ResetStatsAndAchievements(bool resetAchievements)
    {
      if (!SteamManager.steamManager.isInitialized)
        return false;
      return SteamUserStats.ResetAllStats(resetAchievements);
    }

    public void TestApiCall()
    {
      if (!SteamManager.steamManager.isInitialized)
        return;
      SteamUserStats.RequestCurrentStats();
    }

    /// <summary>
    /// Writes each AchievementManager entry's three text fields, each line prefixed by its index,
    /// then a line holding one space, overwriting any existing file; it makes no Steam call.
    /// </summary>
    public static void AchievementDumper()
    {
      using (StreamWriter streamWriter = new StreamWriter("C:\\temp\\WDAchievements.txt"))
      {
        for (int index = 0; index < AchievementManager.AchievementList.Length; ++index)
        {
          streamWriter.WriteLine(index.ToString() + " " + AchievementManager.AchievementList[index].steamName);
          streamWriter.WriteLine(index.ToString() + " " + AchievementManager.AchievementList[index].achievementName);
          streamWriter.WriteLine(index.ToString() + " " + AchievementManager.AchievementList[index].achievementDescription);
          streamWriter.WriteLine(" ");
        }
      }
    }
  }
}

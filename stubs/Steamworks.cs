// Stands in for the Steamworks.NET API (namespace Steamworks). The Steam client is not on these
// machines and no package serves the API, so this declares only the members SteamManager.cs calls.
// Nothing here pretends to succeed: SteamAPI.Init refuses (it is the ownership check), so
// SteamManager stays uninitialised and every stat and achievement call answers false.
namespace Steamworks
{
  public struct AppId_t
  {
    public uint m_AppId;

    public AppId_t(uint value)
    {
      m_AppId = value;
    }
  }

  public struct GameOverlayActivated_t
  {
    // A byte as in Steamworks.NET; SteamManager casts it to int.
    public byte m_bActive;
  }

  public struct UserStatsReceived_t
  {
  }

  public struct UserStatsStored_t
  {
  }

  public struct UserAchievementStored_t
  {
  }

  /// <summary>
  /// Holds the delegate it was created with. No callback is ever dispatched, so it is never invoked.
  /// </summary>
  public sealed class Callback<T>
  {
    public delegate void DispatchDelegate(T param);

    private readonly DispatchDelegate func;

    private Callback(DispatchDelegate func)
    {
      this.func = func;
    }

    public static Callback<T> Create(DispatchDelegate func)
    {
      return new Callback<T>(func);
    }
  }

  public static class Packsize
  {
    // There is no native library whose struct packing could be compared; the result is ignored.
    public static bool Test()
    {
      return false;
    }
  }

  public static class DllCheck
  {
    // There is no steam_api library to check; the result is ignored.
    public static bool Test()
    {
      return false;
    }
  }

  public static class SteamAPI
  {
    // There is no Steam client to relaunch the game through.
    public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
    {
      return false;
    }

    // The ownership check: a stand-in always refuses.
    public static bool Init()
    {
      return false;
    }

    public static void RunCallbacks()
    {
    }

    public static void Shutdown()
    {
    }
  }

  /// <summary>
  /// Every call fails, as it would without a running Steam client.
  /// </summary>
  public static class SteamUserStats
  {
    public static bool RequestCurrentStats()
    {
      return false;
    }

    public static bool GetStat(string pchName, out int pData)
    {
      pData = 0;
      return false;
    }

    public static bool SetStat(string pchName, int nData)
    {
      return false;
    }

    public static bool SetStat(string pchName, float fData)
    {
      return false;
    }

    public static bool GetAchievement(string pchName, out bool pbAchieved)
    {
      pbAchieved = false;
      return false;
    }

    public static bool SetAchievement(string pchName)
    {
      return false;
    }

    public static bool StoreStats()
    {
      return false;
    }

    public static bool ResetAllStats(bool bAchievementsToo)
    {
      return false;
    }
  }
}

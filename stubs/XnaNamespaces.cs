// Stands in for two XNA 4.0 namespaces that MonoGame does not have, so the first commit's using
// lines stay. Of GamerServices only NetworkGamer.MaxLocalGamers is used; nothing of Storage is.
namespace Microsoft.Xna.Framework.GamerServices
{
  public static class NetworkGamer
  {
    // XNA allows up to four local gamers (one per gamepad slot).
    public const int MaxLocalGamers = 4;
  }
}

namespace Microsoft.Xna.Framework.Storage
{
}

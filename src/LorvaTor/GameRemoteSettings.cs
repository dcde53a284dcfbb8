using System;

namespace LorvaTor
{
    /// <summary>
    /// The game's own remote switches; it adds none to the base's yet.
    /// </summary>
    [Serializable]
    public class GameRemoteSettings : GameRemoteSettingsBase
    {
    }
}

namespace LorvaTor
{
    public enum eGameMode { Classic }

    public enum eGameState { Idle, Playing, Paused, PreOver, GameOver }

    public enum eSocialPlatform { Facebook, GameCenter, GooglePlay }

    /// <summary>
    /// Layer names, as the project's layer settings name them.
    /// </summary>
    public enum eLayers { Default, Cushion }

    public enum eSecondaryVariables { None }

    public enum RemoteSettingsUpdateState { Timeout, ServerUpdate }
}

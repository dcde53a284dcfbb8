using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// The SDK versions asset the settings' inspector shows.
    /// </summary>
    public class SDKVersions : ScriptableObject
    {
    }
}

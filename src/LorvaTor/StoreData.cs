using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// The studio's other games, shown on the about screen.
    /// </summary>
    public class StoreData : ScriptableObject
    {
        public List<PelteNixInfo> PelteNixList;
    }
}

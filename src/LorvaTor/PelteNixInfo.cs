/*
 * A sprite with Android and iOS store ids, serialized for the inspector.
 */
using System;
using UnityEngine;

namespace LorvaTor
{
    [Serializable]
    public class PelteNixInfo
    {
        public Sprite Sprite;
        public string AndroidStoreId;
        public string iOSStoreId;
    }
}

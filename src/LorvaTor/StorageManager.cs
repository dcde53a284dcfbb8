/*
 * A component holding a serializable data object with a diamond count.
 */
using System;
using UnityEngine;

namespace LorvaTor
{
    [Serializable]
    public class StorageData
    {
        public int Diamonds;
    }

    public class StorageManager : MonoBehaviour
    {
        public StorageData StorageData;
    }
}

using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Instance is the live object of T, found once and found again after it is destroyed; null
    /// when there is none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = FindObjectOfType<T>();
                return s_Instance;
            }
        }
    }
}

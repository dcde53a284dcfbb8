/*
 * Holds the score and high score that GameManager resets and updates.
 */
using UnityEngine;

namespace LorvaTor
{
    public class LevelManager : MonoBehaviour
    {
        public int Score;
        public int HighScore;
    }
}

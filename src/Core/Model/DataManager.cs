/*
 * Reads saved settings from PlayerPrefs: the sound setting is an int under "isSound", 1 meaning
 * on, and sound is on when nothing is saved.
 */
using UnityEngine;

namespace Core.Model
{
    public class DataManager
    {
        public static bool IsSound()
        {
            return PlayerPrefs.GetInt("isSound", 1) == 1;
        }
    }
}

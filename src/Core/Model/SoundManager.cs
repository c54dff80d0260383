/*
 * Holds the game-wide sound switch that scenes set from the saved setting and clear while a
 * scene loads.
 */
namespace Core.Model
{
    public class SoundManager
    {
        public static bool isSound;
    }
}

/*
 * Base for scene controllers: on Awake the newest scene becomes the static Instance, the
 * subclass's ResizeCamera runs, and sound is restored from saved settings.
 */
using UnityEngine;
using Core.Model;
namespace Core.View
{
    public abstract class SceneBase : MonoBehaviour
    {
        public static SceneBase Instance;
        private void Awake()
        {
            Instance = this;
            ResizeCamera();
            SoundManager.isSound = DataManager.IsSound();
        }

        public virtual void ExitEvent() { }

        public virtual void LoadScene()
        {
            // A subclass that overrides LoadScene keeps sound muted during the transition only if
            // it calls this base method.
            SoundManager.isSound = false;
        }

        public virtual void ResizeCamera() { }


    }
}

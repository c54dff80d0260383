/*
 * Stand-in for the Unity engine's built-in components (not the engine itself): renderers,
 * animator, audio, camera, 2D colliders and raycasts, UI texts, images and buttons, the event
 * system and UnityAction. Nothing is drawn or played; each keeps the state the game sets.
 */
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set, kept since nothing animates here.</summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        internal static Camera current;

        /// <summary>The first enabled camera in the scene.</summary>
        public static Camera main
        {
            get
            {
                if (current == null)
                    foreach (var go in Engine.Objects)
                        if (go.GetComponent<Camera>() is Camera c && go.activeInHierarchy) return current = c;
                return current;
            }
        }

        float PixelsPerUnit => Screen.height / (2f * orthographicSize);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 c = transform.position;
            var origin = new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z);
            return new Ray(origin, new Vector3(0f, 0f, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) * PixelsPerUnit + Screen.width / 2f, (position.y - c.y) * PixelsPerUnit + Screen.height / 2f, position.z - c.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Contains(Vector2 point)
        {
            Vector3 p = transform.position;
            return Math.Abs(point.x - p.x) <= size.x / 2f && Math.Abs(point.y - p.y) <= size.y / 2f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The last-made active 2D collider at the ray's origin; 2D rays here test a point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity)
        {
            BoxCollider2D found = null;
            foreach (var go in Engine.Objects)
                if (go.GetComponent<BoxCollider2D>() is BoxCollider2D box && box.enabled && go.activeInHierarchy && box.Contains(origin))
                    found = box;
            return new RaycastHit2D { collider = found };
        }
    }

    public class GUIText : Behaviour
    {
        public int fontSize;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        /// <summary>Sizes the image to its sprite; there is no art here, so nothing changes.</summary>
        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() { current = this; }

        /// <summary>Whether the pointer is over a UI element, as the host says.</summary>
        public bool IsPointerOverGameObject(int pointerId) => Engine.pointerOverUI;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

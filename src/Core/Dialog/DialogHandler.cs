/*
 * Base component for animated dialogs: it tweens its own RectTransform, or one that is passed in,
 * with DOTween and runs a finishing step when each tween completes. That step either calls a
 * passed UnityAction or looks up, by key, a handler added with AddAction. Subclasses override Open
 * and Close.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Core.Dialog
{
    public class DialogHandler : MonoBehaviour
    {
        public const string KEY_RESUME = "resume";
        public const string KEY_QUIT = "quit";
        public const string KEY_RETRY = "retry";

        public delegate void HandlerEvent();

        private RectTransform rectTransform;

        public UnityAction _okCallback;

        private Dictionary<string, HandlerEvent> listHandler;

        #region reset

        /// <summary>
        /// Awake caches the RectTransform and creates the handler map. Unity runs it only when the
        /// GameObject first becomes active, so calling a run method or AddAction before then hits
        /// null fields.
        /// </summary>
        private void Awake()
        {
            if (rectTransform == null) rectTransform = gameObject.GetComponent<RectTransform>();
            if (listHandler == null) listHandler = new Dictionary<string, HandlerEvent>();
        }

        #endregion

        #region run

        public void RunScaleY(float end, float duration, UnityAction action = null)
        {
            // DOScaleY tweens localScale.y; the completion callback does not run if the tween is
            // killed before it finishes.
            rectTransform.DOScaleY(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        public void RunScaleXObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOScaleX(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        /// <summary>
        /// action has no default and must be non-null, because it is called directly on completion.
        /// </summary>
        public void RunAnimation(Vector2 end, float duration, UnityAction action)
        {
            rectTransform.DOAnchorPos(end, duration).OnComplete(() => { action(); });
        }

        public void RunAnimationX(float end, float duration, UnityAction action = null)
        {
            rectTransform.DOAnchorPosX(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        public void RunAnimationY(float end, float duration, UnityAction action = null)
        {
            rectTransform.DOAnchorPosY(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        public void RunAnimationYObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOAnchorPosY(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        public void RunAnimationXObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOAnchorPosX(end, duration).OnComplete(() => { action?.Invoke(); });
        }

        #endregion

        #region event

        public void AddAction(HandlerEvent evt)
        {
            // Handlers are keyed by their method name, which is the key RunAni, RunAniX and
            // RunAniY look up later; adding a second handler with the same method name throws.
            listHandler.Add(evt.Method.Name, evt);
        }

        public void RemoveAction(HandlerEvent evt)
        {
            listHandler.Remove(evt.Method.Name);
        }

        public void RunAni(Vector2 end, float duration, string key)
        {
            rectTransform.DOAnchorPos(end, duration).OnComplete(() => { Run(key); });
        }

        public void RunAniX(float end, float duration, string key)
        {
            rectTransform.DOAnchorPosX(end, duration).OnComplete(() => { Run(key); });
        }

        public void RunAniY(float end, float duration, string key = "")
        {
            rectTransform.DOAnchorPosY(end, duration).OnComplete(() =>
            {
                // An empty key, the default, finishes without any lookup. A null key would throw
                // here, so pass an empty string rather than null.
                if (!key.Equals(string.Empty)) Run(key);
            });
        }

        private void Run(string key)
        {
            // A key with no registered handler finishes silently.
            if (listHandler.ContainsKey(key)) listHandler[key]();
        }

        #endregion

        public virtual void Close()
        {
        }

        public virtual void Open()
        {
        }
    }
}

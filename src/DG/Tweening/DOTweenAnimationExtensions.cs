/*
 * Adds a check of whether a component is of type T or derives from it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
    }
}

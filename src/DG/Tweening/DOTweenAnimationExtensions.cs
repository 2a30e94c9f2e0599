/*
 * Extension that tests whether a Component is T or a subclass of T.
 */
using DG;
using DG.Tweening;
using UnityEngine;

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

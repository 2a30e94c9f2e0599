/*
 * Calls back after a delay by tweening a throwaway float over duration; tweenerName is the id that
 * lets DOTween kill it early.
 */
using System;
using DG.Tweening;

using UnityEngine;


public class Utilities
{
    public static void ScaleTime(float duration,Action callback, bool ignoreTimeScale = false,string tweenerName = "Scaler")
    {
        float timer = 0;     


        DOTween.To(()=> timer,(float x)=> timer = x,1f,duration).SetEase(Ease.Linear).OnComplete(()=> {
            if(callback!=null)
                callback();
        }).SetUpdate(ignoreTimeScale).SetId(tweenerName);
    }
}

using System;
using DG.Tweening;

using UnityEngine;


public class Utilities
{
    /// <summary>
    /// Tweens a throwaway float from 0 to 1 only to serve as a timer. The callback may be null, and
    /// ignoreTimeScale lets it run while paused.
    /// </summary>
    public static void ScaleTime(float _time,Action callback, bool ignoreTimeScale = false,string tweenerName = "Scaler")
    {
        float _x = 0;     


        DOTween.To(()=> _x,(float x)=> _x = x,1f,_time).SetEase(Ease.Linear).OnComplete(()=> {
            if(callback!=null)
                callback();
        }).SetUpdate(ignoreTimeScale).SetId(tweenerName);
    }
}

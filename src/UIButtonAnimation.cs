/*
 * Gives a button a press-and-release pulse. Pointer down grows it toward targetScale over 0.3
 * seconds, and up, exit or click shrink it back to 1 in 0.15 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(EventTrigger))]
public class UIButtonAnimation : MonoBehaviour , IPointerDownHandler,IPointerUpHandler,IPointerExitHandler, IPointerClickHandler
{

    public float targetScale = 1.2f;
    float time = 0.3f;

    

    public void OnPointerClick(PointerEventData eventData)
    {
        // Kills the grow tween that may still be running from pointer down, so it can't fight the
        // shrink. The click also plays the button sound.
        transform.DOKill();
        transform.DOScale(1f, time * 0.5f).SetEase(Ease.InBack).SetUpdate(true);
        AudioManager.Instance.playAudio(AudioManager.Instance.ButtonSound, 1f);
    }

    
    public void OnPointerDown(PointerEventData eventData)
    {
        // SetUpdate(true) runs the tween on unscaled time, so buttons still animate while
        // Time.timeScale is 0 under the pause or exit panel.
        transform.DOScale(targetScale, time).SetEase(Ease.OutBack).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(1f, time * 0.5f).SetEase(Ease.InBack).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.DOScale(1f, time * 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
    }
}

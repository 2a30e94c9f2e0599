/*
 * Plays the listed DOTween animations forward when the panel is enabled, and backward when it is
 * closed; after panelCloseTime it calls the OnContentClosed hook and deactivates the object.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{

    [SerializeField]
    private List<DOTweenAnimation> animationComponents;
    [SerializeField]
    private float panelCloseTime;

    public static UIPanel instance;

    private void Awake()
    {
        // Only the first panel to wake is stored; later panels leave instance unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    public virtual void OnEnable()
    {
        Debug.Log("Enabling...");
        animationComponents.ForEach(x =>
        {
            x.DOPlayForward();
        });
    }

    public void ClosePanel()
    {
        animationComponents.ForEach(x => x.DOPlayBackwards());

        float timer = 0;
        // Tweening a throwaway float acts as a timer; SetUpdate(true) runs it on unscaled time, so
        // closing still finishes while timeScale is zero.
        DOTween.To(() => timer, x => timer = x, 1, panelCloseTime).OnComplete(() =>
        {
            OnContentClosed();
            Debug.Log("Panel disabled");
            gameObject.SetActive(false);
        }).SetUpdate(true);
    }

    public virtual void OnContentClosed()
    {
    }
}

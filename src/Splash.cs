/*
 * Keeps the screen awake and waits for any level load and the splash screen to finish. It then
 * loads scene 1 in the background and activates it once a ten-second fill bar completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    public Image fillImg;
    private AsyncOperation sceneLoad;

    IEnumerator Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        while (Application.isLoadingLevel || Application.isShowingSplashScreen)
        {
            yield return null;
        }
        
        sceneLoad = SceneManager.LoadSceneAsync(1);
        // Holding activation stops the loaded scene from appearing before the fill bar finishes.
        sceneLoad.allowSceneActivation = false;
        
        fillImg.DOFillAmount(1, 10).OnComplete(() =>
        {
            sceneLoad.allowSceneActivation = true;
        });
    }
}

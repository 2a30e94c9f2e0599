/*
 * Shows a loading bar while scene 1 loads in the background. Activation is held until a DOTween
 * fill lasting 4, 5 or 6 seconds completes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class adScript : MonoBehaviour
{
	public Image progressFill;

	public Text loadingText;

	private void Awake()
	{
	}

	private void Start()
	{
		StartCoroutine(LoadingScene());
	}

	private IEnumerator LoadingScene()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(1);
		operation.allowSceneActivation = false;
		float ldtime = Random.Range(4, 7);
		progressFill.DOFillAmount(1f, ldtime).OnComplete(delegate
		{
			operation.allowSceneActivation = true;
		});
		// isDone stays false while activation is held, so this loop lasts at least as long as the
		// fill.
		while (!operation.isDone)
		{
			yield return null;
		}
	}
}

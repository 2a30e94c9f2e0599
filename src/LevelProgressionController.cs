using System;
using System.Collections;
using UnityEngine;

public delegate void LevelProgressionEvent(int level);

/// <summary>
/// Raises difficulty one step every timeToUpgradeNewLevel seconds while a game runs.
/// </summary>
public class LevelProgressionController : MonoBehaviour
{
	private PlayerController p;

	private IEnumerator currentRoutine;

	public float timeToUpgradeNewLevel = 10f;

	public event LevelProgressionEvent OnLevelProgressed;

	private void OnEnable()
	{
		if (p == null)
		{
			p = GetComponent<PlayerController>();
		}
		// Subscriptions are mirrored in OnDisable so a disabled controller never hears game
		// events.
		p.OnGameStarted += OnGameStarted;
		p.OnGameEnded += OnGameEnded;
	}

	private void OnDisable()
	{
		if (p == null)
		{
			p = GetComponent<PlayerController>();
		}
		p.OnGameStarted -= OnGameStarted;
		p.OnGameEnded -= OnGameEnded;
	}

	private void OnGameStarted()
	{
		StartProgression();
	}

	private void OnGameEnded()
	{
		// Stops only the latest counter; each finished counter starts the next one, so this ends
		// the chain.
		StopCoroutine(currentRoutine);
	}

	private void StartProgression()
	{
		currentRoutine = _startLevelProgressionCounter(timeToUpgradeNewLevel, delegate
		{
			// Difficulty stops at 4, but the timer keeps restarting so the loop runs until the
			// game ends.
			if (this.OnLevelProgressed != null && PlayerController.instance.currentDifficultyLevel < 4)
			{
				this.OnLevelProgressed(++PlayerController.instance.currentDifficultyLevel);
			}
			StartProgression();
		});
		StartCoroutine(currentRoutine);
	}

	private IEnumerator _startLevelProgressionCounter(float timeOfLevel, Action callback = null)
	{
		float _x = 0f;
		float _t = 0f;
		while (_t < timeOfLevel)
		{
			// The normalised progress is computed but not read by anyone.
			_x = Mathf.Lerp(0f, 1f, _t / timeOfLevel);
			_t += Time.deltaTime;
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
	}
}

/*
 * Raises the player's difficulty level on a repeating timer while a game runs. Enabling subscribes
 * to the PlayerController's start and end events. A game start launches a coroutine that waits
 * timeToUpgradeNewLevel seconds, raises the level and OnLevelProgressed, then starts the next
 * wait. A game end stops the current wait.
 */
using System;
using System.Collections;
using UnityEngine;

public delegate void LevelProgressionEvent(int level);

public class LevelProgressionController : MonoBehaviour
{
	private PlayerController player;

	private IEnumerator currentRoutine;

	public float timeToUpgradeNewLevel = 10f;

	public event LevelProgressionEvent OnLevelProgressed;

	private void OnEnable()
	{
		if (player == null)
		{
			player = GetComponent<PlayerController>();
		}
		player.OnGameStarted += OnGameStarted;
		player.OnGameEnded += OnGameEnded;
	}

	private void OnDisable()
	{
		if (player == null)
		{
			player = GetComponent<PlayerController>();
		}
		player.OnGameStarted -= OnGameStarted;
		player.OnGameEnded -= OnGameEnded;
	}

	private void OnGameStarted()
	{
		StartProgression();
	}

	private void OnGameEnded()
	{
		// currentRoutine is replaced on every restart, so this stops the wait that is in progress.
		StopCoroutine(currentRoutine);
	}

	private void StartProgression()
	{
		// The level rises only while it is below 4 and only when OnLevelProgressed has a listener,
		// but the timer restarts either way. Starting at 2 with 10 s waits, the level is 3 at 10
		// s, 4 at 20 s, and then stays there.
		currentRoutine = _startLevelProgressionCounter(timeToUpgradeNewLevel, delegate
		{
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
		float progress = 0f;
		float elapsed = 0f;
		while (elapsed < timeOfLevel)
		{
			progress = Mathf.Lerp(0f, 1f, elapsed / timeOfLevel);
			// Time.deltaTime is scaled, so while timeScale is 0 the wait does not advance.
			elapsed += Time.deltaTime;
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
	}
}

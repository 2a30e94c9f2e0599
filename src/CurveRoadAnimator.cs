/*
 * Bends the curved-world road toward a new random shape every forty seconds. Start schedules
 * Randomize to run after one second, and each run picks target bend values and tweens the
 * controller's bend to them over fifteen seconds.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class CurveRoadAnimator : MonoBehaviour
{
	public static CurveRoadAnimator instance;

	void Awake()
	{
		// The static instance holds the last component that woke.
		instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// Randomize is invoked by name, so renaming that method stops the curving without any
		// compile error.
		InvokeRepeating("Randomize",1f,40f);
	}

	static System.Action de;
	void Animate()
	{
		Utilities.ScaleTime(UnityEngine.Random.Range(10, 15), () => { }, false, "Scaler");
	}
	private void Randomize()
	{
		// The controller is fetched on each run and must sit on this same GameObject.
		CurvedWorld_Controller curvedWorld = GetComponent<CurvedWorld_Controller>();
		Debug.Log("Curve happening");
		float bendX = -2f, bendY = 2;
		// bendX is -2 after every draw, since both cases and the fallthrough leave it at -2.
		switch (UnityEngine.Random.Range(0, 3))
		{
			case 0:
				bendX = -2;
				break;
			case 1:
				bendX = -2;
				break;

		}
		// Range(0, 3) yields 0 to 2, and 2 keeps the initial value, so bendY is 2 in two of three
		// draws.
		switch (UnityEngine.Random.Range(0, 3))
		{
			case 0:
				bendY = 2;
				break;
			case 1:
				bendY = -2;
				break;
		}

		Vector3 bend = curvedWorld.GetBend();
		
		// The tween changes only the local copy, and OnUpdate pushes each step into SetBend. The
		// last argument is the duration in seconds.
		DOTween.To(() => bend,
		   x => bend = x,
		   new Vector3(bendX, bendY, 0), 15)
		  .OnUpdate(() =>
		   {
			   curvedWorld.SetBend(bend);
		   });
	}
	IEnumerator _startLevelProgressionCounter(float timeOfLevel, Action callback = null)
	{
		float progress = 0;
		float elapsed = 0;
		// Adds each frame's deltaTime, e.g. timeOfLevel 10 runs for about ten seconds of frames
		// before the callback.
		while (elapsed < timeOfLevel)
		{
			progress = Mathf.Lerp(0f, 1f, elapsed / timeOfLevel);
			elapsed += Time.deltaTime;
			yield return null;
		}
		if (callback != null)
			callback();
	}
}

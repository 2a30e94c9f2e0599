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
		instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// Randomize is looked up by name, so renaming it stops the repeat without a compile error.
		// The 15-second tween finishes well within the 40-second period, so tweens never overlap.
		InvokeRepeating("Randomize",1f,40f);
	}

	static System.Action de;
	void Animate()
	{
		Utilities.ScaleTime(UnityEngine.Random.Range(10, 15), () => { }, false, "Scaler");
	}
	private void Randomize()
	{
		CurvedWorld_Controller cw = GetComponent<CurvedWorld_Controller>();
		Debug.Log("Curve happening");
		float f = -2f, g = 2;
		int num = UnityEngine.Random.Range(0, 3);
		switch (num)
		{
			case 0:
				f = -2;
				break;
			case 1:
				f = -2;
				break;

		}
		// Range(0, 3) yields 0 to 2, and 2 keeps the initial value, so g is 2 in two of three
		// draws.
		switch (UnityEngine.Random.Range(0, 3))
		{
			case 0:
				g = 2;
				break;
			case 1:
				g = -2;
				break;
		}

		var xVal= cw.GetBend();
		Vector3 endX = xVal;
		
		// This tweens a local copy, so OnUpdate must push each step into the controller.
		DOTween.To(() => endX,
		   x => endX = x,
		   new Vector3(f, g, 0), 15)
		  .OnUpdate(() =>
		   {
			   cw.SetBend(endX);
		   });
	}
	IEnumerator _startLevelProgressionCounter(float timeOfLevel, Action callback = null)
	{
		float _x = 0;
		float _t = 0;
		while (_t < timeOfLevel)
		{
			_x = Mathf.Lerp(0f, 1f, _t / timeOfLevel);
			_t += Time.deltaTime;
			yield return null;
		}
		if (callback != null)
			callback();
	}
}

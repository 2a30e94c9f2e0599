/*
 * Declares a MonoBehaviour component whose only method, Start, has an empty body.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class revivingpopup : MonoBehaviour
{
	

	private void Start()
	{
	
	}

	
}

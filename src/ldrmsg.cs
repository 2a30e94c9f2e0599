/*
 * MonoBehaviour whose only method, Start, is empty.
 */
using UnityEngine;

public class ldrmsg : MonoBehaviour
{
	private void Start()
	{
	}
}

/*
 * MonoBehaviour with an empty OnEnable, so it adds no behaviour.
 */
using UnityEngine;

public class gamePlayPanel : MonoBehaviour
{
	private void OnEnable()
	{
	}
}

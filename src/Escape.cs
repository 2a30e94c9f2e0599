/*
 * Quits the application on the frame Escape is pressed. ShowDebug only writes a log line.
 */
using UnityEngine;

public class Escape : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("escape");
			Application.Quit();
		}
	}

	public void ShowDebug()
	{
		Debug.Log("script enabled");
	}
}

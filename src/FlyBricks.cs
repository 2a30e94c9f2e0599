/*
 * Each enable shows the bricks, turns their colliders on and records their local positions. Each
 * disable puts every brick back at those positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyBricks : MonoBehaviour
{
	public List<GameObject> bricks;

	public List<Vector3> flybrickspositions = new List<Vector3>();

	private void OnEnable()
	{
		for (int i = 0; i < bricks.Count; i++)
		{
			bricks[i].GetComponent<MeshRenderer>().enabled = true;
			bricks[i].GetComponent<BoxCollider>().enabled = true;
		}
		flybrickspositions.Clear();
		for (int j = 0; j < bricks.Count; j++)
		{
			flybrickspositions.Add(bricks[j].transform.localPosition);
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < bricks.Count; i++)
		{
			// flybrickspositions must have the same order and count as bricks, as it was filled in
			// OnEnable.
			bricks[i].transform.localPosition = flybrickspositions[i];
		}
	}
}

/*
 * Hands each brick-tagged collider touching this trigger to PlayerController.CollectCoin, gated on
 * the player's riding flag.
 */
using UnityEngine;

public class BuffaloBrickCollection : MonoBehaviour {

	/// <summary>
	/// Brick coins are collected only while riding.
	/// </summary>
	public void OnTriggerEnter (Collider other)
	{
            if (PlayerController.instance.isPlayerRidingBuffalo)
            {
                if (other.tag == Constants.BRICKS_TAG)
                {
                    Debug.Log("buffalobrickcollection");
                    PlayerController.instance.CollectCoin(other.gameObject);
                }
            }
    }

}

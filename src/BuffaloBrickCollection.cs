using UnityEngine;

public class BuffaloBrickCollection : MonoBehaviour {

	/// <summary>
	/// Brick coins are collected only while riding; any obstacle tag ends the ride.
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

        // Contains matches any tag with "obs" or "danger" in it, ridden or not.
        if (other.tag.Contains("obs") || other.tag.Contains("danger"))
        {
            
            PlayerController.instance.GetOffBuffalo();
        }
    }

}

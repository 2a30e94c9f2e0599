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

        // Contains matches any tag with "obs" or "danger" in it. Only a ride ends here: a buffalo
        // without its rider must not call GetOffBuffalo, whose DOKill would stop its DieWithBuffalo charge.
        if (PlayerController.instance.isPlayerRidingBuffalo && (other.tag.Contains("obs") || other.tag.Contains("danger")))
        {
            
            PlayerController.instance.GetOffBuffalo();
        }
    }

}

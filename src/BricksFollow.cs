/*
 * Drags a brick toward the player once startFollow is called, each frame closing in on a point 1
 * unit above and 1 unit behind the player's animated model.
 */
using UnityEngine;

public class BricksFollow : MonoBehaviour {

    public bool followPlayer;
    public static BricksFollow instance;

    void Update()
    {
        if(followPlayer)
        {
            Vector3 followpos = PlayerController.instance.m_Animation.transform.position;
            followpos.y = followpos.y + 1f;

            followpos.z = followpos.z-1f;
            // The step is capped at 100 units per second, so at a deltaTime of 0.02 it moves at
            // most 2 units.
            transform.position = Vector3.MoveTowards(transform.position, followpos, Time.deltaTime * 100);
        }
    }

    public void startFollow() 
    {
        followPlayer = true;
    }
}

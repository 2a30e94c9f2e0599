/*
 * Each frame, moves and turns this object toward a target transform by a fraction of the remaining
 * gap, so the motion slows as it closes in.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform objectToFollow;
    public float MovementSmoothness;
    public float RotationSmoothness;
    public bool canFollow;
    public bool shouldFollowY;
    void Awake()
    {
    }

    void LateUpdate()
    {
        if(objectToFollow == null || !canFollow)
            return;
        // With shouldFollowY off, the object keeps its own height and only x and z track the
        // target.
        if (!shouldFollowY)
        {
            // The lerp factor is deltaTime times smoothness: 0.02 s × 5 = 0.1, which closes 10% of
            // the gap this frame. Factors over 1 are clamped by Lerp, so the object snaps to the
            // target.
            transform.position = Vector3.Lerp(transform.position,
            new Vector3(objectToFollow.position.x, transform.position.y, objectToFollow.position.z),
            Time.deltaTime * MovementSmoothness);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position,
                new Vector3(objectToFollow.position.x, objectToFollow.position.y, objectToFollow.position.z),
                Time.deltaTime * MovementSmoothness);
        }
       transform.rotation = Quaternion.Slerp(transform.rotation,
            objectToFollow.rotation,
            Time.deltaTime * RotationSmoothness);
    }

    
}

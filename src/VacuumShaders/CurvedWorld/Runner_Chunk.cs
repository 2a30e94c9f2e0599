/*
 * Slides a track chunk every frame along the shared move direction at the scene speed, and returns
 * it to the scene manager once it passes z -100.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    //attach this to element to destroy it
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
    public class Runner_Chunk : MonoBehaviour
    {
        void Update()
        {
            // Translate moves in the chunk's local space, because no Space argument is given.
            transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
        }

        void FixedUpdate()
        {
            if (transform.position.z < -100)            
            {
                Runner_SceneManager.get.DestroyChunk(this);   
            }
        }
    }
}

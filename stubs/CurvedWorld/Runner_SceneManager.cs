// Stand-in for Curved World's example Runner_SceneManager (VacuumShaders, asset-store package): the
// scene's shared move direction and speed for Runner_Car and Runner_Chunk, and their removal.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class Runner_SceneManager : MonoBehaviour
    {
        /// <summary>
        /// The manager of the loaded scene, set in Awake.
        /// </summary>
        public static Runner_SceneManager get;

        /// <summary>
        /// The way the world moves past the camera: toward -z.
        /// </summary>
        public static Vector3 moveVector = new Vector3(0f, 0f, -1f);

        /// <summary>
        /// Units a second along moveVector.
        /// </summary>
        public float speed = 10f;

        void Awake()
        {
            get = this;
        }

        public void DestroyCar(Runner_Car car)
        {
            Destroy(car.gameObject);
        }

        public void DestroyChunk(Runner_Chunk chunk)
        {
            Destroy(chunk.gameObject);
        }
    }
}

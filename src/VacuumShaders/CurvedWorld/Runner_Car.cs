/*
 * Places a car at a random spot ahead and moves it each physics step along the shared move
 * direction. Its step is scaled by the scene speed and the car's own random speed. Once the car
 * falls below y -10, it is handed back to the scene manager.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
    public class Runner_Car : MonoBehaviour 
    {
        new Rigidbody rigidBody;

        public float speed = 1;

        void Start()
        {
            rigidBody = GetComponent<Rigidbody>();            

            // x is in -3.5..3.5. The int overload excludes its max, so z is an integer in
            // 140..239.
            transform.position = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), 1, UnityEngine.Random.Range(140, 240));
            speed = UnityEngine.Random.Range(2f, 6f);
        }
        

        void FixedUpdate()
        {
            // In FixedUpdate, Time.deltaTime is the fixed step. For example, scene speed 10, own
            // speed 3 and step 0.02 move the car by 0.6 × moveVector per step.
            rigidBody.MovePosition(transform.position + Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime * speed);

            if(transform.position.y < -10)
            { 
                Runner_SceneManager.get.DestroyCar(this);
            }
        }
    }
}

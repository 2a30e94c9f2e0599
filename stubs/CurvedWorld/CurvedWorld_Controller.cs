// Stand-in for Curved World's CurvedWorld_Controller (VacuumShaders, asset-store package): in Unity
// it feeds the bend to the curved-world shaders; here it only holds the bend values.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        /// <summary>
        /// Bend around each axis; negative X sinks the world ahead, positive lifts it.
        /// </summary>
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Y;
        public float _V_CW_Bend_Z;

        /// <summary>
        /// The bend as (X, Y, Z).
        /// </summary>
        public Vector3 GetBend()
        {
            return new Vector3(_V_CW_Bend_X, _V_CW_Bend_Y, _V_CW_Bend_Z);
        }

        public void SetBend(Vector3 bend)
        {
            _V_CW_Bend_X = bend.x;
            _V_CW_Bend_Y = bend.y;
            _V_CW_Bend_Z = bend.z;
        }
    }
}

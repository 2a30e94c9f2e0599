/*
 * Forces the main camera's field of view to 60 every frame, overriding other changes.
 */
using UnityEngine;

public class CameraFeildOfView : MonoBehaviour
{
    private float m_FieldOfView;

    void Start()
    { 
        m_FieldOfView = 60.0f;
    }


    void Update()
    {
        Camera.main.fieldOfView = this.m_FieldOfView;
    }
}

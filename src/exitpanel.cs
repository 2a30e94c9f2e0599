/*
 * A MonoBehaviour whose Start method has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class exitpanel : MonoBehaviour
{
    private void Start()
    {
        
    }
}

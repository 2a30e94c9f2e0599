using UnityEngine;
 
public class ShakeOnTrigger : MonoBehaviour
{
    EZCameraShake.CameraShakeInstance _shakeInstance;

    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 15f, 2f);
        // The shake starts silent and only builds while the player is inside the trigger; it is
        // kept while silent, so that it can fade in again.
        _shakeInstance.StartFadeOut(0f);
        _shakeInstance.DeleteOnInactive = false;
    }
 
    void OnTriggerEnter(Collider c)
    {
        if(c.CompareTag("Player"))
        {
            // Fades in over one second, then fades out over three seconds after exit.
            _shakeInstance.StartFadeIn(1f);
        }
    }
 
    void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeOut(3f);
        }
    }
}

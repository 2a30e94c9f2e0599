/*
 * Runs one endless camera shake scaled by closeness to Player, full at zero distance and none at
 * Distance; for example, distance 5 with Distance 10 gives 0.5.
 */
using UnityEngine;

public class ShakeByDistance : MonoBehaviour
{
    public GameObject Player;
    EZCameraShake.CameraShakeInstance _shakeInstance;

    public float Distance = 10f;

    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 14f, 0f);
    }

    private void Update()
    {
        var distance = Vector3.Distance(Player.transform.position, transform.position);
        _shakeInstance.ScaleMagnitude = 1f - Mathf.Clamp01(distance / Distance);
    }
}

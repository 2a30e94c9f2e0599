/*
 * Each time the object is enabled, adds a random 0 to 360 degree turn about every flagged axis on
 * top of the current local rotation.
 */
using UnityEngine;
public class randomParticleRotation : MonoBehaviour {
	public bool x,y,z;
	void OnEnable () {
		if(x==true)
		{
			this.transform.localEulerAngles = this.transform.localEulerAngles + new Vector3(Random.value * 360f, 0, 0);
		}
		if(y==true)
		{
			this.transform.localEulerAngles = this.transform.localEulerAngles + new Vector3(0, Random.value * 360f, 0);
		}
		if(z==true)
		{
			this.transform.localEulerAngles = this.transform.localEulerAngles + new Vector3(0, 0, Random.value * 360f);
		}
	}
}

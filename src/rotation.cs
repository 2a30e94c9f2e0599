using UnityEngine;

public class rotation : MonoBehaviour {
	public float xRotation, yRotation, zRotation;
	void Start () {
		// 0.0167 s is about 60 calls per second. The angles are added once per call, not scaled by
		// frame time.
		InvokeRepeating("rotate",0f,0.0167f);
	}
	/// <summary>
	/// Start runs only once, so after a disable the spin comes back only through clickOn.
	/// </summary>
	void OnDisable ()
	{
		CancelInvoke ();
	}
	public void clickOn ()
	{
		// One schedule at a time, so a second press does not spin it faster.
		CancelInvoke ();
		InvokeRepeating("rotate",0f,0.0167f);
	}
	public void clickOff ()
	{
		CancelInvoke ();
	}
	void rotate ()
	{
		this.transform.localEulerAngles =this.transform.localEulerAngles+new Vector3 (xRotation,yRotation,zRotation);
	}
}

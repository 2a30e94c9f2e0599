using UnityEngine;
using UnityEngine.UI;

public class coinmsg : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
}

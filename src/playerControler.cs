using UnityEngine;

/// <summary>
/// Keeps a static reference to the last instance whose Start has run.
/// </summary>
public class playerControler : MonoBehaviour {

	bool isShooting;
	public GameObject bullet;
	public Transform bulletpos;
	public Transform targetTransform;
	public static playerControler ins;
	// Use this for initialization
	void Start () {
	ins = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

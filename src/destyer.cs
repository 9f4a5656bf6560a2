using UnityEngine;

/// <summary>
/// Hides its parent object when it enters a trigger tagged reached1.
/// </summary>
public class destyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.tag == "reached1") {
			transform.parent.gameObject.SetActive (false);
		}
	}
}

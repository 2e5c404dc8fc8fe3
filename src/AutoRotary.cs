using UnityEngine;

public class AutoRotary : MonoBehaviour {

	/// <summary>
	/// Rotation in degrees per second around each local axis; multiplied by deltaTime to keep speed
	/// steady whatever the frame rate.
	/// </summary>
	public Vector3 vector;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//控制转速
		transform.Rotate(vector*Time.deltaTime,Space.Self);
	}
}

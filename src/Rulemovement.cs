/*
 * Bounces the object from its start position along x and y.
 */
using UnityEngine;

public class Rulemovement : MonoBehaviour {
	//初始位置
	private Vector3 oldPosition;
	/// <summary>
	/// Offsets run from 0 to length only; a speed of 1 and a length of 1 give one round trip every
	/// 2 seconds.
	/// </summary>
	public float x_length=1.0f;
	public float x_speed=1.0f;
	public float y_length=1.0f;
	public float y_speed=1.0f;
	void Start () {
		//保存初始位置      
		oldPosition=transform.position;
	}
	
	void Update () {
		//获取x方向的偏移量
		float x=Mathf.PingPong(Time.time*x_speed,x_length);
		//获取y方向的偏移量
		float y=Mathf.PingPong(Time.time*y_speed,y_length); 
		//设置自身位置
		transform.position=oldPosition+new Vector3 (x,y,0);
	}
}

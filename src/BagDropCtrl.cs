/*
 * Fires the root's "action" trigger and tweens the root from the local origin to a random
 * horizontal offset of up to one unit on each axis.
 */
using UnityEngine;

public class BagDropCtrl : MonoBehaviour {

	public void DropSelf()
	{
		transform.Find("root").GetComponent<Animator>().SetTrigger("action");
		TweenPosition pos = transform.Find("root").GetComponent<TweenPosition>();
		pos.ResetToBeginning();
		pos.from=Vector3.zero;
		pos.to = new Vector3(Random.Range(-1f,1f), 0, Random.Range(-1f,1f));
		pos.PlayForward();
	}


    
}

/*
 * Sets the "move" flag on the child "root" Animator as soon as the object wakes.
 */
using UnityEngine;

public class AnimeZombieCtrl : MonoBehaviour {

	void Awake() {
		transform.Find("root").GetComponent<Animator>().SetBool("move",true);
	}

}

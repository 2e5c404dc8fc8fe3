/*
 * After Start, a coroutine waits delayTime seconds, 1 by default, and then activates the Hide
 * object, which must be assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoActive : MonoBehaviour {

    public GameObject Hide;
    public float delayTime = 1;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(hide());
	}
    IEnumerator hide()
    {
        yield return new WaitForSeconds(delayTime);
        Hide.SetActive(true);
    }
}

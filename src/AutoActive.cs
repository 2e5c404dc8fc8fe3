using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoActive : MonoBehaviour {

    public GameObject Hide;
    public float a = 1;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(hide());
	}
    IEnumerator hide()
    {
        yield return new WaitForSeconds(a);
        Hide.SetActive(true);
    }
}

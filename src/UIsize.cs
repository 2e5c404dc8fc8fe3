/*
 * Grows this object's UIPanel as a square from StartSize toward EndSize, one step each frame, and
 * stops once the size passes EndSize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIsize : MonoBehaviour {

    private float currentSize;
    
    public GameObject Size;
	// Use this for initialization
	void Start ()
    {
        currentSize = StartSize;
        StartCoroutine(size());
	}
    public float Time = 1f;
    public float StartSize = 10;
    public float EndSize = 600;
    private IEnumerator size()
    {
        while (currentSize<= EndSize)
        {
            GetComponent<UIPanel>().SetRect(0, 0, currentSize, currentSize);
            // The step assumes 60 frames a second. EndSize 600 and Time 1 give 10 per frame, which
            // takes one second only at 60 fps.
            currentSize += EndSize / (Time * 60);
            yield return new WaitForEndOfFrame();
        }
    }

}

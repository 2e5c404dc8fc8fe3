using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
    public float delayTime;

	void Start () {
        // delayTime is read once here, so changing it after Start has no effect.
        Destroy(gameObject, delayTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

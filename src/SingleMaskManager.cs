/*
 * Keeps the last-awoken instance in a static field and turns a serialized mask object on and off
 * through Show and Hide.
 */
using UnityEngine;

public class SingleMaskManager : MonoBehaviour {

    [SerializeField]
    private GameObject _mask;

    private static SingleMaskManager _instance;
    public static SingleMaskManager ShareInstance { get { return _instance; } }
    
    void Awake() {
        _instance = this;

    }

    public void Show() {
        _mask.SetActive (true);
    }

    public void Hide() {
        _mask.SetActive (false);
    }
}

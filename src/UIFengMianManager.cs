/*
 * Tilts _obj by the device accelerometer while it is active. Acceleration x drives the y rotation
 * and acceleration y drives the x rotation. Each is scaled by 20 and clamped to ±6 degrees, so 0.5
 * becomes 6. The rotation then eases toward that target at a rate of deltaTime times 5.
 */
using UnityEngine;

public class UIFengMianManager : MonoBehaviour
{
    public static UIFengMianManager _instance;

    [SerializeField]
    GameObject _obj;


    float _maxX = 6;
    float _minX = -6;
    float _maxY = 6;
    float _minY = -6;

    private void Awake()
    {
        _instance = this;
    }

    private void Update()
    {
        if (_obj.activeSelf)
        {
            float yy = Input.acceleration.x * 20;
            float xx = Input.acceleration.y * 20;

            if (yy > _maxY)
                yy = _maxY;
            if (yy < _minY)
                yy = _minY;
            if (xx > _maxX)
                xx = _maxX;
            if (xx < _minX)
                xx = _minX;
            _obj.transform.localRotation = Quaternion.Lerp(_obj.transform.localRotation, Quaternion.Euler(xx, yy, 0), Time.deltaTime * 5);
        }
    }

    public void HideSelf()
    {
        _obj.SetActive(false);
    }
}

/*
 * Draws a touch trail. Each press replaces any existing trail with a new prefab instance under the
 * trail root. While held, the trail follows the pointer through the second camera and its first
 * child is rotated toward the previous point. Releasing destroys it. lastPos uses Vector3.zero as
 * an unset marker and is never reset between presses.
 */
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    GameObject trail;
    Vector3 lastPos = Vector3.zero;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (trail != null)
            {
                Destroy(trail);
                trail = null;
            }
            trail = NGUITools.AddChild(GameManager.ShareInstance.MTrailRoot, Resources.Load<GameObject>("UI/MainGame/Trail"));
        }
        if (Input.GetMouseButton(0))
        {
            if (trail == null)
            {
                return;
            }
            Vector3 worldPos = Camera.allCameras[1].ScreenToWorldPoint(Input.mousePosition);
            trail.transform.localPosition = worldPos;
            if (lastPos == Vector3.zero)
            {
                lastPos = trail.transform.localPosition;
            }
            else
            {
                // When the angle is NaN, neither the rotation nor lastPos is updated for this
                // frame.
                if (!float.IsNaN(Tools.CalcBetweenTwoObjects(trail.transform.localPosition, lastPos)))
                {
                    trail.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, Tools.CalcBetweenTwoObjects(trail.transform.localPosition, lastPos));
                    lastPos = trail.transform.localPosition;
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            Destroy(trail);
            trail = null;
        }
    }
}

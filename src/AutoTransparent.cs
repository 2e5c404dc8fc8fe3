/*
 * Start reads the tint colour of the first child MeshRenderer's material and waits delayTime.
 * Update then lowers alpha each frame, keeping the original RGB, and destroys this object once
 * alpha reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoTransparent : MonoBehaviour {

    Material material;

    public float delayTime;

    bool isOK;

    Color originalColor;

    public float alpha = 1;

    public float speed = 1;

    IEnumerator Start()
    {
        material = GetComponentInChildren<MeshRenderer>().material;
        originalColor = material.GetColor("_TintColor");
        // The inspector alpha is overwritten here, so the fade always starts from the material's
        // own alpha.
        alpha = originalColor.a;
        yield return new WaitForSeconds(delayTime);
        isOK = true;
    }

    void Update()
    {
        if(isOK)
        {
            if(alpha > 0)
            {
                alpha = alpha - Time.deltaTime * speed; 
            }
            else
            {
                Destroy(gameObject);
            }

            material.SetColor("_TintColor", new Color(originalColor.r, originalColor.g, originalColor.b, alpha));
        }
    }
}

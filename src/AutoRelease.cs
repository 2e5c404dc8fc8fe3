/*
 * Fades this object's material tint alpha after a delay and then destroys the parent object. Start
 * caches the renderer, waits delayTime and sets isOK, which gates Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoRelease : MonoBehaviour {

    MeshRenderer render;

    public float delayTime;

    bool isOK;

    public float alpha = 1;

    [Range(0,5)]
    public float speed = 1;

    IEnumerator Start()
    {
        render = GetComponent<MeshRenderer>();
        yield return new WaitForSeconds(delayTime);
        isOK = true;
    }

    void Update()
    {
        if(isOK)
        {
            if(alpha > 0)
            {
                // With alpha 1 and speed 1 the fade lasts about one second. At speed 0 alpha never
                // falls, so nothing is destroyed.
                alpha = alpha - Time.deltaTime * speed;
            }
            else
            {
                Destroy(transform.parent.gameObject);
            }
            
            ChangeColor();
        }
    }

    private void ChangeColor()
    {
        render.material.SetColor("_TintColor", new Color(render.material.GetColor("_TintColor").r, render.material.GetColor("_TintColor").g, render.material.GetColor("_TintColor").b, alpha));
    }
}

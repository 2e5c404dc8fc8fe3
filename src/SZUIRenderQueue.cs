using UnityEngine;

/// <summary>
/// UIRender渲染队列 类似unity UGUI中的RenderQueue
/// </summary>
[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour
{
    public bool runOnlyOnce = false;
    public int renderQueue = 3000;
    private Renderer render;

    // Use this for initialization
    void Start()
    {
        render = this.GetComponent<Renderer>();
        // Runs Update once from Start, so the queue is set before the first frame.
        Update();
    }

	// Update is called once per frame
	void Update ()
    {
        if (render != null && render.sharedMaterial != null) 
        {
            // Setting sharedMaterial changes the queue for every renderer that uses this material.
            render.sharedMaterial.renderQueue = renderQueue;
        }
        // In edit mode this keeps running every frame, even when runOnlyOnce is set.
        if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        }
    }
}

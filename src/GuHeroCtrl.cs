/*
 * Moves the object and all its descendants onto one layer, and fires the root Animator's "attack"
 * trigger on request.
 */
using UnityEngine;

public class GuHeroCtrl : MonoBehaviour {

	public void SetLayer(int layer)
	{
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		for (int i=0;i<transforms.Length;i++)
			transforms[i].gameObject.layer = layer;
	}
	public void PlayAttackAnime()
	{
		transform.Find("root").GetComponent<Animator>().SetTrigger("attack");
	}

}

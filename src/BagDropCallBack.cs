/*
 * OverAnime waits one second, then fires the "revive" trigger, plays the UI icon animation and
 * returns the parent object to the bag pool.
 */
using UnityEngine;
using System.Collections;

public class BagDropCallBack : MonoBehaviour {

	public void OverAnime() {
        StartCoroutine(WaitDes(1f));
	}

    IEnumerator WaitDes(float time) {
        yield return new WaitForSeconds(time);
        GetComponent<Animator>().SetTrigger("revive");
        MainGameUIManager.ShareInstance.CanIconAnim();
        GameObjectPool.ShareInstance.Destory(Pool_Type_Enum.E_Bag,transform.parent.gameObject);
    }
}

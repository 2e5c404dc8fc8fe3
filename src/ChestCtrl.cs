/*
 * DropChest fires the "open" trigger. When AnimationIsOver is called, it waits one second, fires
 * "close", plays the equip icon UI animation and returns the chest to its pool.
 */
using UnityEngine;
using System.Collections;

public class ChestCtrl : MonoBehaviour {
	
	public void DropChest() {
        GetComponent<Animator>().SetTrigger("open");
	}

	public void AnimationIsOver() {
        StartCoroutine(WaitDestroy(1f));
	}

    IEnumerator WaitDestroy(float time) {
        yield return new WaitForSeconds(time);
        GetComponent<Animator>().SetTrigger("close");
        MainGameUIManager.ShareInstance.EquipIconAnim();
        GameObjectPool.ShareInstance.Destory(Pool_Type_Enum.E_Chest, gameObject);
    }
}

/*
 * When a drop animation ends, StopAnime stops the Animator and starts a coroutine. After two
 * seconds it shrinks the parent from full size to zero over 0.2 seconds using curve ac, then asks
 * the main UI to play its equip icon animation.
 */
using UnityEngine;
using System.Collections;

public class WeaponDropCallBack : MonoBehaviour {

    public AnimationCurve ac;

    public void StopAnime()
    {
        GetComponent<Animator>().Stop();
        MoveToUI();
    }
    private void MoveToUI()
    {
        StartCoroutine(MoveToUIYield());
    }
    public IEnumerator MoveToUIYield() {
        yield return new WaitForSeconds(2.0f);
        TweenScale scale = UITweener.Begin<TweenScale>(this.transform.parent.gameObject, 0.2f, 0f);
        scale.from = Vector3.one;
        scale.to = Vector3.zero;
        scale.animationCurve = this.ac;
        scale.SetOnFinished(new EventDelegate(() =>
        {
            MainGameUIManager.ShareInstance.EquipIconAnim();
        }));  
    }
}

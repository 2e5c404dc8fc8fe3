/*
 * Animates a chest in the 3D effect layer that flies in, drifts to random points a set number of
 * times, then flies off and destroys itself unless it is clicked first. Update runs a small state
 * machine: each move method starts a TweenPosition and parks the state in Waiting. The tween's
 * finish callback then moves it to Reseting, whose coroutine removes the tween, waits one second
 * and enters nextSpriteGiftActionState. A click that hits a Chest collider triggers the open
 * animation, and OpenSpriteGiftCallBack shows the reward popup. The static isExist is true from
 * fly-in until the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class SpriteGift : MonoBehaviour {

	public enum SpriteGiftActionState {
		Nothing				=		0,			//什么都没在做
		FlyIn				=		1,			//飞近
		Flying				=		2,			//飞行
		FlyOut				=		3,			//飞远
		Reseting			=		4,			//重置动画
		Waiting				=		5			//等待
	}

	[SerializeField]
	private SpriteGiftActionState curSpriteGiftActionState;
	/// <summary>
	/// The state that Reseting hands over to after its one-second pause.
	/// </summary>
	private SpriteGiftActionState nextSpriteGiftActionState;
	[SerializeField]
	private Animator animator;
	/// <summary>
	/// Number of random drifts before FlyOut; the serialized default is 5.
	/// </summary>
	[SerializeField]
	private int flyTrailCount = 5;

	public static bool isExist = false;


	public static GameObject ShowSpriteGift() {
		GameObject obj = NGUITools.AddChild(GameManager.ShareInstance.MEffectRoot3D, Resources.Load<GameObject>("UI/MainGame/Sprite'sGift"));
		obj.name = "Sprite'sGift";
		
		obj.transform.localPosition = new Vector3(-2.5f, -4.25f, 12.5f);
		obj.transform.localEulerAngles = Vector3.up * 180;
		
		SpriteGift spriteGift = obj.GetComponent<SpriteGift>();
		
		spriteGift.curSpriteGiftActionState = SpriteGiftActionState.FlyIn;
		
		return obj;
	}

	void Update() {

		// Waiting and Nothing do nothing here; the state only moves on through tween callbacks or
		// the Reseting coroutine.
		switch (curSpriteGiftActionState) {
		case SpriteGiftActionState.FlyIn :
			FlyIn();
			break;
		case SpriteGiftActionState.Flying :
			Flying();
			break;
		case SpriteGiftActionState.FlyOut :
			FlyOut();
			break;
		case SpriteGiftActionState.Reseting :
			// Reseting sets Waiting before its first yield, and that part runs inside
			// StartCoroutine, so the coroutine starts once rather than every frame.
			StartCoroutine(Reseting());
			break;
		}

		ClickSpriteGift();
	}

	/// <summary>
	/// Flys in.
	/// </summary>
	private void FlyIn() {
		isExist = true;
		
		curSpriteGiftActionState = SpriteGiftActionState.Waiting;
		
		TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(gameObject, 1.5f);
		
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.to = new Vector3(Random.Range(-0.75f, 0.75f), Random.Range(-4.25f, -5.25f), 12.5f);
		
		// Clears any callbacks a reused tween component may still carry, so the finish handler
		// runs only once.
		tweenPosition.onFinished.Clear();
		
		tweenPosition.AddOnFinished(
			new EventDelegate(delegate() {
				curSpriteGiftActionState = SpriteGiftActionState.Reseting;
				nextSpriteGiftActionState = SpriteGiftActionState.Flying;
			})
		);
	}

	private void Flying() {
		// With the default of 5, five drifts run, each finish decrementing the count, and the
		// sixth call switches to FlyOut.
		if (flyTrailCount == 0) {
			curSpriteGiftActionState = SpriteGiftActionState.FlyOut;
			return;
		}
		
		curSpriteGiftActionState = SpriteGiftActionState.Waiting;
		
		TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(gameObject, 2.5f);
		
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.to = new Vector3(Random.Range(-0.75f, 0.75f), Random.Range(-4.25f, -5.25f), 12.5f);
		
		tweenPosition.onFinished.Clear();
		
		tweenPosition.AddOnFinished(
			new EventDelegate(delegate() {
				flyTrailCount--;
				curSpriteGiftActionState = SpriteGiftActionState.Reseting;
				nextSpriteGiftActionState = SpriteGiftActionState.Flying;
			})
		);
	}

	private void FlyOut() {
		curSpriteGiftActionState = SpriteGiftActionState.Waiting;
		
		TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(gameObject, 1.5f);
		
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.to = new Vector3(2.5f, -4.25f, 12.5f);
		
		tweenPosition.duration = 1.5f;
		
		tweenPosition.AddOnFinished(
			new EventDelegate(delegate() {
			isExist = false;
			Destroy(gameObject);
			})
		);
	}

	private IEnumerator Reseting()
	{
		curSpriteGiftActionState = SpriteGiftActionState.Waiting;
		
		TweenPosition pos = GetComponent<TweenPosition>();
		
		if (pos != null)
		{
			// Removing the finished tween lets the next move start from the current position with
			// a fresh component.
			Destroy(pos);
		}
		
		yield return new WaitForSeconds(1);
		curSpriteGiftActionState = nextSpriteGiftActionState;
	}

	private void ClickSpriteGift() {
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			// Only colliders on the Chest layer are tested, and the hit must also carry the Chest
			// tag.
			LayerMask mask = 1 << LayerMask.NameToLayer("Chest");
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, mask.value))
			{
				if (hit.collider != null && hit.collider.tag.Equals("Chest")) {
					OpenSpriteGift();
				}
			}
		}
	}

	private void OpenSpriteGift() {
		TweenPosition tp = this.GetComponent<TweenPosition>();
		if (tp != null) {
			Destroy(tp);
		}
		// Setting the follow-up state to Waiting makes a pending Reseting pause end without
		// starting another flight while the open animation plays.
		nextSpriteGiftActionState = SpriteGiftActionState.Waiting;
		
		animator.SetTrigger("open");
	}
	
	public void OpenSpriteGiftCallBack() {
		SpriteGiftPopup.ShowSpriteGiftPopup();
		isExist = false;
		Destroy(gameObject);
	}

	void OnDestroy() {
		// Clears the flag on any destruction, not only through the two explicit Destroy paths.
		isExist = false;
	}
}

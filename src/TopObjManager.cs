/*
 * Animates a level badge through four display slots, with one Move method for each step. Each step
 * resets its tweens and then plays them from explicit start values. The step from slot 4 to 3
 * fades in from 0.3 alpha and grows from 0.3 to 0.8 scale. The step from 3 to 2 grows to full
 * size, and the step from 2 to 1 shrinks back to 0.8. The step from 1 to 0 fades and shrinks, and
 * is the only one that destroys the badge when its position tween finishes. SetLevelValue picks
 * one of 20 background sprites in a cycle.
 */
using UnityEngine;

public class TopObjManager : MonoBehaviour
{
    UISprite _bg;
    UILabel _levelNum;
    TweenPosition _tweenPosition;
    TweenScale _tweenScale;
    TweenAlpha _tweenAlpha;
    UIWidget _widget;

    void Awake()
    {
        // The child objects "bg2" and "levelnum" must exist, or this lookup fails before any Move
        // method can run.
        _bg = transform.Find("bg2").GetComponent<UISprite>();
        _levelNum = transform.Find("levelnum").GetComponent<UILabel>();
        _tweenPosition = GetComponent<TweenPosition>();
        _tweenScale = GetComponent<TweenScale>();
        _tweenAlpha = GetComponent<TweenAlpha>();
        _widget = GetComponent<UIWidget>();
    }

    public void Move1To0(Vector3 from, Vector3 to)
    {
        _widget.alpha = 1;
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenPosition.ResetToBeginning();
        // SetOnFinished replaces any earlier callback, so once this step finishes its position
        // tween, the badge destroys itself.
        _tweenPosition.SetOnFinished(new EventDelegate(DestorySelf));
        _tweenPosition.from = from;
        _tweenPosition.to = to;
        _tweenPosition.PlayForward();
        _tweenAlpha.ResetToBeginning();
        _tweenAlpha.from = 1;
        _tweenAlpha.to = 0.3f;
        _tweenAlpha.PlayForward();
        _tweenScale.ResetToBeginning();
        _tweenScale.from = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenScale.to = new Vector3(0.3f, 0.3f, 0.3f);
        _tweenScale.PlayForward();
    }

    public void Move2To1(Vector3 from, Vector3 to)
    {
        _widget.alpha = 1;
        transform.localScale = new Vector3(1, 1, 1);
        _tweenPosition.ResetToBeginning();
        _tweenPosition.from = from;
        _tweenPosition.to = to;
        _tweenPosition.PlayForward();
        _tweenScale.ResetToBeginning();
        _tweenScale.from = new Vector3(1, 1, 1);
        _tweenScale.to = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenScale.PlayForward();
    }

    public void Move3To2(Vector3 from, Vector3 to)
    {
        _widget.alpha = 1;
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenPosition.ResetToBeginning();
        _tweenPosition.from = from;
        _tweenPosition.to = to;
        _tweenPosition.PlayForward();
        _tweenScale.ResetToBeginning();
        _tweenScale.from = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenScale.to = new Vector3(1, 1, 1);
        _tweenScale.PlayForward();
    }

    public void Move4To3(Vector3 from, Vector3 to)
    {
        // Alpha and scale are set to their start values before playing, so no earlier state is
        // carried into the tween.
        _widget.alpha = 0.3f;
        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        _tweenPosition.ResetToBeginning();
        _tweenPosition.from = from;
        _tweenPosition.to = to;
        _tweenPosition.PlayForward();
        _tweenAlpha.ResetToBeginning();
        _tweenAlpha.from = 0.3f;
        _tweenAlpha.to = 1;
        _tweenAlpha.PlayForward();
        _tweenScale.ResetToBeginning();
        _tweenScale.from = new Vector3(0.3f, 0.3f, 0.3f);
        _tweenScale.to = new Vector3(0.8f, 0.8f, 0.8f);
        _tweenScale.PlayForward();
    }

    void DestorySelf()
    {
        Destroy(gameObject);
    }

    public void SetLevelValue(int gateLevel)
    {
        _levelNum.text = gateLevel.ToString();
        // Levels cycle through sprites 1–20: level 20 uses 20, and level 21 wraps to 1. Level 0
        // gives a C# remainder of −1, which selects "background_0".
        int index = (gateLevel - 1) % 20 + 1;
        _bg.spriteName = "background_" + index;
    }

    public void SetColorValue(Color32 color)
    {
        _bg.color = color;
    }
}

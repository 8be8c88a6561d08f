/*
 * Plays elastic scale tweens on this bar. The bar grows to height 57 in 0.3 s, or shrinks to
 * height 0 in 0.2 s and is then destroyed. Each tween is built from action components on a helper
 * GameObject, and destroying that object stops the tween.
 */
using UnityEngine;

public class BarAnimation : MonoBehaviour
{
    public static BarAnimation barAnimation;
    private GameObject mAnimationObject = null;

    // Use this for initialization
    void Start()
    {
        barAnimation = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ExitAnimation()
    {
        // Any tween still running is removed first, so two tweens never drive the scale at the
        // same time.
        StopActions();
        mAnimationObject = new GameObject();
        mAnimationObject.name = "Trial animation";
        Vector3 scale = transform.localScale;
        CScaleTo scaleTo = (CScaleTo)mAnimationObject.AddComponent(typeof(CScaleTo));
        // Only y changes; x keeps its current value and z is not passed.
        scaleTo.actionWith(gameObject, new Vector2(scale.x, 0), 0.2f);
        CEaseElastic easeElastic = (CEaseElastic)mAnimationObject.AddComponent(typeof(CEaseElastic));
        easeElastic.actionWithAction(scaleTo, EaseType.EaseInOut);
        CCallFunc callBackfun = (CCallFunc)mAnimationObject.AddComponent(typeof(CCallFunc));
        // The sequence runs the eased scale and then this callback, which deletes the helper and
        // the bar itself.
        callBackfun.actionWithCallBack(new CCallFunc.CallBack(StopActionsAndDestroy));
        CSequence sequence = (CSequence)mAnimationObject.AddComponent(typeof(CSequence));
        sequence.actionWithActions(easeElastic, callBackfun);
        sequence.runAction();
    }

    public void EntryAnimation()
    {
        StopActions();
        mAnimationObject = new GameObject();
        mAnimationObject.name = "Trial animation";
        Vector3 scale = transform.localScale;
        CScaleTo scaleTo = (CScaleTo)mAnimationObject.AddComponent(typeof(CScaleTo));
        scaleTo.actionWith(gameObject, new Vector2(scale.x, 57), 0.3f);
        CEaseElastic easeElastic = (CEaseElastic)mAnimationObject.AddComponent(typeof(CEaseElastic));
        easeElastic.actionWithAction(scaleTo, EaseType.EaseInOut);
        CCallFunc callBackfun = (CCallFunc)mAnimationObject.AddComponent(typeof(CCallFunc));
        // After the entry tween, only the helper object is removed and the bar stays.
        callBackfun.actionWithCallBack(new CCallFunc.CallBack(StopActions));
        CSequence sequence = (CSequence)mAnimationObject.AddComponent(typeof(CSequence));
        sequence.actionWithActions(easeElastic, callBackfun);
        sequence.runAction();
    }


    void StopActions()
    {
        if (mAnimationObject != null)
        {
            Destroy(mAnimationObject);
            mAnimationObject = null;
        }
    }

    /// <summary>
    /// The helper is destroyed before the bar, so no action keeps a reference to the bar's scale.
    /// </summary>
    void StopActionsAndDestroy()
    {
        if (mAnimationObject != null)
        {
            Destroy(mAnimationObject);
            mAnimationObject = null;
        }
        Destroy(gameObject);
    }
}

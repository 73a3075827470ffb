/*
 * Plays a chain of behaviours on its GameObject. performWithModel dispatches on the model type to
 * a translate, rotate or wait handler, and each handler ends by calling behaviourComplete, which
 * starts the linked nextBehaviour. Moves run as LeanTween tweens and waits as Invoke, so OnDestroy
 * cancels both to stop the chain.
 */
using UnityEngine;

public class ItemBehaviour : MonoBehaviour {
    /// <summary>
    /// Captured when a behaviour starts, so the follower is taken from the model that is running.
    /// </summary>
    private BehaviourModel nextBehaviour;
    private BehaviourModel currentBehaviour;

    /// <summary>
    /// Offset from the rotation centre when a rotation starts; updateRotation reads it on every
    /// tween step.
    /// </summary>
    private Vector3 startPos;

    void OnDestroy() {
        CancelInvoke("behaviourComplete");
        LeanTween.cancel(gameObject);
    }

    public void performWithModel(BehaviourModel model) {
        nextBehaviour = model.nextBehaviour;
        currentBehaviour = model;

        // A type other than translate, rotate or wait starts nothing, so the chain stops there.
        if (model.type == BehaviourType.translate) {
            handleTranslateBehaviour();
        } else if (model.type == BehaviourType.rotate) {
            handleRotateBehaviour();
        } else if (model.type == BehaviourType.wait) {
            handleWaitBehaviour();
        }
    }

    private void behaviourComplete() {
        if (nextBehaviour != null) {
            performWithModel(nextBehaviour);
        }
    }

    void handleTranslateBehaviour() {
        TranslateBehaviourModel model = currentBehaviour as TranslateBehaviourModel;

        // destinationPosition is an offset from the current spot. For example, at (1, 2) with
        // offset (3, 0) the item moves to (4, 2).
        Vector2 destination = new Vector2(
            transform.localPosition.x + model.destinationPosition.x,
            transform.localPosition.y + model.destinationPosition.y
        );
        
        LeanTweenType type = model.shouldEase ? LeanTweenType.easeOutSine : LeanTweenType.linear;

        LeanTween.moveLocal(gameObject, destination, model.duration).setEase(type).setOnComplete(behaviourComplete);
    }

    void handleRotateBehaviour() {
        RotateBehaviourModel model = currentBehaviour as RotateBehaviourModel;
        
        // Gives the starting angle around the centre. For example, an offset of (0, 2) gives
        // atan2(2, 0) = π/2.
        startPos = transform.localPosition - (Vector3)model.centerOfRotation;
        
        float startRot = Mathf.Atan2(startPos.y, startPos.x);
        float endRot = model.angle * Mathf.Deg2Rad;

        LeanTweenType type = model.shouldEase ? LeanTweenType.easeOutSine : LeanTweenType.linear;

        // The tween runs from the start angle to the start plus model.angle, so the angle is
        // relative: 90 degrees from π/2 ends at π.
        LeanTween.value(gameObject, updateRotation, startRot, endRot + startRot, model.duration).setEase(type).setOnComplete(behaviourComplete);
    }

    void handleWaitBehaviour() {
        WaitBehaviourModel model = currentBehaviour as WaitBehaviourModel;

        Invoke("behaviourComplete", model.duration);
    }

    void updateRotation(float rad) {
        RotateBehaviourModel model = currentBehaviour as RotateBehaviourModel;
        
        // The radius stays at the starting distance from the centre for the whole rotation.
        float x = startPos.magnitude * Mathf.Cos(rad);
        float y = startPos.magnitude * Mathf.Sin(rad);
        
        Vector2 pos = new Vector2(x, y);
        transform.localPosition = model.centerOfRotation + pos;
    }
}

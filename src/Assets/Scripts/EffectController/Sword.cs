using UnityEngine;

public class Sword : MonoBehaviour {

    private bool fromLeft = false;

	// Use this for initialization
	void Start () {
	}

    // Called when a collider on another object enters a trigger collider attached to
    // this object (2D physics only).
    void OnTriggerEnter2D(Collider2D collider)
    {
        BoundingBoxFollower follower1 = gameObject.GetComponent<BoundingBoxFollower>();
        BoundingBoxFollower follower2 = collider.gameObject.GetComponent<BoundingBoxFollower>();
        // Both the sword and the struck object need a BoundingBoxFollower, because the struck
        // object's attachment name decides whether it is a body.
        if (follower1 == null || follower2 == null)
            return;

        // is another body
        if (follower2.CurrentAttachmentName.Contains("Body"))
        {
            // one controlbase
            ControllerBase attacker = gameObject.GetComponentInParent<ControllerBase>();
            Collider2D collider3 = follower1.CurrentCollider;
            // A sword under a ControllerBase is a character's own weapon. Otherwise it belongs to
            // an effect, which supplies its own hurt info and position.
            if (attacker != null)
            {
                ControllerBase behitter = collider.gameObject.GetComponentInParent<ControllerBase>();
                // A hit lands only on a different group, and only while the attacker is in an
                // attack state.
                if ((behitter != null) && attacker.Group != behitter.Group
                    && attacker.isInAtkState())
                {
                    // is in range
                    // is hit area right now
                    if (behitter.isInAtkRange(attacker.GetHurtInfo(), new Vector2()))
                    {
                        // get the hit direction
                        if (attacker.GetPosition().x < behitter.GetPosition().x)
                        {
                            // Equal x counts as a hit from the right; only a strictly smaller
                            // attacker x gives fromLeft.
                            fromLeft = true;
                        }
                        else
                            fromLeft = false;

                        // set the atk info
                        attacker.ComboHurtCount = 0;
                        // be attacked
                        behitter.BeAttacked(attacker.GetHurtInfo(), GetPointOfContact(collider3, collider), fromLeft);
                    }
                }
            }
            else
            {
                // ibt controlbase
                EffectController ctrl = gameObject.GetComponentInParent<EffectController>();
                if (ctrl != null)
                {
                    // one controlbase
                    ControllerBase behitter = collider.gameObject.GetComponentInParent<ControllerBase>();
                    // Effect hits skip dead targets and compare groups against the effect's owning
                    // controller.
                    if ((behitter != null) && !behitter.isDie
                        && ctrl.Ctrl.Group != behitter.Group)
                    {
                        // is in range
                        // is hit area right now
                        if (behitter.isInAtkRange(ctrl.GetHurtInfo(), ctrl.GetPosition()))
                        {
                            // get the hit direction
                            if (ctrl.Ctrl.GetPosition().x < behitter.GetPosition().x)
                            {
                                fromLeft = true;
                            }
                            else
                                fromLeft = false;

                            // set the atk info
                            ControllerBase.HurtInfo hurtInfo = ctrl.GetHurtInfo();
                            // the skill 7 down
                            if (follower1.CurrentAttachmentName == "skill7box2")
                                hurtInfo.triggerState = ControllerBase.TriggerState.Down;
                            // The combo count is reset on the owning controller, not on the
                            // effect.
                            ctrl.Ctrl.ComboHurtCount = 0;
                            // be attacked
                            behitter.BeAttacked(hurtInfo, GetPointOfContact(collider3, collider), fromLeft);

                            // bomb the
                            if (ctrl is EffectCtrlArrow)
                                (ctrl as EffectCtrlArrow).DoBomb();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the point of contact.
    /// </summary>
    /// <returns>The point of contact.</returns>
    /// <param name="org">Org.</param>
    /// <param name="des">Des.</param>
    private Vector2 GetPointOfContact(Collider2D org, Collider2D des)
    {
        // The contact point is the centre of the struck collider's bounds, not the actual overlap.
        Bounds bound = des.bounds;
        return new Vector2(bound.center.x, bound.center.y);
    }
}

/*
 * Enemy variant that, outside Group1, keeps a minimum horizontal gap from its target. It steps 6
 * units away when the target is too close and counts the target as in range only between the
 * minimum range and the attack reach. Group1 instances use ControllerEnemy's behaviour unchanged.
 */
using UnityEngine;

public class ControllerEnemyEscape : ControllerEnemy
{
    protected override void Init()
    {
        base.Init();
        // Shrinks the vertical size to a quarter of the width, narrowing the band used by the
        // range checks below.
        VolumeY = VolumeX / 4;
    }

    public override void ChooseAtkPos()
    {
        if (Group == EGroup.Group1)
        {
            base.ChooseAtkPos();
            return;
        }

        // Moves away from a target that is too close: self at x 0, target at x 2 and a minimum
        // range of 3 give a wander x of -6.
        Vector2 vec = GetPosition() - TargetCtrl.GetPosition();
        if (Mathf.Abs(vec.x) < AttrInfo.GetMinRange())
        {
            if (vec.x < 0)
            {
                WanderPos = GetPosition() - new Vector2(6f, 0);
            }
            else
            {
                WanderPos = GetPosition() + new Vector2(6f, 0);
            }

            // The depth from the camera makes ViewportToWorldPoint return the screen edges at the
            // character's plane.
            float z = (transform.position - Camera.main.transform.position).z;
            float left = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, z)).x;
            float right = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, z)).x;
            if (WanderPos.x < left || WanderPos.x > right)
            {
                // A point outside the visible width is replaced by the camera's centre x and a
                // random y between the map bounds.
                WanderPos.x = Camera.main.transform.position.x;
                WanderPos.y = Random.Range(Singleton<GameManager>.Instance.MapBottom, Singleton<GameManager>.Instance.MapTop);
            }
        }
        else
        {
            base.ChooseAtkPos();
        }
    }

    public override bool isWanderInAtkRange()
    {
        if (Group == EGroup.Group1)
        {
            return base.isWanderInAtkRange();
        }

        // The vertical offset must fit within half the combined heights. The horizontal offset
        // must lie between the minimum range and AtkDis plus half the target's width.
        Vector2 vec = WanderPos - TargetCtrl.GetPosition();
        if (Mathf.Abs(vec.y) > (TargetCtrl.VolumeY + VolumeY) / 2)
        {
            return false;
        }

        if (Mathf.Abs(vec.x) > AtkDis + TargetCtrl.VolumeX / 2 || Mathf.Abs(vec.x) < AttrInfo.GetMinRange())
        {
            return false;
        }

        return true;
    }

    public override bool isTargetInAtkRange()
    {
        if (Group == EGroup.Group1)
        {
            return base.isTargetInAtkRange();
        }

        Vector2 vec = GetPosition() - TargetCtrl.GetPosition();
        if (Mathf.Abs(vec.y) > (TargetCtrl.VolumeY + VolumeY) / 2)
        {
            return false;
        }

        if (Mathf.Abs(vec.x) > AtkDis + TargetCtrl.VolumeX / 2 || Mathf.Abs(vec.x) < AttrInfo.GetMinRange())
        {
            return false;
        }

        return true;
    }

    public override float GetInterval()
    {
        if (Group == EGroup.Group1)
        {
            return base.GetInterval();
        }
        if (!isTargetInAtkRange())
        {
            // An interval of 0 while the target is out of range.
            return 0;
        }
        return base.GetInterval();
    }
}

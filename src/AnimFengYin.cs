/*
 * Each frame, when a ControllerBase sits on this object or a parent, draws this renderer one
 * sorting order above that controller's renderer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleSpriteAnimator;

public class AnimFengYin : AnimBase
{

        //销毁
    protected override void DoDespawn()
    {

    }

    void Update()
    {
        ControllerBase role = GetComponentInParent<ControllerBase>();
        if (role != null)
        {
            GetComponent<Renderer>().sortingOrder = role.GetComponent<Renderer>().sortingOrder + 1;
        }
    }
}

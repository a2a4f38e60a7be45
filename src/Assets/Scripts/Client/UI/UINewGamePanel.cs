/*
 * Tutorial overlay that persists across scene loads. Highlighting a transform moves it under the
 * HightLight container above Mask and records its original parent in HightLights. It also spawns a
 * hand-and-label prefab from Hands into Tips. The ClearHightLight overloads put transforms back
 * under their recorded parents and destroy their tips. SetHandMove animates the hand of the most
 * recently spawned tip.
 */
using System.Collections.Generic;
using UnityEngine;
public class UINewGamePanel : MonoBehaviour
{
    public GameObject Mask;
    public Transform HightLight;
    public GameObject[] Hands;
    public Transform UIRoot;
    List<GameObject> GameObjects;
    //key为高亮的组件，value为父节点
    Dictionary<Transform, Transform> HightLights;
    /// <summary>
    /// Maps each highlighted transform to the tip instance spawned for it, so clearing destroys the
    /// right one.
    /// </summary>
    Dictionary<Transform, Transform> Tips;

    GameObject handObj;
    public UINewGamePanel()
    {
        HightLights = new Dictionary<Transform, Transform>();
        Tips = new Dictionary<Transform, Transform>();
        GameObjects = new List<GameObject>();
    }

    private void Awake()
    {
        // Copies the scale of the scene object named "UI Root" so the overlay matches the scene's
        // UI scaling. SetRootScale repeats this on demand.
        UIRoot.localScale = GameObject.Find("UI Root").transform.localScale;
        DontDestroyOnLoad(gameObject);

    }

    public void SetRootScale()
    {
        UIRoot.localScale = GameObject.Find("UI Root").transform.localScale;
    }

    /// <summary>
    /// 设置高亮组件
    /// </summary>
    public void SetHightLight(Transform hightLight, string tip,int hand = -1,bool showMask = true)
    {
        //高亮只能单个显示
        if (!HightLights.ContainsKey(hightLight))
        {
            // The original parent is stored before reparenting because ClearHightLight needs it to
            // put the transform back.
            HightLights.Add(hightLight, hightLight.parent);
            hightLight.SetParent(HightLight);
            // Toggling the object off and on runs OnDisable and OnEnable, so its components pick
            // up their new parent.
            hightLight.gameObject.SetActive(false);
            hightLight.gameObject.SetActive(true);
            SetTip(hightLight, tip, hand);
            Mask.SetActive(showMask);
        }
        else
        {
            // A transform that is already highlighted is left alone, which also keeps Tips.Add
            // from failing on a duplicate key.
            Debug.Log("已经高亮显示了");
        }
    }


    public void SetHightLight(Transform hightLight)
    {
        //高亮只能单个显示
        if (!HightLights.ContainsKey(hightLight))
        {
            HightLights.Add(hightLight, hightLight.parent);
            hightLight.SetParent(HightLight);
            hightLight.gameObject.SetActive(false);
            hightLight.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("已经高亮显示了");
        }
    }

    public void SetHightLight(GameObject hightLight,string tip, int hand = -1)
    {
    }

    public void ClearHightLight(Transform hightLight)
    {
        // The two checks are independent, so a transform with only a recorded parent or only a tip
        // is still cleaned up. Unlike the no-argument overload, the panel stays active.
        if (HightLights.ContainsKey(hightLight))
        {
            hightLight.SetParent(HightLights[hightLight]);
            HightLights.Remove(hightLight);
            hightLight.gameObject.SetActive(false);
            hightLight.gameObject.SetActive(true);
        }
        if (Tips.ContainsKey(hightLight))
        {
            Destroy(Tips[hightLight].gameObject);
            Tips.Remove(hightLight);
        }
    }

    public void ClearHightLight()
    {
        // The array is captured up front, so reparenting items inside the loop does not disturb
        // the iteration. Inactive children are included.
        var list = HightLight.GetComponentsInChildren<Transform>(true);
        foreach (var item in list)
        {
            //将高亮组件在节点挂回去，并修改Tips
            if (item.gameObject.name != "HightLight"&& HightLights.ContainsKey(item))
            {
                if (HightLights.ContainsKey(item))
                {
                    item.SetParent(HightLights[item]);
                    item.gameObject.SetActive(false);
                    item.gameObject.SetActive(true);
                    HightLights.Remove(item);
                }
                if (Tips.ContainsKey(item))
                {
                    Destroy(Tips[item].gameObject);
                    Tips.Remove(item);
                }
            }
        }
        gameObject.SetActive(false);
    }

    public void SetHandMove(Vector3 vec1,Vector3 vec2)
    {
        // handObj comes from the last SetTip call, so a highlight with a tip must be set before
        // this runs.
        var tweenPos = handObj.GetComponent<TweenPosition>();
        if (tweenPos == null)
        {
            tweenPos = handObj.AddComponent<TweenPosition>();
        }
        tweenPos.from = vec1;
        tweenPos.to = vec2;
        tweenPos.style = UITweener.Style.Loop;
    }

    /// <summary>
    /// 设置Tips并决定手的朝向
    /// </summary>
    private void SetTip(Transform hightLight, string tip,int hand)
    {
        int index = 0;
        Vector3 vec = hightLight.position;

        // Picks a hand variant by the sign of the world position: 1 when x and y are both
        // positive, 2 when both are negative, 3 when x is positive and y negative, otherwise 0.
        if (vec.x > 0&& vec.y > 0)
        {
            index = 1;
        }
        else if(vec.x < 0 && vec.y < 0)
        {
            index = 2;
        }
        else if(vec.x > 0 && vec.y < 0)
        {
            index = 3;
        }
        if (hand != -1)
        {
            // An explicit hand number is 1-based and overrides the quadrant choice, so hand 2
            // selects Hands[1].
            index = hand - 1;
        }
        var tempTip = GameObject.Instantiate(Hands[index]);
        tempTip.transform.SetParent(UIRoot, false);
        tempTip.transform.localPosition = hightLight.localPosition;
        tempTip.SetActive(true);
        tempTip.GetComponent<NewGameTipLabel>().SetLabel(tip);
        handObj = tempTip.GetComponent<NewGameTipLabel>().Hand;
        Tips.Add(hightLight,tempTip.transform);
    }
}

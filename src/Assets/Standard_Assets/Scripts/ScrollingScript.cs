/*
 * Scrolls a horizontal background made of sprite children so that it keeps filling the view as the
 * main camera moves along x. When isAutoRepeat is set, Awake tiles copies of the first child
 * sprite to the right until they pass the camera's right edge. Start then collects the children
 * that have renderers, sorts them by x, and measures their span and spacing. Each frame, Update
 * computes how far the camera moved in x and can pin this object to the camera's x. When isLooping
 * is set, it moves an off-screen end piece to the opposite end. Nothing moves unless the camera's
 * orthographic size is 6.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 滚动脚本
/// </summary>
public class ScrollingScript : MonoBehaviour {
    public bool isLinkedToCamera = false;
    public bool isLooping = false;
    public bool isAutoRepeat = false;
    /// <summary>
    /// These are the children with renderers, kept sorted by x. Update rotates pieces between the
    /// head and tail of the list to keep that order.
    /// </summary>
    private List<Transform> backgroundPart;
    /// <summary>
    /// This is the distance from the first piece to the last one, measured once in Start.
    /// </summary>
    private Vector2 repeatableSize;     //背景大小
    /// <summary>
    /// This is the distance from the first piece to the second one. It stays zero when there is
    /// only one piece.
    /// </summary>
    private Vector2 betweenSize;        //背景间距，如果两个背景不在同一个坐标系上，两个背景就存在长度和宽度的间距。
    private Rigidbody2D roleRigidbody;
    private float cameraMovement;       //相机移动的位移
    private float cameraPosBefore;      //移动前的相机位置
    // Use this for initialization
    private void Awake()
    {
        //横版背景在游戏开始就进行背景的复制以及位置更动
        if (isAutoRepeat)
        {
            // Takes the first SpriteRenderer found among the children, so child order decides
            // which sprite is tiled.
            var originalSpriteReanderer = this.GetComponentInChildren<SpriteRenderer>();
            Vector2 originalSize = new Vector2(originalSpriteReanderer.bounds.size.x, originalSpriteReanderer.bounds.size.y);

            //获取第一张带SpriteRenderer的子对象，并复制它，创建一题背景和新背景精灵
            GameObject newBGGO = new GameObject();
            SpriteRenderer newSpriteRenderer = newBGGO.AddComponent<SpriteRenderer>();

            newBGGO.transform.parent = this.transform;
            newBGGO.transform.localScale = Vector3.one;
            // The template copy sits one sprite width to the right of the original.
            newBGGO.transform.position = originalSpriteReanderer.transform.position + new Vector3(originalSize.x, 0, 0);
            newSpriteRenderer.sprite = originalSpriteReanderer.sprite;
            newSpriteRenderer.sortingLayerName = originalSpriteReanderer.sortingLayerName;
            newSpriteRenderer.sortingOrder = originalSpriteReanderer.sortingOrder;

            //复制刚刚创建好的背景，并不断地将其放置在额外的背景位置上。
            GameObject newBG;
            // Each copy i is placed i widths to the right, and the loop stops once a copy's x
            // minus 3 passes the right viewport edge. For example, with width 4, the original at 0
            // and the right edge at 10, copies land at 8, 12 and 16, and the loop breaks at 16
            // because 13 > 10.
            for (int i = 2; i < 1000; i++)
            {
                newBG = Instantiate(newBGGO);
                newBG.transform.parent = this.transform;
                newBG.transform.localScale = Vector3.one;
                newBG.transform.position = originalSpriteReanderer.transform.position + new Vector3(originalSize.x, 0, 0) * i;
                if (newBG.transform.position.x - 3 > Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x)
                    break;
            }
        }
    }

	void Start () {
        cameraPosBefore = Camera.main.transform.position.x;
        cameraMovement = 0.0f;
        if (isLooping)
        {
            backgroundPart = new List<Transform>();

            // The copies made in Awake are already children at this point, so they are collected
            // too.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.GetComponent<Renderer>() != null)
                    backgroundPart.Add(child);
            }

            // This only logs, so the First() call below then throws on an empty list.
            if (backgroundPart.Count == 0)
                Debug.LogError("Nothing to scroll!");

            // Sorting by x makes the list head the leftmost piece and the tail the rightmost.
            backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();

            Transform firstBackgroundPart = backgroundPart.First();
            Transform lastBackgroundPart = backgroundPart.Last();

            // Shifting a piece by repeatableSize + betweenSize puts it one gap past the other end.
            // For example, pieces at 0, 4 and 8 give a span of 8 and a gap of 4, so the first
            // piece moves to 12.
            repeatableSize = new Vector2(
                Mathf.Abs(lastBackgroundPart.position.x - firstBackgroundPart.position.x),
                Mathf.Abs(lastBackgroundPart.position.y - firstBackgroundPart.position.y)
                );


            if (backgroundPart.Count >= 2)
            {
                Transform secondBackgroundPart = backgroundPart[1];
                betweenSize = new Vector2(
                    Mathf.Abs(secondBackgroundPart.position.x - firstBackgroundPart.position.x),
                    Mathf.Abs(secondBackgroundPart.position.y - firstBackgroundPart.position.y)
                    );
            }
        }
	}

	void Update () {
        //获取相机的移动
        if (Camera.main.orthographicSize != 6)
            return;
        // A positive value means the camera moved right since the last counted frame.
        cameraMovement = Camera.main.transform.position.x - cameraPosBefore;
        cameraPosBefore = Camera.main.transform.position.x;

        if (cameraMovement == 0)
            return;

        // With linking
        // Is Linked To Camera
        if (isLinkedToCamera == true)
        {
            // Only x follows the camera; y and z keep their own values.
            Vector3 temp = this.transform.position;
            temp.x = Camera.main.transform.position.x;
            this.transform.position = temp;
        }
        if (isLooping == true)
        {
            // This depth is passed so the viewport edges are measured in this object's plane.
            float dist = (this.transform.position - Camera.main.transform.position).z;
            float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dist)).x;
            float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, dist)).x;

            #region 一个疑问变量
            Vector3 targetToCompare = Vector3.zero;
            Vector3 targetToMovePosition = Vector3.zero;
            #endregion

            // When moving right, pieces leave at the left border and reappear at the right. When
            // moving left, this is reversed.
            if ((cameraMovement > 0))
            {
                targetToCompare.x = leftBorder;
                targetToMovePosition.x = rightBorder;
            }
            else if (cameraMovement < 0)
            {
                targetToCompare.x = rightBorder;
                targetToMovePosition.x = leftBorder;
            }

            Transform firstBackgroundPart = backgroundPart.FirstOrDefault();
            Transform lastBackgroundPart = backgroundPart.LastOrDefault();

            if (firstBackgroundPart != null)
            {
                bool needMove = false;

                if (cameraMovement != 0)
                {
                    // && binds tighter than ||. So this is true when moving left with the last
                    // piece's pivot right of the right border, or when moving right with the first
                    // piece's pivot left of the left border.
                    if (cameraMovement < 0 && lastBackgroundPart.position.x > targetToCompare.x ||
                        cameraMovement > 0 && firstBackgroundPart.position.x < targetToCompare.x)
                        needMove = true;
                }

                if (needMove)
                {
                    //如果相机属于 左向右移动
                    if (cameraMovement > 0)
                    {
                        //检查第一个背景块是否重新看到了，如果仍然能够看到，继续等待离开镜头之外
                        if (RendererExtensions.IsVisibleFrom(firstBackgroundPart.GetComponent<Renderer>(), Camera.main) == false)
                        {
                            //将第一个背景块重新放置到最后一个背景块的后面。
                            firstBackgroundPart.position = new Vector3(firstBackgroundPart.position.x + (repeatableSize.x + betweenSize.x), firstBackgroundPart.position.y, firstBackgroundPart.position.z);
                            //  将第一个背景块移至集合列表的尾部
                            backgroundPart.Remove(firstBackgroundPart);
                            // After the move it is the rightmost piece, so it goes to the tail to
                            // keep the list sorted.
                            backgroundPart.Add(firstBackgroundPart);
                        }
                    }

                    //如果相机属于 右向左移动
                    else if (cameraMovement < 0)
                    {
                        //检查最后一个背景块是否重新进入镜头内
                        if (RendererExtensions.IsVisibleFrom(lastBackgroundPart.GetComponent<Renderer>(), Camera.main) == false)
                        {
                            //将最后一个背景块重新放置到第一个背景块的前面。
                            lastBackgroundPart.position = new Vector3(lastBackgroundPart.position.x - (repeatableSize.x + betweenSize.x), lastBackgroundPart.position.y, lastBackgroundPart.position.z);

                            //将最后一个背景块移至集合列表的头部。
                            backgroundPart.Remove(lastBackgroundPart);
                            // After the move it is the leftmost piece, so it goes to the head.
                            backgroundPart.Insert(0, lastBackgroundPart);
                        }
                    }
                }
            }
        }
    }
}

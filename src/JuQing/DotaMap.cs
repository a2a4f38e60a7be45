/*
 * Scrolls a horizontal parallax map by turning one scroll value into an x position for each layer.
 * The scroll value is clamped to 0..1 wherever SetPosition is used. Each frame, Update runs one of
 * three motions: an opening drift when the map first appears, direct dragging, or a glide after
 * release that carries the last frame's drag speed and fades it out. A new drag can start only
 * while no guide runs, the intro drift is over, and the shared FSM state is None or WorldMap.
 * Layers and Offsets are paired by index, so Offsets must have at least as many entries as Layers.
 */
using UnityEngine;


public class DotaMap : MonoBehaviour
{
    public Transform[] Layers;
    public float[] Offsets;

    public SkeletonAnimation LineAnim;

    int count;

    bool dragged;
    float lastTouch;
    float dragOffset;

    bool tweened;
    float tweenTime;
    const float MaxTweenTime = 0.5f;

    //第一次进入地图
    bool isStart;
    /// <summary>
    /// Negative, so dragging right raises the scroll value: a move of 100 px to the right gives
    /// (lastTouch - pos) = -100, times -0.001 = +0.1.
    /// </summary>
    float touchToPos = -0.001f;
    float location = 0;

    void Start()
    {
        count = Layers.Length;

        for (int i = 0; i < count; i++)
        {
            // Offsets[i] / 2 is where SetPosition puts a layer for a scroll value of 0.5, but the
            // location field stays 0 here.
            Layers[i].transform.localPosition = new Vector3((Offsets[i] / 2), 0, 0);
        }
        StartTween();
    }

    void StartTween()
    {
        dragOffset = 0.03f;
        isStart = true;
    }

    void AnimationEnd(Spine.AnimationState state, int trackIndex)
    {
    }

    void Update()
    {
        // While a guide runs, both drag and glide are cleared every frame, so the map stays still.
        if (WorldMapView.IsGuide)
        {
            dragged = false;
            tweened = false;
        }

        if (FSM.GetCrtID == FSMStateID.None || FSM.GetCrtID == FSMStateID.WorldMap)
        {
            if (!WorldMapView.IsGuide && !isStart)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    dragged = true;
                    tweened = false;
                    lastTouch = Input.mousePosition.x;
                }
            }
        }
        // Release is handled whatever the FSM state is, so a drag that began on the map still ends
        // in a glide.
        if (Input.GetMouseButtonUp(0) && dragged)
        {
            dragged = false;
            tweened = true;
            tweenTime = 0;
        }

        if (isStart)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime > 1.9f)
            {
                isStart = false;
            }
            else
            {
                // The step fades linearly from 0.03 to 0 over 1.9 s, so the total depends on frame
                // rate. At 60 fps, about 114 frames averaging 0.015 add roughly 1.7, so location
                // ends up clamped at 1.
                float offset = dragOffset * (1 - tweenTime / 1.9f);
                location += offset;
                SetPosition(location);
            }

        }
        else if (dragged)
        {
            float pos = Input.mousePosition.x;

            dragOffset = lastTouch - pos;
            lastTouch = pos;
            dragOffset *= touchToPos;

            location += dragOffset;

            SetPosition(location);
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;

            if (tweenTime > MaxTweenTime)
            {
                tweened = false;
            }
            else
            {
                // Same fade over 0.5 s, starting from the last frame's drag step, to give inertia
                // after release.
                float offset = dragOffset * (1 - tweenTime / MaxTweenTime);

                location += offset;
                SetPosition(location);
            }
        }

    }

    public void SetPosition(float position)
    {
        // A layer's x is its offset times the clamped value, so layers with larger offsets move
        // further.
        location = Mathf.Clamp01(position);
        for (int i = 0; i < count; i++)
        {
            Layers[i].localPosition = new Vector3(Offsets[i] * location, 0, 0);
        }
    }

    public void SetPositionNow(float position)
    {
        location = position;
        for (int i = 0; i < count; i++)
        {
            Layers[i].localPosition = new Vector3(Offsets[i] * location, 0, 0);
            Layers[i].gameObject.SetActive(false);
            // Unlike SetPosition, the value is not clamped; turning each layer off and on again
            // re-runs its components' OnDisable and OnEnable right after the move.
            Layers[i].gameObject.SetActive(true);
        }
    }
}

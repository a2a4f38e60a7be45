/*
 * Moves this camera toward the object tagged Player during FixedUpdate, looking the tag up until
 * one is found. Each axis eases toward the player only once the gap on that axis exceeds its
 * margin. Optional clamping keeps the result inside minXAndY and maxXAndY. SetTrack switches
 * following off or on, and SetCheckMargin does the same for clamping.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public float xMargin = 1f;
    public float yMargin = 1f;
    public float xSmooth = 8f;
    public float ySmooth = 8f;
    public Vector2 maxXAndY;
    public Vector2 minXAndY;

    bool isTrack = true;
    bool isCheckMargin = true;

    Transform player;

    void Awake()
    {
    }

    bool CheckXMargin()
    {

        return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
    }

    bool CheckYMargin()
    {

        return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
    }


    void FixedUpdate()
    {
        if (player == null && GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        if (player != null)
            TrackPlayer();
    }

    public void SetTrack(bool track)
    {
        isTrack = track;
    }

    public void SetCheckMargin(bool check)
    {
        isCheckMargin = check;
    }

    void TrackPlayer()
    {

        // Following is skipped entirely unless the main camera's orthographic size is exactly 6.
        if (Camera.main.orthographicSize != 6)
            return;
        if (!isTrack)
            return;

        float targetX = transform.position.x;
        float targetY = transform.position.y;

        if (CheckXMargin())
        {
            // Lerp by xSmooth times deltaTime closes that fraction of the gap per step; with 8 and
            // a 0.02 step the camera moves 16 percent closer.
            targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);
        }
        if (CheckYMargin())
        {
            targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
        }

        if (isCheckMargin)
        {
            targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
            targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
        }

        transform.position = new Vector3(targetX, targetY, transform.position.z);
    }
}

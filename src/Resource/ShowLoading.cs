/*
 * A delayed loading indicator that survives scene loads. Show starts a timer, and only after
 * WAITTIME seconds does the spinner child appear and rotate; dis hides everything. WAITTIME is
 * static and shared by all instances.
 */
using UnityEngine;

public class ShowLoading : MonoBehaviour
{
    public UISprite load;
    public GameObject obj;
    public GameObject touchMask;

    private float time;
    private bool needShow;
    private int state;
    private const int DIS=0;
    private const int READY=1;
    private const int SHOW=2;
    public static float WAITTIME=2;

	void Start ()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public static void Soon()
    {
        WAITTIME = 0.1f;
    }

    public static void Reset()
    {
        WAITTIME = 2f;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Calling Show while already waiting or shown does not restart the timer.
        if (state == DIS)
        {
            time = 0;
            state = READY;
        }
    }

    public void dis()
    {
        state = DIS;
		gameObject.SetActive (false);
        obj.SetActive(false);
    }

    void Update()
    {
        switch (state)
        {
            case READY:
                time += Time.deltaTime;
                if (time >= WAITTIME)
                {
                    obj.SetActive(true);
                    state = SHOW;
                }
                break;
            case SHOW:
                // Turns the sprite 10 degrees about z each frame, so the spin speed follows the
                // frame rate.
                load.transform.Rotate(0,0,-10);
                break;
            case DIS:
                break;

        }
    }
}

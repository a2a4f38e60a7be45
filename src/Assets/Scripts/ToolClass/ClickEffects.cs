/*
 * Persistent click feedback: on each left mouse release outside the three listed scenes it shows
 * and replays the UIClick particles at the click's world point from the first camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickEffects : MonoBehaviour
{
    public GameObject UIClick;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (UILoading.SceneName == "GameScene2D" || UILoading.SceneName == "GameSceneBoss" || UILoading.SceneName== "GameSceneTutorial")
            {
                return;
            }
            else {
                UIClick.SetActive(true);
                UIClick.GetComponent<ParticleSystem>().Play();
                UIClick.transform.position = Camera.allCameras[0].ScreenToWorldPoint(Input.mousePosition);
            }
        }


        // Checked every frame so the effect hides itself once the particles finish.
        if (!UIClick.GetComponent<ParticleSystem>().IsAlive())
        {
            UIClick.SetActive(false);
        }
    }
}

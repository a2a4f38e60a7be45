/*
 * Moves each configured layer horizontally by its SpeedRatio share of the main camera's x movement
 * since the previous frame, so a ratio of 0 leaves a layer still and 1 moves it with the camera.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ParallaxLayer
{

    public Transform LayerPos;
    [Range(0, 1)]
    public float SpeedRatio;
}


public class BackgroundParallax : MonoBehaviour
{

    public List<ParallaxLayer> layers;

    Transform cam;
    Vector3 previousCamPos;

    void Awake()
    {

        cam = Camera.main.transform;
    }

    void Start()
    {

        previousCamPos = cam.position;
    }

    void Update()
    {

        float parallax = (cam.position.x - previousCamPos.x);
        for (int i = 0; i < layers.Count; i++)
        {

            layers[i].LayerPos.position += new Vector3(parallax * layers[i].SpeedRatio, 0, 0);
        }

        previousCamPos = cam.position;
    }
}

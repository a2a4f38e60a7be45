// Stand-in for spine-unity's SkeletonGhost module (SkeletonGhost, SkeletonGhostRenderer), written from the game's callers. Nothing is drawn.
using System;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;

/// <summary>While ghostingEnabled, leaves a fading ghost of the skeleton every spawnRate seconds.</summary>
public class SkeletonGhost : MonoBehaviour
{
    public bool ghostingEnabled = true;
    public float spawnRate = 0.05f;
    public float fadeSpeed = 10f;
    public int maximumGhosts = 10;

    [NonSerialized] SkeletonGhostRenderer[] pool;
    [NonSerialized] int next;
    [NonSerialized] float sinceLast;

    void Update()
    {
        if (!ghostingEnabled) return;
        sinceLast += Time.deltaTime;
        if (sinceLast < spawnRate) return;
        sinceLast = 0f;
        if (pool == null) pool = new SkeletonGhostRenderer[Mathf.Max(1, maximumGhosts)];
        if (pool[next] == null)
        {
            var go = new GameObject(gameObject.name + " Ghost");
            go.hideFlags = HideFlags.HideInHierarchy;
            pool[next] = go.AddComponent<SkeletonGhostRenderer>();
        }
        var sr = GetComponent<SkeletonRenderer>();
        pool[next].Show(transform.position, sr != null ? sr.skeleton.a : 1f, fadeSpeed);
        next = (next + 1) % pool.Length;
    }

    void OnDestroy()
    {
        if (pool == null) return;
        foreach (var ghost in pool) if (ghost != null) Destroy(ghost.gameObject);
    }
}

namespace Spine.Unity.Examples
{
    /// <summary>One ghost left by a SkeletonGhost: it fades out, then hides until reused.</summary>
    public class SkeletonGhostRenderer : MonoBehaviour
    {
        public float alpha;
        public float fadeSpeed;

        public void Show(Vector3 position, float startAlpha, float speed)
        {
            transform.position = position;
            alpha = startAlpha;
            fadeSpeed = speed;
            gameObject.SetActive(true);
        }

        void Update()
        {
            alpha -= fadeSpeed * Time.deltaTime;
            if (alpha <= 0f) gameObject.SetActive(false);
        }
    }
}

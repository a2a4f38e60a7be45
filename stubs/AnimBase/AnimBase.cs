// Stand-in for the game's sprite-effect base AnimBase and the SimpleSpriteAnimator it plays through, written from the game's callers.
using System;
using PathologicalGames;
using SimpleSpriteAnimator;
using UnityEngine;

/// <summary>A one-shot sprite effect (hit spark, crit, dodge, seal): Play shows it and runs its frames; at the end it despawns.</summary>
public class AnimBase : MonoBehaviour
{
    [NonSerialized] SpriteAnimator animator;
    [NonSerialized] bool playing;

    public void Play()
    {
        gameObject.SetActive(true);
        if (animator == null) animator = GetComponent<SpriteAnimator>();
        if (animator == null) animator = gameObject.AddComponent<SpriteAnimator>();
        animator.Play();
        playing = true;
    }

    protected virtual void LateUpdate()
    {
        if (!playing || animator.IsPlaying) return;
        playing = false;
        DoDespawn();
    }

    /// <summary>At the end of the frames: back to its SpawnPool if it came from one, else hidden.</summary>
    protected virtual void DoDespawn()
    {
        foreach (var pool in PoolManager.Pools.Values)
            if (pool != null && pool.IsSpawned(transform))
            {
                pool.Despawn(transform);
                return;
            }
        gameObject.SetActive(false);
    }
}

namespace SimpleSpriteAnimator
{
    /// <summary>Shows frames on the object's SpriteRenderer at fps; without loop it stops on the last frame.</summary>
    public class SpriteAnimator : MonoBehaviour
    {
        public Sprite[] frames;
        public float fps = 12f;
        public bool loop;

        [NonSerialized] float time;
        [NonSerialized] bool playing;

        public bool IsPlaying { get { return playing; } }

        int FrameCount { get { return frames == null || frames.Length == 0 ? 1 : frames.Length; } }
        float Length { get { return FrameCount / Mathf.Max(fps, 0.001f); } }

        public void Play()
        {
            time = 0f;
            playing = true;
            Show(0);
        }

        void LateUpdate()
        {
            if (!playing) return;
            time += Time.deltaTime;
            if (time >= Length)
            {
                if (loop) time %= Length;
                else { time = Length; playing = false; }
            }
            Show(Mathf.Min((int)(time * fps), FrameCount - 1));
        }

        void Show(int frame)
        {
            if (frames == null || frames.Length == 0) return;
            var sr = GetComponent<SpriteRenderer>();
            if (sr != null) sr.sprite = frames[frame];
        }
    }
}

// Stand-in for Spine's AnimationState and TrackEntry (old <=3.4 callback API), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>Plays named animations on tracks. An animation lasts the time its skeleton component gives it.</summary>
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start, End;
        public event CompleteDelegate Complete;

        internal readonly object owner;
        readonly Func<string, float> duration;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        bool updating;

        internal AnimationState(object owner, Func<string, float> duration)
        {
            this.owner = owner;
            this.duration = duration;
        }

        /// <summary>Plays the animation now on that track, ending the current one and dropping what was queued.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(animationName, loop, duration(animationName));
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Queues the animation; delay &lt;= 0 counts from the end of the previous entry.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry(animationName, loop, duration(animationName));
            var last = trackIndex < tracks.Count ? tracks[trackIndex] : null;
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.next != null) last = last.next;
            last.next = entry;
            entry.delay = delay <= 0f ? delay + last.endTime : delay;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count) return;
            var current = tracks[trackIndex];
            if (current == null) return;
            tracks[trackIndex] = null;
            FireEnd(trackIndex, current);
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        internal bool IsPlaying(string animationName)
        {
            foreach (var e in tracks)
                if (e != null && e.animationName == animationName) return true;
            return false;
        }

        public void Update(float delta)
        {
            updating = true;
            for (int i = 0; i < tracks.Count; i++)
            {
                var cur = tracks[i];
                if (cur == null) continue;
                if (cur.fresh) { cur.fresh = false; continue; } // started by a callback during this update
                float last = cur.time;
                cur.time += delta * cur.timeScale;
                float d = cur.endTime;
                if (cur.loop)
                {
                    if (d > 0f)
                        for (int n = (int)(last / d) + 1, end = (int)(cur.time / d); n <= end && tracks[i] == cur; n++)
                            FireComplete(i, cur, n);
                }
                else if (last < d && cur.time >= d) FireComplete(i, cur, 1);
                if (tracks[i] != cur) continue;

                var next = cur.next;
                if (next != null)
                {
                    if (cur.time >= next.delay)
                    {
                        float carry = cur.time - next.delay;
                        SetCurrent(i, next);
                        next.time = carry;
                    }
                }
                else if (!cur.loop && cur.time >= d) ClearTrack(i);
            }
            foreach (var e in tracks) if (e != null) e.fresh = false;
            updating = false;
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            var old = tracks[index];
            tracks[index] = entry;
            entry.fresh = updating;
            if (old != null) FireEnd(index, old);
            if (tracks[index] == entry)
            {
                entry.OnStart(this, index);
                if (Start != null) Start(this, index);
            }
        }

        void FireEnd(int index, TrackEntry entry)
        {
            entry.OnEnd(this, index);
            if (End != null) End(this, index);
        }

        void FireComplete(int index, TrackEntry entry, int loopCount)
        {
            entry.OnComplete(this, index, loopCount);
            if (Complete != null) Complete(this, index, loopCount);
        }
    }

    public class TrackEntry
    {
        internal readonly string animationName;
        internal readonly bool loop;
        internal readonly float endTime;
        internal float time, delay, timeScale = 1f;
        internal TrackEntry next;
        internal bool fresh;

        public event AnimationState.StartEndDelegate Start, End;
        public event AnimationState.CompleteDelegate Complete;

        internal TrackEntry(string animationName, bool loop, float endTime)
        {
            this.animationName = animationName;
            this.loop = loop;
            this.endTime = endTime;
        }

        internal void OnStart(AnimationState state, int index) { if (Start != null) Start(state, index); }
        internal void OnEnd(AnimationState state, int index) { if (End != null) End(state, index); }
        internal void OnComplete(AnimationState state, int index, int loopCount) { if (Complete != null) Complete(state, index, loopCount); }
    }
}

// Stand-in for BestHTTP (its per-frame dispatcher), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BestHTTP
{
    // Hidden behaviour that delivers finished requests on the frame loop. Each Update first waits (bounded)
    // for every request sent in an earlier frame, so a request sent in frame N calls back in frame N+1.
    public class HTTPUpdateDelegator : MonoBehaviour
    {
        static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(15);
        static HTTPUpdateDelegator instance;
        static readonly List<HTTPRequest> pending = new List<HTTPRequest>();

        internal static int Track(HTTPRequest request)
        {
            if (instance == null)
            {
                var go = new GameObject("[BestHTTP]");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<HTTPUpdateDelegator>();
            }
            pending.Add(request);
            return Time.frameCount;
        }

        void Update()
        {
            int frame = Time.frameCount;
            var due = new List<HTTPRequest>();
            foreach (HTTPRequest r in pending)
                if (r.SentFrame < frame) due.Add(r);
            if (due.Count == 0) return;
            pending.RemoveAll(r => r.SentFrame < frame);

            foreach (HTTPRequest r in due) r.Complete(MaxWait);
            foreach (HTTPRequest r in due)
            {
                if (r.Callback == null) continue;
                try { r.Callback(r, r.Response); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}

// Stand-in for spine-unity's BoundingBoxFollower, written from the game's callers.
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Follows one slot of the skeleton above it: each bounding-box attachment of that slot (boxNames) has a
/// trigger collider on this object, and only the one the slot currently shows is enabled.
/// The colliders are this object's Collider2D components in order (a BoxCollider2D is added for any missing).
/// </summary>
public class BoundingBoxFollower : MonoBehaviour
{
    public SkeletonRenderer skeletonRenderer;
    public string slotName;
    public string[] boxNames;

    [NonSerialized] object builtFor;
    [NonSerialized] Dictionary<BoundingBoxAttachment, Collider2D> colliders;
    [NonSerialized] Dictionary<BoundingBoxAttachment, string> names;
    [NonSerialized] BoundingBoxAttachment current;
    [NonSerialized] bool following;

    public Dictionary<BoundingBoxAttachment, Collider2D> colliderTable { get { Build(); return colliders; } }
    public Dictionary<BoundingBoxAttachment, string> attachmentNameTable { get { Build(); return names; } }
    public BoundingBoxAttachment CurrentAttachment { get { Build(); return current; } }
    public string CurrentAttachmentName { get { return CurrentAttachment == null ? null : names[current]; } }
    public Collider2D CurrentCollider { get { return CurrentAttachment == null ? null : colliders[current]; } }

    void Build()
    {
        if (builtFor == this) return;
        builtFor = this;
        colliders = new Dictionary<BoundingBoxAttachment, Collider2D>();
        names = new Dictionary<BoundingBoxAttachment, string>();
        current = null;
        following = false;
        if (boxNames == null) return;
        var existing = GetComponents<Collider2D>();
        for (int i = 0; i < boxNames.Length; i++)
        {
            var box = new BoundingBoxAttachment(boxNames[i]);
            Collider2D c = i < existing.Length ? existing[i] : gameObject.AddComponent<BoxCollider2D>();
            c.isTrigger = true;
            c.enabled = false;
            colliders[box] = c;
            names[box] = box.Name;
        }
    }

    void OnEnable()
    {
        Build();
        following = false;
    }

    void LateUpdate()
    {
        Build();
        if (skeletonRenderer == null) skeletonRenderer = GetComponentInParent<SkeletonRenderer>();
        string shown = skeletonRenderer == null || string.IsNullOrEmpty(slotName)
            ? null : skeletonRenderer.skeleton.FindSlot(slotName).AttachmentName;
        if (following && (current == null ? shown == null : names[current] == shown)) return;
        following = true;
        current = null;
        foreach (var pair in names)
        {
            bool on = pair.Value == shown;
            colliders[pair.Key].enabled = on;
            if (on) current = pair.Key;
        }
    }

    void OnDisable()
    {
        if (builtFor != this) return;
        foreach (var c in colliders.Values) c.enabled = false;
        current = null;
        following = false;
    }
}

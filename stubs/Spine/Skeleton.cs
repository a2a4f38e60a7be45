// Stand-in for Spine's core skeleton types (Skeleton, Bone, Slot, BoundingBoxAttachment), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>Raised by a skeleton component each time it has updated its skeleton.</summary>
    public delegate void UpdateBonesDelegate(Spine.Unity.SkeletonRenderer skeletonRenderer);

    public class Skeleton
    {
        // Tint of the whole skeleton.
        public float r = 1f, g = 1f, b = 1f, a = 1f;

        internal readonly object owner;
        readonly Func<string, string> setupAttachment;
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        internal Skeleton(object owner, Func<string, string> setupAttachment)
        {
            this.owner = owner;
            this.setupAttachment = setupAttachment;
        }

        // No skeleton data here (it is art): every bone or slot the game names exists, in its setup pose.
        public Bone FindBone(string boneName)
        {
            Bone bone;
            if (!bones.TryGetValue(boneName, out bone)) bones[boneName] = bone = new Bone(boneName);
            return bone;
        }

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot)) slots[slotName] = slot = new Slot(slotName, setupAttachment);
            return slot;
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
            var slot = FindSlot(slotName);
            slot.attachment = attachmentName;
            slot.attachmentSet = true;
        }

        internal void ClearKeys()
        {
            foreach (var slot in slots.Values) slot.keyed = null;
        }
    }

    public class Bone
    {
        public readonly string Name;
        public float y, scaleX = 1f, scaleY = 1f;
        public float Y { get { return y; } set { y = value; } }
        internal Bone(string name) { Name = name; }
    }

    public class Slot
    {
        public readonly string Name;
        internal string attachment, keyed;
        internal bool attachmentSet;
        readonly Func<string, string> setupAttachment;

        internal Slot(string name, Func<string, string> setupAttachment) { Name = name; this.setupAttachment = setupAttachment; }

        /// <summary>The attachment shown: what the playing animation keys, else what was set, else the setup pose's.</summary>
        public string AttachmentName
        {
            get { return keyed ?? (attachmentSet ? attachment : setupAttachment(Name)); }
        }
    }

    public class BoundingBoxAttachment
    {
        public readonly string Name;
        public BoundingBoxAttachment(string name) { Name = name; }
    }
}

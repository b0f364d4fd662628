// Replacement for the custom avatar animation library, written from the game's calls: keyframed
// animations of the avatar's bones, loaded through their own content reader, and a player that
// steps through one of them (nothing draws the avatars' bones here). A blank animation (an empty
// file) has no keyframes.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace CustomAvatarAnimation
{
    public class Keyframe
    {
        public int Bone;
        public TimeSpan Time;
        public Matrix Transform;
    }

    public class CustomAvatarAnimationData
    {
        public TimeSpan Length;
        public List<Keyframe> Keyframes = new List<Keyframe>();
    }

    /// <summary>
    /// Reads the animation's length in ticks, then each keyframe: bone, time in ticks and the 16
    /// values of its transform, until the end of the file.
    /// </summary>
    public class CustomAvatarAnimationReader : ContentTypeReader<CustomAvatarAnimationData>
    {
        protected internal override CustomAvatarAnimationData Read(ContentReader input, CustomAvatarAnimationData existingInstance)
        {
            CustomAvatarAnimationData animation = new CustomAvatarAnimationData();
            if (input.BaseStream.Length == 0) return animation;
            animation.Length = TimeSpan.FromTicks(input.ReadInt64());
            while (input.BaseStream.Position < input.BaseStream.Length)
            {
                Keyframe keyframe = new Keyframe();
                keyframe.Bone = input.ReadInt32();
                keyframe.Time = TimeSpan.FromTicks(input.ReadInt64());
                float[] m = new float[16];
                for (int i = 0; i < 16; i++) m[i] = input.ReadSingle();
                keyframe.Transform = new Matrix
                {
                    M11 = m[0], M12 = m[1], M13 = m[2], M14 = m[3],
                    M21 = m[4], M22 = m[5], M23 = m[6], M24 = m[7],
                    M31 = m[8], M32 = m[9], M33 = m[10], M34 = m[11],
                    M41 = m[12], M42 = m[13], M43 = m[14], M44 = m[15]
                };
                animation.Keyframes.Add(keyframe);
            }
            return animation;
        }
    }

    /// <summary>Plays one animation: where in its length it stands.</summary>
    public class CustomAvatarAnimationPlayer
    {
        readonly CustomAvatarAnimationData animation;

        public CustomAvatarAnimationPlayer(CustomAvatarAnimationData animation)
        {
            this.animation = animation;
        }

        public TimeSpan CurrentPosition { get; private set; }

        public void Reset()
        {
            CurrentPosition = TimeSpan.Zero;
        }

        /// <summary>Moves on by the elapsed time, looping or holding at the end.</summary>
        public void Update(TimeSpan elapsedTime, bool loop)
        {
            TimeSpan position = CurrentPosition + elapsedTime;
            if (position > animation.Length)
            {
                position = loop && animation.Length > TimeSpan.Zero
                    ? TimeSpan.FromTicks(position.Ticks % animation.Length.Ticks)
                    : animation.Length;
            }
            CurrentPosition = position;
        }
    }
}

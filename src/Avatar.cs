using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using CustomAvatarAnimation;

namespace Dodge
{
    /// <summary>
    /// A runner on the track: it runs forward along +Z, steers along X between the fences, jumps,
    /// and faints for a moment when it hits an obstacle, which costs one life.
    /// </summary>
    class Avatar
    {
        // half the track's width; the fences stand on both edges
        public const float TrackHalfWidth = 64;

        // avatar size, steering, jumping and timings
        const float avatarHalfWidth = 7;
        const float avatarHeight = 40;
        const float steeringSpeed = 2;
        const float jumpSpeed = 4;
        const float gravity = 0.25f;
        const float faintLength = 2;
        const float invulnerableLength = 5;
        static readonly float maxHeading = MathHelper.ToRadians(20);

        public Vector3 Position;
        public Vector3 Rotation;
        public Matrix FacingMatrix = Matrix.Identity;
        public BoundingBox BoundingBox;
        public AvatarDescription Description;
        public InstancedModel dummyModel;

        public bool jumping;
        public bool liveLost;
        public bool invulnerable;
        public float powerUpInvulnerableTime;

        bool fainting;
        float faintTime;
        float verticalSpeed;
        string loadedName;

        CustomAvatarAnimationPlayer runAnimation, jumpAnimation, faintAnimation;
        CustomAvatarAnimationPlayer currentAnimation;

        Matrix[] instanceTransforms = new Matrix[1];

        public Avatar(CustomAvatarAnimationData run, CustomAvatarAnimationData jump, CustomAvatarAnimationData faint)
        {
            runAnimation = new CustomAvatarAnimationPlayer(run);
            jumpAnimation = new CustomAvatarAnimationPlayer(jump);
            faintAnimation = new CustomAvatarAnimationPlayer(faint);
            currentAnimation = runAnimation;
        }

        /// <summary>
        /// Loads the avatar's looks when its name changes: a remote avatar takes the description
        /// it is sent, a local one its gamer's avatar, or a random one without a gamer.
        /// </summary>
        public void PreLoad(float totalTime, SignedInGamer gamer, string name, bool remote, AvatarDescription description)
        {
            if (remote)
            {
                // The description may arrive after the name
                if (name != loadedName || (description != null && description != Description))
                {
                    Description = description;
                    loadedName = name;
                }
            }
            else if (name != loadedName)
            {
                if (gamer != null)
                    Description = AvatarDescription.EndGetFromGamer(AvatarDescription.BeginGetFromGamer(gamer, null, null));
                else
                    Description = AvatarDescription.CreateRandom();
                loadedName = name;
            }
        }

        public void Update(GameTime gameTime, float totalTime, SignedInGamer gamer, string name, bool controlAvatar,
                           HeightMapInfo heightMapInfo, float direction, float movementSpeed, bool jump,
                           List<Vector3> staticPositions, List<int> staticTypes,
                           List<Vector3> movingPositions, List<int> movingTypes,
                           bool remote, AvatarDescription description)
        {
            PreLoad(totalTime, gamer, name, remote, description);

            // power up and faint run out
            if (invulnerable && totalTime > powerUpInvulnerableTime + invulnerableLength)
            {
                invulnerable = false;
            }
            if (fainting && totalTime > faintTime + faintLength)
            {
                fainting = false;
            }
            // remote avatars faint when their lives drop
            if (remote && liveLost && !fainting)
            {
                fainting = true;
                faintTime = totalTime;
            }

            // run forward, steer between the fences and turn the heading with the steering
            if (controlAvatar)
            {
                Position.Z += movementSpeed;
                Position.X += direction * steeringSpeed;
                Position.X = MathHelper.Clamp(Position.X, -TrackHalfWidth + avatarHalfWidth, TrackHalfWidth - avatarHalfWidth);
                Rotation.Y = direction * maxHeading;
                FacingMatrix = Matrix.CreateRotationY(Rotation.Y);
            }

            // jump from the ground only, and land back on the terrain
            float groundHeight = Position.Y;
            if (heightMapInfo.IsOnHeightmap(Position))
            {
                groundHeight = heightMapInfo.GetHeight(Position);
            }
            if (jump && !jumping)
            {
                jumping = true;
                verticalSpeed = jumpSpeed;
            }
            if (jumping)
            {
                Position.Y += verticalSpeed;
                verticalSpeed -= gravity;
                if (Position.Y <= groundHeight)
                {
                    jumping = false;
                }
            }
            if (!jumping)
            {
                Position.Y = groundHeight;
            }

            BoundingBox = new BoundingBox(Position + new Vector3(-avatarHalfWidth, 0, -avatarHalfWidth),
                                          Position + new Vector3(avatarHalfWidth, avatarHeight, avatarHalfWidth));

            // one hit, then no other while fainting or invulnerable
            if (!remote && !fainting && !invulnerable)
            {
                if (HitsObstacle(staticPositions, staticTypes, StaticObstacleBox) ||
                    HitsObstacle(movingPositions, movingTypes, MovingObstacleBox))
                {
                    liveLost = true;
                    fainting = true;
                    faintTime = totalTime;
                }
            }

            // animation follows the state
            CustomAvatarAnimationPlayer animation = fainting ? faintAnimation : jumping ? jumpAnimation : runAnimation;
            if (animation != currentAnimation)
            {
                currentAnimation = animation;
                currentAnimation.Reset();
            }
            currentAnimation.Update(gameTime.ElapsedGameTime, currentAnimation == runAnimation);
        }

        bool HitsObstacle(List<Vector3> positions, List<int> types, Func<Vector3, int, BoundingBox> obstacleBox)
        {
            for (int i = 0; i < positions.Count; i++)
            {
                if (BoundingBox.Intersects(obstacleBox(positions[i], types[i])))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Box of a static obstacle as EnemyStatic places it: its base at the position. Hedges,
        /// benches, crates and spikes are low enough to jump; the balloon floats over a runner.
        /// </summary>
        static BoundingBox StaticObstacleBox(Vector3 position, int type)
        {
            switch (type)
            {
                case 1: return Box(position, 14, 8, 0, 18);    // hedge
                case 2: return Box(position, 12, 12, 0, 30);   // balloon, 40 above the ground
                case 3: return Box(position, 14, 8, 0, 16);    // bench
                case 4: return Box(position, 16, 16, 0, 150);  // tree
                case 5: return Box(position, 12, 12, 0, 22);   // crate
                case 6: return Box(position, 14, 10, 0, 10);   // spikes
                default: return Box(position, 20, 20, 0, 40);  // sphere
            }
        }

        /// <summary>
        /// Box of a moving obstacle as EnemyMoving places and moves it. Rolling and flying ones
        /// are centred on their position; the others stand on it.
        /// </summary>
        static BoundingBox MovingObstacleBox(Vector3 position, int type)
        {
            switch (type)
            {
                case 1: return Box(position, 10, 18, 0, 35);     // bovine
                case 2: return Box(position, 14, 6, -5, 5);      // missile
                case 3: return Box(position, 18, 18, 0, 25);     // chopper
                case 4: return Box(position, 18, 10, -9, 9);     // trunk
                case 5: return Box(position, 12, 10, -9, 9);     // barrel
                case 6: return Box(position, 10, 10, 0, 24);     // cola
                case 7: return Box(position, 12, 12, -12, 12);   // pigu
                case 8: return Box(position, 16, 16, 0, 30);     // tonne
                default: return Box(position, 16, 16, -15, 15);  // rock
            }
        }

        static BoundingBox Box(Vector3 position, float halfWidth, float halfDepth, float bottom, float top)
        {
            return new BoundingBox(position + new Vector3(-halfWidth, bottom, -halfDepth),
                                   position + new Vector3(halfWidth, top, halfDepth));
        }

        /// <summary>
        /// Clears jumping, hits, fainting and invulnerability for a new level.
        /// </summary>
        public void UpdateReset()
        {
            jumping = false;
            verticalSpeed = 0;
            liveLost = false;
            fainting = false;
            invulnerable = false;
            currentAnimation = runAnimation;
            currentAnimation.Reset();
        }

        public void Draw(Matrix view, Matrix projection)
        {
            instanceTransforms[0] = FacingMatrix * Matrix.CreateTranslation(Position);
            dummyModel.DrawInstances(instanceTransforms, view, projection);
        }
    }
}

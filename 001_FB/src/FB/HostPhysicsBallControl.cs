using UnityEngine;

namespace FB
{
    /// <summary>
    /// The host's side of a loose ball: it falls and bounces on the court until somebody's
    /// OwnBallReq takes it; the position and velocity are advanced here so a later reset or
    /// claim starts from where the ball really is.
    /// </summary>
    [LuaInterface.LuaHotfix]
    public class HostPhysicsBallControl : HostBallBehaviour
    {
        const float GRAVITY = 9.8f;
        const float BALL_RADIUS = 0.12f;
        const float BOUNCE = 0.6f;

        float lastTime;

        public HostPhysicsBallControl(BallServer _ballServer, Host _gameServer)
            : base(_ballServer, _gameServer)
        {
        }

        public override BallBehaviour.ID ballBehavID
        {
            get { return BallBehaviour.ID.PHYSICS; }
        }

        public override void OnEnter()
        {
            lastTime = state.time;
        }

        public override void OnExit()
        {
        }

        public override void UpdateState(float time)
        {
            if (state.position == null || state.velocity == null || time <= lastTime)
            {
                return;
            }
            float dt = time - lastTime;
            lastTime = time;
            Vector3 position = (Vector3)state.position;
            Vector3 velocity = (Vector3)state.velocity;
            velocity.y -= GRAVITY * dt;
            position += velocity * dt;
            if (position.y < BALL_RADIUS)
            {
                position.y = BALL_RADIUS;
                velocity = new Vector3(velocity.x * BOUNCE, -velocity.y * BOUNCE, velocity.z * BOUNCE);
            }
            state.position = (Vec3)position;
            state.velocity = (Vec3)velocity;
        }
    }
}

using UnityEngine;

namespace FB
{
    /// <summary>
    /// The host's side of a shot: the ball follows its shot animation (the host scores it at
    /// loseballTime), and when the animation ends it goes loose from where the flight left it.
    /// </summary>
    [LuaInterface.LuaHotfix]
    public class HostShootBallControl : HostBallBehaviour
    {
        /// <summary>Time step used to read the ball's velocity off the end of its path.</summary>
        const float VELOCITY_STEP = 0.05f;

        BallAnimation ballAnim;

        public HostShootBallControl(BallServer _ballServer, Host _gameServer)
            : base(_ballServer, _gameServer)
        {
        }

        public override BallBehaviour.ID ballBehavID
        {
            get { return BallBehaviour.ID.SHOOT; }
        }

        public override void OnEnter()
        {
            ballAnim = string.IsNullOrEmpty(state.animation) ? null : BallAnimation.Find(state.animation);
        }

        public override void OnExit()
        {
            ballAnim = null;
        }

        public override void UpdateState(float time)
        {
            if (ballAnim == null)
            {
                return;
            }
            float endTime = state.time + ballAnim.duration;
            if (endTime <= gameServer.state.time)
            {
                Vector3 start = (Vector3)state.position;
                Vector3 end = ballAnim.GetShootBallPosition(ballAnim.duration, start);
                Vector3 velocity = (end - ballAnim.GetShootBallPosition(ballAnim.duration - VELOCITY_STEP, start)) / VELOCITY_STEP;
                ballServer.Reset((Vec3)end, endTime, (Vec3)velocity);
            }
        }
    }
}

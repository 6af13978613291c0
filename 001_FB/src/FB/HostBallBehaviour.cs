/*
 * Host-side ball behaviours share an abstract base that binds each one to a BallServer, that
 * server's BallState and the Host. The base exposes an ID plus enter, exit and per-frame update
 * hooks. MANUAL and OWNED do nothing each frame, while PASS hands the ball to the receiver when
 * its animation ends.
 */
using UnityEngine;

namespace FB
{
    [LuaInterface.LuaHotfix]
    public abstract class HostBallBehaviour
    {
        protected BallServer ballServer;
        protected Host gameServer;
        protected BallState state;
        public HostBallBehaviour(BallServer _ballServer, Host _gameServer)
        {
            Initialize(_ballServer,_gameServer);
        }
        /// <summary>
        /// Caches _ballServer.state at construction, so subclasses read and write that BallState
        /// object through state.
        /// </summary>
        bool Initialize(BallServer _ballServer, Host _gameServer)
        {
            ballServer = _ballServer;
            gameServer = _gameServer;
            state = _ballServer.state;
            return true;
        }

        public abstract BallBehaviour.ID ballBehavID { get; }
        public abstract void OnEnter();
        public abstract void OnExit();
        public abstract void UpdateState(float time);
    }

    [LuaInterface.LuaHotfix]
    public class HostManualBallControl : HostBallBehaviour
    {
        public HostManualBallControl(BallServer _ballServer, Host _gameServer)
            : base(_ballServer, _gameServer)
        { }

        public override BallBehaviour.ID ballBehavID
        {
            get { return BallBehaviour.ID.MANUAL; }

        }

        public override void OnEnter()
        {
        }

        public override void OnExit()
        {
        }

        public override void UpdateState(float time)
        {
        }
    }

    [LuaInterface.LuaHotfix]
    public class HostOwnedBallControl : HostBallBehaviour
    {
        public HostOwnedBallControl(BallServer _ballServer, Host _gameServer)
            : base(_ballServer, _gameServer)
        {
        }

        public override BallBehaviour.ID ballBehavID
        {
            get { return BallBehaviour.ID.OWNED; }

        }

        public override void OnEnter()
        {
            
        }

        public override void OnExit()
        {
        }

        public override void UpdateState(float time)
        {
        }
    }

    [LuaInterface.LuaHotfix]
    public class HostPassBallControl : HostBallBehaviour
    {
        public HostPassBallControl(BallServer _ballServer, Host _gameServer)
            : base(_ballServer, _gameServer)
        {
        }

        public override BallBehaviour.ID ballBehavID
        {
            get { return BallBehaviour.ID.PASS; }

        }

        /// <summary>
        /// OnEnter must run before UpdateState, which reads ballAnim's duration.
        /// </summary>
        public override void OnEnter()
        {
            ballAnim = BallAnimation.Find(state.animation);
        }

        public override void OnExit()
        {
            ballAnim = null;
        }

        /// <summary>
        /// The pass ends at the pass start time plus the animation length. For example, a start of
        /// 10.0 with a 1.5-second animation gives 11.5. From the first update at or after that host
        /// time, the ball is reset to passReceiver as OWNED, with the receiver in Keep, stamped at
        /// 11.5 rather than the current time.
        /// </summary>
        public override void UpdateState(float time)
        {
            // Pass시 공의 행동
            float endTime = state.time + ballAnim.duration;
            if (endTime <= gameServer.state.time)
            {
                ballServer.Reset(state.passReceiver, endTime, BallBehaviour.ID.OWNED, CharacterBehaviour.ID.Keep);
            }
        }

        BallAnimation ballAnim;
    }

}

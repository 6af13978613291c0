/*
 * Drives a post up, where the ball handler moves toward or away from the rim while facing it.
 * StartPostup is reached from ProcessMultiBehaviour and, through that, from
 * ProcessSingleBehaviour. It builds a state facing the rim whose speed is the move input projected
 * onto the rim direction, predicts a target, pulls that target back near the rim, and sends a move
 * packet. Move input that points mostly sideways to the rim is not used as movement and, with
 * triangle held, transitions to Postspin. On the server, Update handles steal reactions, a
 * triangle release lasting past 0.1 s (to Dribble) and cross presses (to DirectPass or Pass). Each
 * method is wrapped by a static Lua hook that replaces it and a Lua fix that runs first.
 */
using UnityEngine;
using LuaInterface;

namespace FB	{
    public class Postup : CharacterBehaviour	{
        protected const float   LIMIT_LATENCY   = 0.15f;

        public const float POST_UP_INTERVAL = 1.0f;

        /// <summary>
        /// Horizontal rim distance at which CanBehaviour refuses a post up (below it) and
        /// StartPostup pulls the target back (at or below it).
        /// </summary>
        public const float POSTUP_DIST_START = 1.0f;
        public const float POSTUP_DIST_STOP = 1.0f;

        bool            rhand = true;

        /// <summary>
        /// Real time of the last collision voice line. Together with MC_SOUND_DELAY it limits that
        /// sound to once every 5 seconds.
        /// </summary>
        float           pushStartTime;
        const float MC_SOUND_DELAY = 5.0f;


        float startTime = 0f;

        /// <summary>
        /// Mirrors the last triangle input. While it is false, Update checks whether the release
        /// has lasted long enough to drop back to Dribble.
        /// </summary>
        bool isTrianglePressed = true;

        static LuaFunction m_Hook_AngleBetweenTarget2RimAndTarget2Mine = null;
        static LuaFunction m_Fix_AngleBetweenTarget2RimAndTarget2Mine;
        static LuaFunction m_Hook_OnCharacterCollision;
        static LuaFunction m_Fix_OnCharacterCollision;
        static LuaFunction m_Hook_Update;
        static LuaFunction m_Fix_Update;
        static LuaFunction m_Hook_OnTriangleInputChanged;
        static LuaFunction m_Fix_OnTriangleInputChanged;
        static LuaFunction m_Hook_OnMoveInputChanged;
        static LuaFunction m_Fix_OnMoveInputChanged;
        static LuaFunction m_Hook_ProcessSingleBehaviour;
        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_StartPostup;
        static LuaFunction m_Fix_StartPostup;
        static LuaFunction m_Hook_ProcessMultiBehaviour;
        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_CanBehaviour;
        static LuaFunction m_Fix_CanBehaviour;

        public Postup() {
        }

        public override CharacterBehaviour.ID charBehavID {
            get { return CharacterBehaviour.ID.Postup; }
        }

        /// <summary>
        /// Angle at targetChar, from 0 to 180 degrees on the horizontal plane, between the
        /// directions to the rim and to this character. 0 means this character lies in the same
        /// direction from the target as the rim. When the hook is set, its first result converted
        /// to float replaces the computed angle.
        /// </summary>
        float AngleBetweenTarget2RimAndTarget2Mine( Character targetChar )
        {
            if (m_Hook_AngleBetweenTarget2RimAndTarget2Mine != null)
            {
                return System.Convert.ToSingle(m_Hook_AngleBetweenTarget2RimAndTarget2Mine.Call(this, targetChar)[0]);
            }
            if (m_Fix_AngleBetweenTarget2RimAndTarget2Mine != null)
            {
                m_Fix_AngleBetweenTarget2RimAndTarget2Mine.Call(this, targetChar);
            }
            Vector3     vecRimtoTarget = rim.position.YZero() - targetChar.position.YZero();
            Vector3     vecPlayertoTarget = position.YZero() - targetChar.position.YZero();

            return Vector3.Angle( vecRimtoTarget, vecPlayertoTarget );
        }


        /// <summary>
        /// Collision only plays a voice line, keyed by the behaviour ID's name. In observer mode it
        /// plays for the observed target, or for any character if that target isn't found;
        /// otherwise it plays only for the local user's character.
        /// </summary>
        public override void		OnCharacterCollision	(Character other)   {
            if(m_Hook_OnCharacterCollision != null) {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }
            if(m_Fix_OnCharacterCollision != null) {
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            if(Singleton<GameManager>.Instance.m_bMyObserverMode) {
                Character myTargetChar = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if(myTargetChar != null && character != myTargetChar) {
                    return;
                }
            } else {
                if( character != Character.user )
                    return;
            }

            // For example, with the last line played at 12.0, a contact at 15.0 is silent and one
            // at 17.1 plays and resets the timer.
            if( Time.realtimeSinceStartup - pushStartTime > MC_SOUND_DELAY) {
                pushStartTime = Time.realtimeSinceStartup;
                gameManager.npcController.mcu.PlaySound(charBehavID.ToString(), MCU.Voice.Type.Null);
            }

        }

        /// <summary>
        /// Server-only transitions are tried in priority order: steal reaction, triangle release,
        /// then pass. The yaw update at the end runs on server and clients alike.
        /// </summary>
        void    Update  ()  {
            if(m_Hook_Update != null) {
                m_Hook_Update.Call(this);
                return;
            }
            if(m_Fix_Update != null) {
                m_Fix_Update.Call(this);
            }
            if(server)	{
                if(Dribble.ReactFromSteal(character)) {
                    return;
                }

                // After a release, waits until more than 0.1 s of game time has passed since
                // m_fPostUpPressTime. If triangle is still up it tries Dribble, and a refused
                // transition is retried next frame. If triangle is down again it marks it pressed,
                // which ends the check.
                if(!isTrianglePressed)
                {
                    if (GameTime.local - 0.1f > character.m_fPostUpPressTime)
                    {
                        if (!triangleInput)
                        {
                            if (skill.ProcessFBTransition(ID.Dribble))
                            {
                                return;
                            }
                        }
                        else {
                            isTrianglePressed = true;
                        }
                    }
                }

                if(crossInput && !character.giveMeTheBall_Pass)	{
                    // While an earlier pass hasn't reached its ball-out time, no new pass starts.
                    // For example, a pass started at 3.0 with ball-out 0.4 blocks until 3.4.
                    if(character.m_fStartPassTime > 0 && character.m_fBallOutTime > 0) {
                        float passTime = GameTime.local - character.m_fStartPassTime;
                        // not pass frame.
                        if(passTime < character.m_fBallOutTime) {
                            return;
                        }
                    }

                    // DirectPass is tried before an ordinary Pass; the first accepted transition
                    // ends the frame.
                    if(skill.ProcessFBTransition(ID.DirectPass)) {
                        return;
                    }
                    if(skill.ProcessFBTransition(ID.Pass))	{
                        return;
                    }
                }
            }

            // Within 2 horizontal units of the rim, yaw is left as it is.
            if(Vector3.Distance(position.YZero(), rim.position.YZero()) > 2.0f) {
                state.yaw			= (rim.position - position).Yaw();
            }
        }

        public override void	OnTriangleInputChanged	(bool Input)	{
            if(m_Hook_OnTriangleInputChanged != null) {
                m_Hook_OnTriangleInputChanged.Call(this, Input);
                return;
            }
            if(m_Fix_OnTriangleInputChanged != null) {
                m_Fix_OnTriangleInputChanged.Call(this, Input);
            }
            // A release stores its game time on the character so Update can measure how long
            // triangle has stayed up; a press only sets the flag.
            isTrianglePressed = Input;
            if( !Input ) {
                character.m_fPostUpPressTime = GameTime.local;
            }
        }

        public override void	OnMoveInputChanged	(Vector3 _moveInput)	{
            if(m_Hook_OnMoveInputChanged != null) {
                m_Hook_OnMoveInputChanged.Call(this, _moveInput);
                return;
            }
            if(m_Fix_OnMoveInputChanged != null) {
                m_Fix_OnMoveInputChanged.Call(this, _moveInput);
            }
            // Inputs with squared length of 0.1 or less skip the direction test and go straight to
            // ProcessBehaviour.
            if ( _moveInput.sqrMagnitude > 0.1f )
            {        

                Vector3 RimPos = rim.position;
                Transform charTransform = character.transform;
                Vector3 PostPos = charTransform.position;
                Vector3 VecPlayerToRim = RimPos - PostPos;
                VecPlayerToRim.y = 0.0f;
                VecPlayerToRim.Normalize();
                //angle
                float dotAngle = Vector3.Dot(_moveInput, VecPlayerToRim);
                //normal
                Vector3 VecNormal = Vector3.Cross( VecPlayerToRim, _moveInput );

                //check	move direction
                float angleToRimfromMovement = Mathf.Sqrt( 1.0f - dotAngle * dotAngle );
                // For unit-length input, dotAngle is the cosine of the angle to the rim direction
                // and this is its sine. The sign comes from the cross product's y, marking which
                // side of the rim line the input points.
                angleToRimfromMovement *= VecNormal.y > 0 ? 1 : -1;

                float absAngleToRim = Mathf.Abs( angleToRimfromMovement );
                // The test sin > 1.732·|cos| holds when the input is more than 60 degrees off the
                // rim line, toward or away from it. For example, at 90 degrees sin 1 > 0 triggers;
                // at 30 degrees 0.5 < 1.5 gives normal movement.
                float backTriggerAngle = (float)( Mathf.Abs( dotAngle ) * 1.732 );

                // Sideways input never moves the post up: with triangle held it asks for Postspin,
                // otherwise it is dropped.
                if ( absAngleToRim > backTriggerAngle )
                {
                    if ( triangleInput )
                    {
                        skill.ProcessFBTransition( ID.Postspin );
                    }
                    return;
                }
            }

            //normal move
            ProcessBehaviour();
        }

        public override void		ProcessSingleBehaviour	()	{
            if(m_Hook_ProcessSingleBehaviour != null) {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if(m_Fix_ProcessSingleBehaviour != null) {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            // Single and multi play share one path, which ends in StartPostup unless a hook
            // intervenes.
            ProcessMultiBehaviour();
        }

        public void    StartPostup   () {
            if(m_Hook_StartPostup != null) {
                m_Hook_StartPostup.Call(this);
                return;
            }
            if(m_Fix_StartPostup != null) {
                m_Fix_StartPostup.Call(this);
            }
            // Does nothing while Postspin is current, so a post up cannot cut into a spin.
            if(character.currentBehaviour.charBehavID == ID.Postspin) {
                return;
            }

            CharacterAnimation anim	= CharacterAnimation.Find(character.table.bodyShape,
                                      character.state.charanim);

            // Waits for the current animation clip to finish. For example, a 1.2 s clip started at
            // 5.0 means a call at 5.5 (passTime 0.5) changes nothing.
            if(anim != null && character.m_fStartAniTime > 0) {
                float passTime = GameTime.local - character.m_fStartAniTime;
                // not pass frame.
                if(passTime < anim.clip.length) {
                    return;
                }
            }

            character.m_bZMoveCollide = false;

            Vector3 position            = transform.position;
            Vector3 vecToPlayer      = (rim.position - transform.position).YZero();
            vecToPlayer.Normalize();

            float fDot = Vector3.Dot( moveInput.YZero(), vecToPlayer );

            // The hand is chosen only on entering the post up, true when x is below 0, and is kept
            // on repeated calls.
            if (state.behaviour != ID.Postup)
                rhand				= position.x < 0;


            string anim0				= "postup_rhand";


            state.behaviour				= charBehavID;
            state.turn					= Singleton<GameManager>.Instance.state.turn;
            state.time					= GameTime.local;
            state.position				= transform.position.YZero();
            state.yaw					= (rim.position - transform.position).Yaw();
            // Velocity lies along the horizontal rim direction, scaled by how far the input points
            // toward it. Input toward the rim moves the character closer, input away moves it
            // back. For example, a dot of 0.5 with speed 4 gives 2 units per second toward the
            // rim.
            state.targetVelocity		= vecToPlayer * fDot * stat.GetMovementSpeed();
            state.mecanim				= anim0;
            state.charanim				= null;
            state.rootAnimScale			= null;
            state.forceAnimPlay			= false;
            state.lookTarget			= 0;
            state.collision				= true;
            state.feverStyle			= 0;

            // Predicts the position one step ahead from current and target velocity; the unit
            // direction to it becomes m_vDirection.
            Vector3			targetPos	= positioner.GetPredictedPosition(transform.position,
                                          state.velocity, state.targetVelocity,
                                          1);
            character.m_vDirection = Vector3.Normalize(targetPos - transform.position);

            Vector3 RimPos = Singleton<Stage>.Instance.rim.position;
            RimPos.y = 0.0f;
            targetPos.y = 0.0f;

            float rimDist = Vector3.Distance( RimPos, position );

            //Try to Make Target Position under Rim Position
            if ( rimDist <= POSTUP_DIST_START ) {
                float distdiff = POSTUP_DIST_START - rimDist;
                targetPos = transform.position - character.m_vDirection * distdiff;

            }

            state.targetPosition			= targetPos;
            state.packetindex              = character.packetindex;

            state.ClientDirectionVector = character.m_vDirection;
            state.ServerStartPos = transform.position;

            // A zero direction, as when the predicted target equals the current position, stops
            // the character in place and sends the no-input packet. Otherwise the interpolation
            // start, current and destination points are set before the input packet is sent.
            if ( character.m_vDirection.x == 0 && character.m_vDirection.y == 0 && character.m_vDirection.z == 0 ) {
                state.targetPosition = transform.position;
                character.CharacterStop( transform.position );
                character.state.position = transform.position;

                character.RapidSendMovePacket( "PostUp - NoInput" );
            }
            else {
                character.state.position = transform.position;
                character.m_vStart = transform.position;
                character.m_vCurPos = transform.position;
                character.m_vDest = (Vector3)state.targetPosition;
                character.m_bInter = true;

                character.RapidSendMovePacket( "PostUp - input" );
            }
            NotifyStateChanged();
        }

        public override void		ProcessMultiBehaviour	()	{
            if(m_Hook_ProcessMultiBehaviour != null) {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if(m_Fix_ProcessMultiBehaviour != null) {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            StartPostup();
        }

        /// <summary>
        /// Refused while Stepback or Postspin is current, or when strictly closer than
        /// POSTUP_DIST_START to the rim horizontally. At exactly 1.0 it is allowed, and
        /// StartPostup's pull-back is then 0.
        /// </summary>
        public override bool	CanBehaviour	()	{
            if(m_Hook_CanBehaviour != null) {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if(m_Fix_CanBehaviour != null) {
                m_Fix_CanBehaviour.Call(this);
            }
            if( character.currentBehaviour.charBehavID == ID.Stepback )
                return false;

            if( character.currentBehaviour.charBehavID == ID.Postspin )
                return false;

            Vector3 rimPos =  rim.position;
            rimPos.y = 0;
            Vector3 chaPos = character.transform.position;
            chaPos.y = 0;
            float rimDist = Vector3.Distance( rimPos, chaPos );
            if( rimDist < POSTUP_DIST_START )
                return false;

            return true;
        }
    }
}

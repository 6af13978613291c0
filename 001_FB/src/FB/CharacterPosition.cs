using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// Moves the character as its state asks: the velocity turns toward the state's target
    /// velocity at ACCELERATION (or, standing, the character walks onto the target position),
    /// the yaw turns toward the state's yaw at YAW_SPEED, and the stage bounds the position.
    /// It also keeps who is close: closedChars (this frame's collisions, kept with the last
    /// frame's by CharacterCollisionManager) and the closest character.
    /// </summary>
    public class CharacterPosition : MonoBehaviour
    {
        public const float ACCELERATION = 20.0f;
        public const float YAW_SPEED = 720.0f;
        public const float ARRIVE_TIME = 0.2f;
        public const float CLOSE_DISTANCE = 1.2f;

        public float fCuryaw;
        public float yawVelocity;
        public Vector3 realVelocity;
        public Vector3 pivotForAnim;
        /// <summary>Keep the character inside (or outside) the three-point line when bounding it.</summary>
        public bool IsInsideThreePointLine;
        public bool IsOutsideThreePointLine;
        public Character closestChar;
        public List<Character> closedChars = new List<Character>();
        public List<Character> beforeClosedChars = new List<Character>();

        private Character character;
        private Vector3 velocity;
        private Vector3 lastPosition;

        void Awake()
        {
            character = GetComponent<Character>();
            fCuryaw = transform.eulerAngles.y;
            lastPosition = transform.position;
        }

        public void ResetPosition(Vector3 position, float yaw)
        {
            transform.position = position;
            lastPosition = position;
            velocity = Vector3.zero;
            realVelocity = Vector3.zero;
            Rotate(yaw);
        }

        public void Rotate(float yaw)
        {
            fCuryaw = yaw;
            yawVelocity = 0.0f;
            transform.rotation = Quaternion.Euler(0.0f, yaw, 0.0f);
        }

        /// <summary>Heads for the state's target at once, dropping the speed it had.</summary>
        public void SetTarget()
        {
            velocity = Vector3.zero;
        }

        public void OnCharacterStateChanged(CharacterState state)
        {
            if (state.velocity != null)
            {
                velocity = state.velocity;
            }
        }

        /// <summary>Where the character is after time seconds, its velocity turning toward the target velocity.</summary>
        public Vector3 GetPredictedPosition(Vector3 position, Vector3 velocity, Vector3 targetVelocity, float time)
        {
            Vector3 change = targetVelocity - velocity;
            float accelTime = Mathf.Min(time, change.magnitude / ACCELERATION);
            Vector3 acceleration = change.normalized * ACCELERATION;
            Vector3 predicted = position + velocity * accelTime + 0.5f * acceleration * accelTime * accelTime;
            return predicted + targetVelocity * (time - accelTime);
        }

        /// <summary>The position at the game time given.</summary>
        public Vector3 PredictPosition(float time)
        {
            CharacterState state = character.state;
            Vector3 targetVelocity = state != null && state.targetVelocity != null ? (Vector3)state.targetVelocity : Vector3.zero;
            return GetPredictedPosition(transform.position, velocity, targetVelocity, Mathf.Max(0.0f, time - GameTime.local));
        }

        /// <summary>The held ball's position at the game time given: the ball bone carried along.</summary>
        public Vector3 PredictBallPosition(float time)
        {
            Transform ballBone = character.ballBone;
            Vector3 ball = ballBone != null ? ballBone.position : transform.position;
            return ball + (PredictPosition(time) - transform.position);
        }

        /// <summary>
        /// Moves from one point toward another, stopping short of any of the characters given
        /// (and, with boundStage, inside the stage).
        /// </summary>
        public Vector3 ZMoveCollision(Vector3 from, Vector3 to, List<Character> others, bool boundStage)
        {
            Vector3 result = to;
            for (int i = 0; i < others.Count; i++)
            {
                Vector3 other = others[i].position.YZero();
                Vector3 offset = result.YZero() - other;
                if (others[i] != character && offset.magnitude < CLOSE_DISTANCE)
                {
                    result = other + (offset == Vector3.zero ? (from - to).YZero().normalized : offset.normalized) * CLOSE_DISTANCE;
                }
            }
            return boundStage ? Singleton<Stage>.Instance.ZBoundStage(character, result, IsInsideThreePointLine, IsOutsideThreePointLine) : result;
        }

        void Update()
        {
            CharacterState state = character.state;
            float dt = Time.deltaTime;
            if (state == null || dt <= 0.0f)
            {
                return;
            }
            Vector3 targetVelocity = state.targetVelocity != null ? (Vector3)state.targetVelocity : Vector3.zero;
            if (targetVelocity == Vector3.zero && state.targetPosition != null)
            {
                targetVelocity = ((Vector3)state.targetPosition - transform.position).YZero() / ARRIVE_TIME;
            }
            velocity = Vector3.MoveTowards(velocity, targetVelocity, ACCELERATION * dt);
            Vector3 position = transform.position + velocity * dt;
            if (Singleton<Stage>.Instance != null)
            {
                position = Singleton<Stage>.Instance.ZBoundStage(character, position, IsInsideThreePointLine, IsOutsideThreePointLine);
            }
            transform.position = position;
            realVelocity = (position - lastPosition) / dt;
            lastPosition = position;

            float yaw = fCuryaw + Mathf.Clamp(Mathf.DeltaAngle(fCuryaw, state.yaw), -YAW_SPEED * dt, YAW_SPEED * dt);
            yawVelocity = Mathf.DeltaAngle(fCuryaw, yaw) / dt;
            fCuryaw = yaw;
            transform.rotation = Quaternion.Euler(0.0f, fCuryaw, 0.0f);

            closestChar = null;
            float closest = CLOSE_DISTANCE;
            List<Character> all = Character.GetAll();
            for (int i = 0; i < all.Count; i++)
            {
                float distance = Vector3.Distance(all[i].position.YZero(), position.YZero());
                if (all[i] != character && distance < closest)
                {
                    closest = distance;
                    closestChar = all[i];
                }
            }
        }
    }
}

/*
 * Runs a drive-in drill. On enable, the user's skill is moved to the CharacterMove transition, and
 * the helper can pass the ball to the user. ProgressFailure records a failed attempt when a goal
 * is scored or the helper still holds the ball.
 */
using UnityEngine;
using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingDrivein : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Drivein; } }
        bool isAvailablePass = false;

        protected override void OnEnable()
        {
            // The flag is set before base.OnEnable runs.
            ignoreResetPosition = true;
            base.OnEnable();
            user.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
        }

        void Update()
        {

        }

        public void PassToUser()
        {
            if(ball.owner == helper)
            {
                // The helper joins the user's team before passing.
                CharacterManager.ChangeCharacterTeam(helper, user.team);
                helper.GetComponent<AIControl>().OnPass(user);
                isAvailablePass = false;
                helperMode = HelperMode.Stay;
            }
        }

        public void ProgressFailure(bool goalIn)
        {
            // The flag is lowered only around ProgressTask(true, true), so that reset can move
            // positions, and is raised again afterwards.
            ignoreResetPosition = false;
            if (goalIn)
            {
                ProgressTask(true, true);
            }
            else if (ball.owner == helper)
            {
                ProgressTask(true, true);
            }
            ignoreResetPosition = true;
        }

        public override void OnExit()
        {
            isAvailablePass = false;
            ignoreResetPosition = false;
            base.OnExit();
        }
    }
}

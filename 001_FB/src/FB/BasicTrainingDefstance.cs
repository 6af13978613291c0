/*
 * Runs a defensive-stance drill in which the helper, holding the ball, cycles through Move,
 * DriveinReady and Drivein while the user defends. After each drive-in it moves on to another
 * preset spot. PickupByHelper starts the cycle and puts the helper on the Away team. PickupByUser
 * ends the cycle by returning the helper to Home and Stay. The task advances only when the helper
 * is left in Falldown with the ball state naming it.
 */
using UnityEngine;
using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingDefstance : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Defstance; } }
        public Vector3[] helperPositions;
        int helperIndex = 0;
        float moveElapsedTime = 0;
        float driveinElapsedTime = 0;
        const float DRIVEIN_TIME = 2;

        protected override void OnEnable()
        {
            base.OnEnable();
            helperMode = HelperMode.Stay;
            SetHelperPosition(helperPositions[helperIndex], (Singleton<Stage>.Instance.rim.position - helperPositions[helperIndex]).Yaw());
            SetBallPosition(helperPositions[helperIndex]);
            helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner);
        }

        void Update()
        {
            if(helperMode == HelperMode.Move)
            {
                moveElapsedTime += Time.deltaTime;
                // After four seconds of moving, the helper switches to DriveinReady even if it has
                // not arrived. That path skips the rim-facing reset below.
                if(moveElapsedTime > 4)
                {
                    moveElapsedTime = 0;
                    helperMode = HelperMode.DriveinReady;
                }

                // On arrival the helper turns to face the rim and joins the Away team.
                if(AIControlUtil.CloseEnough(helper.position, helperPositions[helperIndex]))
                {
                    moveElapsedTime = 0;
                    helperMode = HelperMode.DriveinReady;
                    helper.Reset(helper.position, (Singleton<Stage>.Instance.rim.position - helper.position).Yaw());
                    CharacterManager.ChangeCharacterTeam(helper, CharacterState.Team.Away);
                }
            }
            // The drive-in timer runs only while the helper is shoot-marked and keeps its value
            // otherwise. For example, 1.5 s marked, then unmarked, then 0.5 s marked again starts
            // the drive-in.
            if (helperMode == HelperMode.DriveinReady && helper.stat.isShootMarked() == true)
            {
                driveinElapsedTime += Time.deltaTime;
                if (driveinElapsedTime >= DRIVEIN_TIME)
                {
                    helper.GetComponent<AIControl>().OnDrivein(false);
                    helperMode = HelperMode.Drivein;
                    driveinElapsedTime = 0;
                }
            }
            // Once the helper's previous state was Drivein, the drive-in has ended, so a new spot
            // is chosen and the Move phase starts again.
            if(helperMode == HelperMode.Drivein && helper.prevState.behaviour == CharacterBehaviour.ID.Drivein)
            {
                helperIndex = RandomEx.SelectNewIndex(helperPositions, helperIndex);
                helper.GetComponent<AIControl>().OnMove(helperPositions[helperIndex]);
                helperMode = HelperMode.Move;
            }
        }

        public void ProgressTaskbyDefstance(string description)
        {
            if(ball.state.charID == helper.charID && helper.state.behaviour == CharacterBehaviour.ID.Falldown)
            {
                ProgressTask(false, true);
                uiController.basicTrainingDialogue.ShowDescription(description);
            }
        }

        public void PickupByUser(string description)
        {
            if (ball.owner == user)
            {
                CharacterManager.ChangeCharacterTeam(helper, CharacterState.Team.Home);
                uiController.basicTrainingDialogue.ShowDescription(description);
                // Stay takes the helper out of every phase checked in Update.
                helperMode = HelperMode.Stay;
            }
        }

        public void CollectBallByHelper()
        {
            // Pickup mode is what lets PickupByHelper accept the catch that follows.
            helperMode = HelperMode.Pickup;
            helper.GetComponent<AIControl>().OnPickup();
        }

        public void PickupByHelper(int taskIndex)
        {
            if(ball.owner == helper && (helperMode == HelperMode.Stay || helperMode == HelperMode.Pickup))
            {
                if(!isCompleteTask(taskIndex))
                {
                    helperIndex = RandomEx.SelectNewIndex(helperPositions, helperIndex);
                    helper.GetComponent<AIControl>().OnMove(helperPositions[helperIndex]);
                    helperMode = HelperMode.Move;
                    CharacterManager.ChangeCharacterTeam(helper, CharacterState.Team.Away);
                }
            }
        }
    }
}

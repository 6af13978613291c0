/*
 * Runs a 1-on-1 versus step against the helper. OnEnableCoroutine resets the score, sets status
 * modes and waits five seconds. It then waits until GameTime.matchRemain drops below zero,
 * switches back to tutorial mode and progresses task 0. Until Resume sets isGaming, Update drives
 * a scripted helper that picks up loose balls and shoots, pausing 3.5 seconds after it gains the
 * ball during AttackReady. Resume switches to single 1-on-1 mode, shows the game UI and hands the
 * helper to its competitive AI. StartFollowing and StopFollowing manage a coroutine that moves the
 * helper toward the ball.
 */
using UnityEngine;
using System.Collections;

namespace FB
{
	public class VersusTutorial : TutorialBehaviour
	{
		bool shootable = false;
		/// <summary>
		/// Latched once per AttackReady possession so the shot delay starts only once; HelperShoot
		/// clears it when the delay runs out.
		/// </summary>
		bool isPrevState = false;
		float waitTime = 0;
		/// <summary>
		/// Seconds the helper must wait, counted in HelperShoot, before it may shoot.
		/// </summary>
		const float SHOT_TIME = 3.5f;
		
		bool isGaming = false;

        #region Properties
        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Keep; }
        }
        #endregion

        public override IEnumerator OnEnableCoroutine()
        {
			HostController.Instance.host.ResetScore();
            Singleton<GameManager>.Instance.manual = false;
            helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Loser);
			user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.WinnerOnlyTwoPoints);

			Singleton<GameManager>.Instance.ui.plays.skillName.gameObject.SetActive(true);
			Singleton<GameManager>.Instance.ui.plays.playHelper.gameObject.SetActive(false);

			yield return new WaitForSeconds(5f);

			// The loop ends only when matchRemain becomes negative.
			while(GameTime.matchRemain >= 0)
				yield return null;

			GameModeHelper.SetGameMode(GameMode.TUTORIAL);
			ProgressTask(0);
        }

		public void Resume(bool value)
		{
			CharacterManager.ChangeCharacterTeam (helper, 1);
			GameModeHelper.SetGameMode(GameMode.SINGLE_1ON1);

			Singleton<GameManager>.Instance.ui.SetControlUI(value);
			Singleton<GameManager>.Instance.ui.SetCommonUI(value);
			Singleton<GameManager>.Instance.ui.commons.scoreBoard.Initialize();
			Singleton<GameManager>.Instance.ui.commons.scoreBoard.root.SetActive(true);
			helper.GetComponent<AIControl>().StartTutorialCompete();

            isGaming = true;
		}

		void Update()
		{
			if (!isGaming)
			{
				// For example, if the helper gains the ball during AttackReady, waitTime restarts
				// at 0 and HelperShoot returns early every frame until 3.5 seconds have
				// accumulated.
				if (!isPrevState && state.behaviour == GameBehaviour.ID.AttackReady && ball.IsOwner(helper.charID))
				{
					shootable = true;
					waitTime = 0;
					isPrevState = true;
				}

				MovetoPickUp();
				HelperShoot();
			}
		}

		public void MovetoPickUp()
		{
			if (!isGaming)
			{
				if (ball.state.behaviour == BallBehaviour.ID.PHYSICS || ball.IsLooseBall())
				{
					helperMode = HelperMode.Pickup;
					helper.GetComponent<AIControl>().OnPickup();
					// Going for a pickup makes the helper eligible to shoot again once it holds
					// the ball.
					shootable = true;
				}
				else
				{
					helperMode = HelperMode.Stay;
				}
			}
		}
		public void HelperShoot()
		{
			if (!isGaming)
			{
				if (isPrevState)
				{
					waitTime += Time.deltaTime;

					if (waitTime >= SHOT_TIME)
					{
						waitTime = 0;
						isPrevState = false;
					}
					else
					{
						return;
					}
				}

				if (ball.IsOwner(helper.charID) == true && shootable == true)
				{
					helperMode = HelperMode.ShootReady;
				}
				// Shooting also needs the game behaviour to be Playing, so ShootReady can persist
				// across frames until play resumes.
				if (helperMode == HelperMode.ShootReady && ball.state.behaviour == BallBehaviour.ID.OWNED && state.behaviour == GameBehaviour.ID.Playing)
				{
					helper.GetComponent<AIControl>().OnShot();
					helperMode = HelperMode.Stay;
					shootable = false;
				}
			}
		}

		Coroutine coroutine = null;

		public void StartFollowing()
		{
			if (!isGaming)
			{
				if (!ball.IsOwner(helper.charID))
				{ 
					// Only one following coroutine runs at a time; a repeat call while it runs
					// does nothing.
					if (coroutine == null)
						coroutine = StartCoroutine (FollowingCoroutine());
				}
				else
				{
					// Following stops once the helper has the ball.
					if (coroutine != null)
						StopCoroutine(coroutine);
					coroutine = null;
				}
			}
		}
		
		public void StopFollowing()
		{
			if (coroutine != null)
				StopCoroutine(coroutine);
			coroutine = null;
		}
		
		IEnumerator FollowingCoroutine ()
		{
			while (true)
			{
				// The helper moves toward the ball's flattened position in both branches; only its
				// behaviour differs, CharacterMove when far from the user and Defstance when
				// close.
				if (!AIControlUtil.CloseEnoughDefence(helper, Character.user))
				{
					helper.skill.ProcessFBTransition (CharacterBehaviour.ID.CharacterMove);
					helper.GetComponent<AIControl> ().OnMove (ball.position.YZero ());
					helperMode = HelperMode.Move;
				}
				else
				{
					helper.skill.ProcessFBTransition(CharacterBehaviour.ID.Defstance);
					helper.GetComponent<AIControl> ().OnMove (ball.position.YZero ());
					helperMode = HelperMode.Move;
				}
				
				// The move is re-evaluated once per second until the coroutine is stopped.
				yield return new WaitForSeconds (1.0f);
			}
		}

		public override void OnExit()
		{
            Singleton<GameManager>.Instance.npcController.MCU.SetActive(false);
		}
	}
}

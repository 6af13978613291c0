/*
 * Runs the helper characters in skill training. Initialize creates two helpers. ResetAI with a
 * SkillTrainingTable row then places the user and helpers, sets teams and builds one TrainingAI
 * per aiType entry, and Update runs those AIs every frame while isOn is set. When Ai_ChangeTeam is
 * on, ball possession moves both helpers between the HOME and AWAY teams. A Recorder is attached
 * through AssignRecorder: AI_recorder writes a marker into its AI stream, and SubscribeFeeds makes
 * playback of that stream call AT_Behaviour. Initialize and AssignRecorder must run before
 * ResetAI(table, ...), which uses both helper and recorder.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
	public class TrainingAIController : MonoBehaviour
	{
		//what team im controlling now
		int currentAITeam;
		//flg for initialization
		bool isOn = false;
		//if ai team is 2v2, we need to switch team when we rebound a ball
		public bool Ai_ChangeTeam = false;

		/// <summary>
		/// Height given to every position read from the table and to the ball resets; the table
		/// strings carry only X and Z.
		/// </summary>
		private const float FIXED_Y_HEIGHT = 0.12f;

		/// <summary>
		/// Filled by ResetAI(table, ...) in aiType order and emptied by both ResetAI overloads.
		/// AIUpdate and AT_Behaviour walk it.
		/// </summary>
		List<TrainingAI> aiList = new List<TrainingAI>();

		/// <summary>
		/// Slots 0 and 1 hold the characters created in Initialize. Index i also matches aiSet
		/// entry i and the slot number passed to each AI.
		/// </summary>
		public Character[] helper = new Character[2];
		/// <summary>
		/// Set per aiType entry from that entry's thousands digit; the index is the AI's slot.
		/// </summary>
		public bool[] passRequested = new bool[2];

		//class to record demo
		public Recorder recorder;

		private static LuaFunction m_Hook_Initialize;
		private static LuaFunction m_Fix_Initialize;
		/// <summary>
		/// When the hook is set, its first return value, converted to bool, is returned instead.
		/// Animations are rebuilt for the user's model plus both helper IDs before the helpers are
		/// created, and both helpers start inactive until ResetAI(table, ...) activates them.
		/// </summary>
		public bool Initialize()
		{
			if (m_Hook_Initialize != null)
				return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
			if (m_Fix_Initialize != null)
				m_Fix_Initialize.Call(new object[] { this });
			//temporary bodyshape fix
			int mainPlayerModel = (int)GameManager.Instance.characterInfos[0].model;
			GameManager.Instance.animationContainer.ResetCharacterAnimationWithNewBodyShapes(
				new string[] {
					CharacterTable.Find_id(mainPlayerModel).bodyShape,
					CharacterTable.Find_id((int)Character.ID.Westbrook).bodyShape,
					CharacterTable.Find_id((int)Character.ID.Anthony).bodyShape
			});

			helper[0] = CharacterManager.CreateAI((uint)Character.ID.Westbrook, "playername_11");
			helper[1] = CharacterManager.CreateAI((uint)Character.ID.Anthony, "playername_4");

			CharacterManager.ActiveCharacter(false, helper[0]);
			CharacterManager.ActiveCharacter(false, helper[1]);

			return true;
		}

		private static LuaFunction m_Hook_AssignRecorder;
		private static LuaFunction m_Fix_AssignRecorder;
		public void AssignRecorder(Recorder _recorder)
		{
			if (m_Hook_AssignRecorder != null)
			{
				m_Hook_AssignRecorder.Call(new object[] { this, _recorder });
				return;
			}
			if (m_Fix_AssignRecorder != null)
				m_Fix_AssignRecorder.Call(new object[] { this, _recorder });
			recorder = _recorder;
		}

		private static LuaFunction m_Hook_SubscribeFeeds;
		private static LuaFunction m_Fix_SubscribeFeeds;
		public void SubscribeFeeds()
		{
			if (m_Hook_SubscribeFeeds != null)
			{
				m_Hook_SubscribeFeeds.Call(new object[] { this });
				return;
			}
			if (m_Fix_SubscribeFeeds != null)
				m_Fix_SubscribeFeeds.Call(new object[] { this });
			// Needs recorder assigned first. The AI stream must already exist in the recorder, or
			// the subscription is silently skipped.
			recorder.Subscribe_b("AI", AT_Behaviour);
		}

		private static LuaFunction m_Hook_AT_Behaviour;
		private static LuaFunction m_Fix_AT_Behaviour;
		/// <summary>
		/// value is not used. Each delivered AI entry triggers AT_Behaviour on every current AI.
		/// </summary>
		public void AT_Behaviour(bool value)
		{
			if (m_Hook_AT_Behaviour != null)
			{
				m_Hook_AT_Behaviour.Call(new object[] { this, value });
				return;
			}
			if (m_Fix_AT_Behaviour != null)
				m_Fix_AT_Behaviour.Call(new object[] { this, value });
			foreach (TrainingAI ai in aiList)
			{
				ai.AT_Behaviour();
			}
		}

		private static LuaFunction m_Hook_AI_recorder;
		private static LuaFunction m_Fix_AI_recorder;
		public void AI_recorder()
		{
			if (m_Hook_AI_recorder != null)
			{
				m_Hook_AI_recorder.Call(new object[] { this });
				return;
			}
			if (m_Fix_AI_recorder != null)
				m_Fix_AI_recorder.Call(new object[] { this });
			if (recorder != null)
			{
				// Has an effect only while the recorder is in Record mode. The stored true is a
				// marker whose value AT_Behaviour ignores.
				recorder.Record("AI", true);
			}
		}

		private static LuaFunction m_Hook_Update;
		private static LuaFunction m_Fix_Update;
		/// <summary>
		/// Does nothing until ResetAI(table, ...) sets isOn.
		/// </summary>
		void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(new object[] { this });
				return;
			}
			if (m_Fix_Update != null)
				m_Fix_Update.Call(new object[] { this });
			if (!isOn)
				return;
			// A ball holder outside the attacking team switches the game behaviour to
			// MatchWaiting, and this is re-applied every frame the condition holds.
			if (null != Singleton<Ball>.Instance.owner && Singleton<Ball>.Instance.owner.team != HostController.Instance.host.state.attackTeam)
			{
				HostController.UpdateGameBehaviour(GameBehaviour.ID.MatchWaiting);
			}
			// Team swaps need the change flag and a ball holder. The user holding the ball while
			// the helpers are on the other team moves both helpers to HOME; a helper holding it
			// while on the user's team moves both to AWAY. On a frame with a swap, the AIs are not
			// updated.
			if (Ai_ChangeTeam && null != Singleton<Ball>.Instance.owner)
			{
				if (Singleton<Ball>.Instance.owner.charID == Character.user.charID && Character.user.team != helper[0].team)
				{
					CharacterManager.ChangeCharacterTeam(helper[0], (int)OwnedCharacter.Teams.HOME);
					CharacterManager.ChangeCharacterTeam(helper[1], (int)OwnedCharacter.Teams.HOME);
				}
				else if ((Singleton<Ball>.Instance.owner.charID == helper[0].charID || Singleton<Ball>.Instance.owner.charID == helper[1].charID)
					&& Character.user.team == helper[0].team)
				{
					CharacterManager.ChangeCharacterTeam(helper[0], (int)OwnedCharacter.Teams.AWAY);
					CharacterManager.ChangeCharacterTeam(helper[1], (int)OwnedCharacter.Teams.AWAY);
				}
				else
				{
					AIUpdate();
				}
			}
			else
			{
				AIUpdate();
			}
			// Runs on every frame while isOn is set, after the AI update or team swap.
			HostController.UpdateGameBehaviour();
		}

		/// <summary>
		/// Seconds waited since the last reset; the AIs stay idle until this reaches 1.
		/// </summary>
		float delay_time;
		private static LuaFunction m_Hook_ResetDelayTime;
		private static LuaFunction m_Fix_ResetDelayTime;
		public void ResetDelayTime()
		{
			if (m_Hook_ResetDelayTime != null)
			{
				m_Hook_ResetDelayTime.Call(new object[] { this });
				return;
			}
			if (m_Fix_ResetDelayTime != null)
				m_Fix_ResetDelayTime.Call(new object[] { this });
			delay_time = 0.0f;
		}

		private static LuaFunction m_Hook_AIUpdate;
		private static LuaFunction m_Fix_AIUpdate;
		private void AIUpdate()
		{
			if (m_Hook_AIUpdate != null)
			{
				m_Hook_AIUpdate.Call(new object[] { this });
				return;
			}
			if (m_Fix_AIUpdate != null)
				m_Fix_AIUpdate.Call(new object[] { this });
			// Example: at 60 fps, about 60 frames pass after a reset before the first AI update.
			if (delay_time < 1.0f)
			{
				delay_time += Time.deltaTime;
				return;
			}
			for (int i = 0; i < aiList.Count; ++i)
			{
				aiList[i].Update();
			}
		}

		private static LuaFunction m_Hook_ResetAI;
		private static LuaFunction m_Fix_ResetAI;
		/// <summary>
		/// Ends a drill: drops the AIs, hides both helpers, clears isOn so Update stops, and passes
		/// 999 to SetActiveStageObjects.
		/// </summary>
		public void ResetAI()
		{
			if (m_Hook_ResetAI != null)
			{
				m_Hook_ResetAI.Call(new object[] { this });
				return;
			}
			if (m_Fix_ResetAI != null)
				m_Fix_ResetAI.Call(new object[] { this });
			aiList.Clear();
			Ai_ChangeTeam = false;
			CharacterManager.ActiveCharacter(false, helper[0]);
			CharacterManager.ActiveCharacter(false, helper[1]);

			isOn = false;
			Stage.Instance.SetActiveStageObjects(999);
			delay_time = 0.0f;
		}

		/// <summary>
		/// Table strings wrap each set in braces, such as {1.5,3}{2,4}. Splitting on braces gives
		/// one string per set, and splitting that on the comma gives X and Z.
		/// </summary>
		private char[] setSeperators = new char[] { '{', '}' };
		private char[] vectorSeperators = new char[] { ',', };
		private Vector3[] Ai_Pos = new Vector3[2];//helper[i]'s Position.
		private bool[] Ai_Placed = new bool[2];//whether helper[i] was placed by the table.
		/// <summary>
		/// Number of helpers placed by the last ResetAI(table, ...).
		/// </summary>
		private int AI_Count=0;

		private static LuaFunction m_Hook_ResetAiPosition;
		private static LuaFunction m_Fix_ResetAiPosition;
		public void ResetAiPosition()
		{
			if (m_Hook_ResetAiPosition != null)
			{
				m_Hook_ResetAiPosition.Call(new object[] { this });
				return;
			}
			if (m_Fix_ResetAiPosition != null)
				m_Fix_ResetAiPosition.Call(new object[] { this });

			// Restores each placed helper to the position stored in Ai_Pos.
			for (int i = 0; i < Ai_Pos.Length; ++i)
			{
				if (Ai_Placed[i])
				{
					helper[i].Reset(Ai_Pos[i],0);
				}
			}
		}

		/// <summary>
		/// Sets up a drill from one table row and needs recorder assigned. The user is placed from
		/// myPosition only when the recorder mode is None; otherwise the user is not moved. An
		/// aiTeam of None deactivates both helpers and leaves isOn false. Home puts the AIs on team
		/// 0 and any other value puts them on team 1, while the user always goes to team 0.
		/// </summary>
		public void ResetAI(SkillTrainingTable.Row table, TrainingBehaviour trainingBehaviour)
		{
			GameManager.Instance.animationContainer.EnableBallAnimFind();

			aiList.Clear();
			Ai_ChangeTeam = false;
			delay_time = 0.0f;

			//activate area
			Stage.Instance.SetActiveStageObjects(table.sArea);
			//main player position
			if (recorder.mode == Recorder.Mode.None)
			{
				string[] myPos = table.myPosition.Split(setSeperators, StringSplitOptions.RemoveEmptyEntries);
				string[] myPosXZ = myPos[0].Split(vectorSeperators, StringSplitOptions.RemoveEmptyEntries);
				// Example: a myPosition of {1.5,3} places the user at (1.5, 0.12, 3) with yaw 0.
				Vector3 myPosXZ_Vec3 = new Vector3(float.Parse(myPosXZ[0], System.Globalization.CultureInfo.InvariantCulture), FIXED_Y_HEIGHT, float.Parse(myPosXZ[1], System.Globalization.CultureInfo.InvariantCulture));
				Character.user.Reset(myPosXZ_Vec3, 0);
			}

			//is teamPlay? who is the teamate?
			if (table.aiTeam == "None")
			{
				CharacterManager.ActiveCharacter(false, helper[0]);
				CharacterManager.ActiveCharacter(false, helper[1]);
				isOn = false;
				return;
			}
			isOn = true;
			if (table.aiTeam == "Home")
			{
				currentAITeam = 0;
			}
			else
			{
				currentAITeam = 1;
			}
			CharacterManager.ChangeCharacterTeam(Character.user, 0);


			//set up Ai position
			string[] aiSet = table.aiSet.Split(setSeperators, StringSplitOptions.RemoveEmptyEntries);
			AI_Count = 0;
			// Cleared first so ResetAiPosition restores only the helpers this row placed.
			Array.Clear(Ai_Placed, 0, Ai_Placed.Length);
			for (int i = 0; i < 2; i++)
			{
				// A missing set, or one with no comma such as {0}, leaves that helper inactive.
				// Otherwise the helper joins the AI team at the parsed X and Z.
				if (aiSet.Length <= i)
				{
					CharacterManager.ActiveCharacter(false, helper[i]);
				}
				else
				{
					string[] aiPos = aiSet[i].Split(vectorSeperators, StringSplitOptions.RemoveEmptyEntries);
					if (aiPos.Length == 1)
					{
						CharacterManager.ActiveCharacter(false, helper[i]);
					}
					else
					{
						CharacterManager.ActiveCharacter(true, helper[i]);
						CharacterManager.ChangeCharacterTeam(helper[i], currentAITeam);
						Vector3 aiPosXZ = new Vector3(float.Parse(aiPos[0], System.Globalization.CultureInfo.InvariantCulture), FIXED_Y_HEIGHT, float.Parse(aiPos[1], System.Globalization.CultureInfo.InvariantCulture));
						helper[i].Reset(aiPosXZ, 0);
						Ai_Pos[i] = aiPosXZ;
						Ai_Placed[i] = true;
						AI_Count++;
					}
				}
			}
			// Each aiType code packs two fields: a thousands digit of 9 sets passRequested, and
			// the remainder after dividing by 1000 picks the AI class. Example: {9004}{5} makes
			// slot 0 a ShootTrainingAI with a pass request and slot 1 a DefenseTrainingAI without
			// one.
			int[] ai_array = Array.ConvertAll(table.aiType.Split(setSeperators, StringSplitOptions.RemoveEmptyEntries), int.Parse);
			for(int i=0;i<ai_array.Length;++i)
			{
				if ((ai_array[i]/1000) == 9)
				{
					passRequested[i] = true;
				}
				else
				{
					passRequested[i] = false;
				}
				// A remainder with no case adds no AI for that slot. Remainders 4, 342, 343, 6, 7,
				// 21, 301, 308 and 102 turn on Ai_ChangeTeam when the AI team is 1; 27, 5 and 231
				// leave it off.
				switch (ai_array[i]%1000)
				{
					case 4:
						ShootTrainingAI newAI = new ShootTrainingAI();
						newAI.Initialize(this, trainingBehaviour,i);
						aiList.Add(newAI);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 27:
						AutoDefstanceTrainingAI newAI6 = new AutoDefstanceTrainingAI();
						newAI6.Initialize(this, trainingBehaviour,i);
						aiList.Add(newAI6);
						// Remainders 27 and 5 also place the ball at (0, 0.12, 20.15).
						Ball.Reset(new Vector3(0, FIXED_Y_HEIGHT, 20.15f));
						break;
					case 342:
						// A non-empty animationClip in the row replaces this default clip.
						string clipName = "dunk_kobe";
						if (!string.IsNullOrEmpty(table.animationClip))
						{
							clipName = table.animationClip;
						}
						DunkBlockTrainingAI newAI12 = new DunkBlockTrainingAI(clipName);
						newAI12.Initialize(this, trainingBehaviour,i);
						aiList.Add(newAI12);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 343:
						DriveInJumpShotBlockTrainingAI newAI13 = new DriveInJumpShotBlockTrainingAI ();
						newAI13.Initialize (this, trainingBehaviour, i);
						aiList.Add (newAI13);
						if (currentAITeam == 1) {
							Ai_ChangeTeam = true;
						}
					break;
					case 5:
						DefenseTrainingAI newAI2 = new DefenseTrainingAI();
						newAI2.Initialize(this, trainingBehaviour,i);
						aiList.Add(newAI2);
						Ball.Reset(new Vector3(0, FIXED_Y_HEIGHT, 20.15f));
						break;
					case 6:
						PassTrainingAI newAI3 = new PassTrainingAI();
						newAI3.Initialize(this, trainingBehaviour,i);
						aiList.Add(newAI3);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 7:
						DribbleTrainingAI newAI4 = new DribbleTrainingAI();
						newAI4.Initialize(this, trainingBehaviour, i);
						aiList.Add(newAI4);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 21:
						DriveinTrainingAI newAI5 = new DriveinTrainingAI();
						// Remainders 21, 301 and 308 all build a DriveinTrainingAI and differ only
						// in the behaviour ID passed to it.
						newAI5.Initialize(this, trainingBehaviour, i, CharacterBehaviour.ID.Drivein);
						aiList.Add(newAI5);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 301:
						DriveinTrainingAI newAI7 = new DriveinTrainingAI();
						newAI7.Initialize(this, trainingBehaviour, i, CharacterBehaviour.ID.Crossover);
						aiList.Add(newAI7);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 308:
						DriveinTrainingAI newAI8 = new DriveinTrainingAI();
						newAI8.Initialize(this, trainingBehaviour, i, CharacterBehaviour.ID.DriveinFakeBack);
						aiList.Add(newAI8);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 102:
						AlleyoopDunkTrainingAI newAI9 = new AlleyoopDunkTrainingAI();
						newAI9.Initialize(this, trainingBehaviour, i);
						aiList.Add(newAI9);
						if (currentAITeam == 1)
						{
							Ai_ChangeTeam = true;
						}
						break;
					case 231:
						TenacityTrainingAI newAI10 = new TenacityTrainingAI();
						newAI10.Initialize(this, trainingBehaviour, i);
						aiList.Add(newAI10);
						break;
					default:
						break;
				}
			}
		}
	}
}

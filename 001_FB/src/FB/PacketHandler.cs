/*
 * Receives network packets once per frame and routes each one, by its message ID, to a handler
 * that updates the game, character, ball or UI singletons, or that answers the sender through
 * Messenger. Update reads into the shared packetPool list, ProcessGamePacket drains that list
 * front to back, and ProcessGamePacketInternal drops packets that arrive before the player is
 * ready and then picks the handler. Most handlers first check a pair of static Lua functions: a
 * Hook, which runs instead of the C# body, and a Fix, which runs first and lets the C# body
 * continue. Many handlers also work out the sending character's ID from the packet channel before
 * passing the message on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FB.Network;

using DebugStream = System.IO.StreamWriter;
using LuaInterface;

namespace FB
{
    /// <summary>
    /// Unity component whose Update the engine calls once per frame; everything else in the class
    /// runs from that call.
    /// </summary>
    public class PacketHandler : MonoBehaviour
    {
        /// <summary>
        /// Buffer reused across frames and kept by this instance. SerializeField makes Unity
        /// serialize the list and show it in the Inspector. A packet stays in the list only until
        /// ProcessGamePacket takes it off the front, so the list keeps arrival order.
        /// </summary>
        [SerializeField]
        private List<Packet> packetPool = new List<Packet>();

        /// <summary>
        /// Per-frame entry point. A Lua Hook takes over the whole frame, so no packets are read or
        /// dispatched in C#. A Fix only runs first, and the normal read-and-dispatch path follows.
        /// </summary>
        public void Update(){
			if(null != m_Hook_Update){ m_Hook_Update.Call(this);  return; }			///Lua
			/*Lua_Lua-to-Cpp*/if(m_Fix_Update != null) {m_Fix_Update.Call (this); }

			// With no connection nothing is read or dispatched, and any packets still in the pool
			// wait for a later connected frame.
			if (!Messenger.IsConnected ()) {
				return;
			}

			// The pool is handed to Messenger.ReadAll, and the dispatch below works only on what
			// the list holds after this call.
			Messenger.ReadAll( packetPool );

            // Runs only when both debug flags are on, and serializes each message to JSON with
            // Newtonsoft.Json. The loop only reads the pool, so it does not change which packets
            // are dispatched.
            if (Define.IN_TYPE_DEBUG && Define.OUT_TYPE_DEBUG)
            { 
			foreach ( Packet pack in packetPool ) {
                    string json = Newtonsoft.Json.JsonConvert.SerializeObject(pack.message);
                    if (pack.messageID == (int)PacketID.CHARACTERSTATE)
                    {
                        if (json.Contains("\"behaviour\":7,"))
                        {
                        }

                        // continue only moves this debug loop to the next packet; character state
                        // packets are still dispatched later in this frame.
                        continue;
                    }

                    // Heartbeat and mentor messages are also passed over by this loop only, and
                    // they still reach their handlers below.
                    if (pack.messageID == (int)PacketID.HEARTBEAT || pack.messageID == (int)PacketID.MENTOR_MSG)
                    {
                        continue;
                    }
                }
            }

            // Dispatch runs in the same frame as the read, so packets are handled in the frame
            // they were read.
            ProcessGamePacket();
        }

        /// <summary>
        /// Empties the pool in arrival order, one packet at a time. A Hook here replaces the
        /// draining entirely, so packets stay in the pool unless the Lua function deals with them.
        /// </summary>
        private void ProcessGamePacket()
        {
            if (null != m_Hook_ProcessGamePacket) { m_Hook_ProcessGamePacket.Call(this);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessGamePacket != null) { m_Fix_ProcessGamePacket.Call(this); }

			while (packetPool.Count > 0) {
				Packet packet = packetPool[0];

				// The packet is removed before dispatch. If a handler throws, this packet is
				// already gone, the exception leaves Update, and the remaining packets are handled
				// in a later frame.
				packetPool.RemoveAt (0);

				ProcessGamePacketInternal (packet);
			}
		}

		/// <summary>
		/// Handles a single packet by casting its integer messageID to PacketID.
		/// </summary>
		private void ProcessGamePacketInternal(Packet packet) {

			// Until GameManager reports IsReady2Play, only the seven setup IDs listed below get
			// through. Any other packet, for example a BALLSTATE that arrives while loading, is
			// dropped for good, because it was already taken out of the pool.
			if( !Singleton<GameManager>.Instance.IsReady2Play ) {
				switch( (PacketID)packet.messageID ) {
				case PacketID.CHARACTERINFO:
				case PacketID.HEARTBEAT:
				case PacketID.SUBSCRIBECHANNEL:
				case PacketID.PING:
				case PacketID.LOADINGSTATES:
				case PacketID.CHARACTERINFOS:
				case PacketID.C2SREADY2PLAY:
					break;
				default:
					return;
				}
			}

			// Picks the handler. IDs with no case here, and STOPPACKET, are read and then ignored.
			switch( (PacketID)packet.messageID ) {
			case PacketID.C2SREADY2PLAY:
				// The as cast assumes the message is a C2SReady2Play. Its data value picks one of
				// three GameManager notifications, and any value other than 0, 1 or 2 does
				// nothing.
				C2SReady2Play c2s = packet.message as C2SReady2Play; // fbprotocol.hpp 에서 네임스페이스와 클래스 이름을 자동으로 일치시키기 위해 패킷의 맨 마지막 구조체 이름 변경 함
				if(c2s.data == 0) {
					ProcessReady2Play(packet);
				}else if(c2s.data == 1) {
					ProcessRejoinDone(packet);
				}else if(c2s.data == 2) {
					ProcessClientIsLoadingOnPlaying(packet);
				}
				break;

			case PacketID.OBCTRL:
				ProcessObserverLoad(packet);
				break;

			case PacketID.BALLSTATE:
				ProcessBallState(packet);
				break;

			case PacketID.GAMERESETCMD:
				ProcessGameResetCmd(packet);
				break;

			case PacketID.CHARACTERSTATE:
				ProcessCharacterState(packet);
				break;

			case PacketID.GAMESTATE:
				ProcessGameState(packet);
				break;

			case PacketID.MATCHRESULTS:
				ProcessMatchResults(packet);
				break;

			case PacketID.LOGOUT:
				ProcessLogOut(packet);
				break;

			case PacketID.SUBSCRIBECHANNEL:
				ProcessSubscribeChannel(packet);
				break;

			case PacketID.CHANGECHARACTERTYPE:
				ProcessChangeCharacterType(packet);
				break;

			case PacketID.CHARACTERINFOS:
				ProcessCharacterInfos(packet);
				break;

			case PacketID.CHAT:
				ProcessChat(packet);
				break;

			case PacketID.CHARACTERSTATEREQ:
				ProcessCharacterStateReq(packet);
				break;

			case PacketID.HEARTBEAT:
				ProcessHeartBeat(packet);
				break;

			case PacketID.LOADINGSTATES:
				ProcessLoadingState(packet);
				break;

			// Ping is the one case that goes straight to another component, the game time
			// synchronizer, with no Lua hook or fix in between.
			case PacketID.PING:
				Singleton<GameManager>.Instance.gameTimeSynchronizer.ProcessPing(packet);
				break;

			case PacketID.OPTIMALHOST:
				ProcessOptimalHost(packet);
				break;

			case PacketID.RECOVERYCHARACTERSTATE:
				ProcessRecoveryCharacterState(packet);
				break;

			case PacketID.FREEZEUSER:
				ProcessFreezeUser(packet);
				break;

			case PacketID.CHARACTERSTATEBAK:
				ProcessCharacterstateBak(packet);
				break;

			case PacketID.ACTIONFAIL:
				ProcessActionFail(packet);
				break;

			case PacketID.SETTINGPACKETINDEX:
				ProcessSettingPackIndex(packet);
				break;

			case PacketID.COLLISION:
				ProcessCollision(packet);
				break;

			case PacketID.STOP:
				ProcessStop(packet);
				break;

			case PacketID.DEBUG_CALCU_LOG:
				ProcessCalCulLog (packet);
				break;

			case PacketID.FALLBACK:
				ProcessFallBack (packet);
				break;

			case PacketID.SKYCALLBACK:
				ProcessSkyServerCallBack (packet);
				break;

			case PacketID.BALLPOS:
				ProcessBallPos(packet);
				break;

			case PacketID.MOVEPACKET:
				ProcessMove(packet);
				break;

			// Packets with this ID are accepted and do nothing, unlike STOP, which goes to
			// ProcessStop.
			case PacketID.STOPPACKET:
				break;

			case PacketID.DEFENCEPACKET:
				ProcessDefence(packet);
				break;

			case PacketID.MOVESTEPBACK:
				ProcessMoveStepBack(packet);
				break;

			// Pending action packets and their action-fail variant share one handler, which reads
			// both as a PendingActionPacket.
			case PacketID.PENDINGACTIONPACKET:
				ProcessPendingCharBehavPacket(packet);
				break;

			case PacketID.ACTIONFAIL_PENDINGACTIONPACKET:
				ProcessPendingCharBehavPacket(packet);
				break;

			case PacketID.DEBUG_POSITIONPACKET:
				ProcessDebugPostion (packet);
				break;

			case PacketID.DRIVEINCOOLTIMEPACKET:
                    ProcessDriveInCoolTime(packet);
				break;

			case PacketID.FEVERGAGEPACKET:
                    ProcessFeverGagePacket(packet);
				break;

			case PacketID.DEBUG_FEVERGAGEPACKET:
                    ProcessDebugFeverGagePacket(packet);
                    break;

            case PacketID.S2CSYNCCHARPOS:
                    ProcessSyncCharPos(packet);
				break;

			case PacketID.SEND_FALLDOWN:
                    ProcessSendFallDown(packet);
                    break;

			case PacketID.MARK_CHECK:
                    ProcessMarkCheck(packet);
                    break;

			case PacketID.MENTO_CHANGESTAT:
                    ProcessChangeStat(packet);
                    break;

			case PacketID.DEBUG_MENTOPACKET:
                    ProcessChangeHelper(packet);
                    break;

			case PacketID.SCOREBOARDPACKET:
                    ProcessScoreboardPacket(packet);
                    break;

			case PacketID.MVPPACKET:
                    ProcessMVPPacket(packet);
                    break;

			case PacketID.MENTOR_ENABLEPACKET:
                    ProcessMentorEnablePacket (packet);
				break;
                case PacketID.S2CSETCHARACTERPOS:
                    ProcessS2CSetCharacterPos(packet);
                    break;
                case PacketID.OWNBALLNOTICE:
                    ProcessOwnBallNotice(packet);
                    break;
                case PacketID.OBEXPOSENOTICE:
                    ProcessObserverRecommend(packet);
                    break;

                case PacketID.COOLDOWNNOTICE:
                    ProcessCooldownNoticePacket(packet);
                    break;
            default:
				break;
			}
		}

		/// <summary>
		/// Reacts to observer control messages. Only ObGameStarted has an effect, telling
		/// GameManager to load the observer view; cache begin and cache end are accepted and
		/// ignored.
		/// </summary>
		private void ProcessObserverLoad(Packet packet) {

            if (null != m_Hook_ProcessObserverLoad) { m_Hook_ProcessObserverLoad.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessObserverLoad != null) { m_Fix_ProcessObserverLoad.Call(this, packet); }

			ObCtrl message = (ObCtrl)packet.message;
			// A direct cast of a null message gives null, so this guard returns for a packet with
			// no message. A message of another type throws InvalidCastException at the cast
			// instead.
			if(message == null) {
				return;
			}

			switch(message.ctrlflag) {
			case ObCtrl.CtrlFlagType.ObCacheBegin:
				break;
			case ObCtrl.CtrlFlagType.ObCacheEnd:
				break;
			case ObCtrl.CtrlFlagType.ObGameStarted:
				Singleton<GameManager>.Instance.ObserverLoad ();
				break;
			}
		}

		/// <summary>
		/// Forwards data value 0 of C2SReady2Play to GameManager as the user being ready to play.
		/// </summary>
		private void ProcessReady2Play(Packet packet) {
            if (null != m_Hook_ProcessReady2Play) { m_Hook_ProcessReady2Play.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessReady2Play != null) { m_Fix_ProcessReady2Play.Call(this, packet); }

			Singleton<GameManager>.Instance.OnUserReady2Play ();
		}

		/// <summary>
		/// Forwards data value 1 of C2SReady2Play to GameManager as a finished rejoin.
		/// </summary>
		private void ProcessRejoinDone(Packet packet) {
            if (null != m_Hook_ProcessRejoinDone) { m_Hook_ProcessRejoinDone.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessRejoinDone != null) { m_Fix_ProcessRejoinDone.Call(this, packet); }

			Singleton<GameManager>.Instance.OnUserRejoinDone ();
		}

		/// <summary>
		/// Forwards data value 2 of C2SReady2Play to GameManager, which is told the client is
		/// loading while play is under way.
		/// </summary>
		private void ProcessClientIsLoadingOnPlaying(Packet packet) {
            if (null != m_Hook_ProcessClientIsLoadingOnPlaying) { m_Hook_ProcessClientIsLoadingOnPlaying.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessClientIsLoadingOnPlaying != null) { m_Fix_ProcessClientIsLoadingOnPlaying.Call(this, packet); }

			Singleton<GameManager>.Instance.OnClientIsLoadingOnPlaying ();
		}

		/// <summary>
		/// Hands the fall-back message to CharacterManager as it arrived. Unlike most character
		/// handlers, it does not decode a character ID from the channel.
		/// </summary>
		private void ProcessFallBack(Packet packet) {
            if (null != m_Hook_ProcessFallBack) { m_Hook_ProcessFallBack.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessFallBack != null) { m_Fix_ProcessFallBack.Call(this, packet); }


			FallBack fallBack = (FallBack)packet.message;
			Singleton<CharacterManager>.Instance.HandleFallBacK (fallBack);
		}

		/// <summary>
		/// Only the Lua Hook or Fix act on this packet; with both unset the call returns with no
		/// effect.
		/// </summary>
		private void ProcessSkyServerCallBack(Packet packet) {
            if (null != m_Hook_ProcessSkyServerCallBack) { m_Hook_ProcessSkyServerCallBack.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessSkyServerCallBack != null) { m_Fix_ProcessSkyServerCallBack.Call(this, packet); }
        }

		/// <summary>
		/// Passes a calculation log entry, together with the ID of the character that sent it, to
		/// CharacterManager.
		/// </summary>
		private void ProcessCalCulLog(Packet packet) {
            if (null != m_Hook_ProcessCalCulLog) { m_Hook_ProcessCalCulLog.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCalCulLog != null) { m_Fix_ProcessCalCulLog.Call(this, packet); }


			DebugCalculog debugCalculog = (DebugCalculog)packet.message;
			// The channel encodes whether the sender is on the server side. IS_SERVER picks which
			// of the two conversions turns the channel into a character ID. The same two-step
			// decode is repeated in most of the per-character handlers below, and a wrong choice
			// would resolve to a different character.
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleCalCulLog (characterId,debugCalculog);
		}

		/// <summary>
		/// Decodes the sender's character ID from the channel and passes the stop message to
		/// CharacterManager.
		/// </summary>
		private void ProcessStop(Packet packet) {
            if (null != m_Hook_ProcessStop) { m_Hook_ProcessStop.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessStop != null) { m_Fix_ProcessStop.Call(this, packet); }


			Stop stop = (Stop)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );
			
			Singleton<CharacterManager>.Instance.HandleStop (characterId,stop);
		}

		/// <summary>
		/// Decodes the sender's character ID from the channel and passes the collision message to
		/// CharacterManager.
		/// </summary>
		private void ProcessCollision(Packet packet) {
            if (null != m_Hook_ProcessCollision) { m_Hook_ProcessCollision.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCollision != null) { m_Fix_ProcessCollision.Call(this, packet); }


			Collision collision = (Collision)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleCollision (characterId,collision);
		}

		/// <summary>
		/// Ball position updates go to the Ball singleton with no channel decoding.
		/// </summary>
		private void ProcessBallPos(Packet packet) {
            if (null != m_Hook_ProcessBallPos) { m_Hook_ProcessBallPos.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessBallPos != null) { m_Fix_ProcessBallPos.Call(this, packet); }


			BallPos ballPosPacket = (BallPos)packet.message;
			Singleton<Ball>.Instance.ProcessBallPosPacket (ballPosPacket);
        }

		/// <summary>
		/// Full ball state packets go to the Ball singleton through a different method from the
		/// position-only packet above.
		/// </summary>
		private void ProcessBallState(Packet packet) {
            if (null != m_Hook_ProcessBallState) { m_Hook_ProcessBallState.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessBallState != null) { m_Fix_ProcessBallState.Call(this, packet); }


			BallState ballStatePacket = (BallState)packet.message;
			Singleton<Ball>.Instance.ProcessPacket( ballStatePacket );
        }

		/// <summary>
		/// Moves each listed character to its reset position and yaw. IDs with no matching
		/// character are skipped, and the rest of the list still runs.
		/// </summary>
		private void ProcessGameResetCmd(Packet packet) {
            if (null != m_Hook_ProcessGameResetCmd) { m_Hook_ProcessGameResetCmd.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessGameResetCmd != null) { m_Fix_ProcessGameResetCmd.Call(this, packet); }


            GameResetCmd gameResetCmd = (GameResetCmd)packet.message;
			List<CharacterResetCmd> charResetList = gameResetCmd.charResetList;
			for( int i = 0; i < charResetList.Count; ++i ) {
				Character character = Character.GetByID( charResetList[i].charID );
				if( character ) {
					character.Reset( charResetList[i].pos, charResetList[i].yaw );
				}
			}
            // The reset flag is raised only after the loop finishes, and it is raised even when
            // the list is empty.
            Singleton<GameManager>.Instance.m_bReset = true;
		}

        /// <summary>
        /// Answers a state query with the character's current state, copying charId from the
        /// request and sending the reply on channel 0. If the character is not found, no reply is
        /// sent.
        /// </summary>
        private void ProcessCharacterStateReq(Packet packet) {
            if (null != m_Hook_ProcessCharacterStateReq) { m_Hook_ProcessCharacterStateReq.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCharacterStateReq != null) { m_Fix_ProcessCharacterStateReq.Call(this, packet); }


			CharacterStateReq characterStateReq = (CharacterStateReq)packet.message;
			Character character = Character.GetByID(characterStateReq.charId);
			if(character)
			{
				CharacterStateRes characterStateRes = new CharacterStateRes();
				characterStateRes.charId = characterStateReq.charId;
				characterStateRes.state = character.state;
				Messenger.Send(0, characterStateRes);
			}
		}

		/// <summary>
		/// Applies a state sent for recovery. Characters with the server flag keep some local state
		/// and are notified; the rest take the whole state through SetCharacterState.
		/// </summary>
		private void ProcessRecoveryCharacterState(Packet packet) {
            if (null != m_Hook_ProcessRecoveryCharacterState) { m_Hook_ProcessRecoveryCharacterState.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessRecoveryCharacterState != null) { m_Fix_ProcessRecoveryCharacterState.Call(this, packet); }

            RecoveryCharacterState recoveryCharacterState = (RecoveryCharacterState)packet.message;
			Character character = Character.GetByID(recoveryCharacterState.charId);
			if(character)
			{
				if(character.server)
				{
					bool bByBallAction = false;
					// The comparison runs before any index is overwritten. Local packetindex 12
					// against incoming 10 gives true, 9 against 10 gives false, and equal indices
					// also give true.
					if( character.state.packetindex >= recoveryCharacterState.state.packetindex)
					{
						bByBallAction = true;
					}

					// While the character is driving in, only the packet index is taken from the
					// received state, so the local drive-in state keeps running. In every other
					// behaviour the received state replaces the character's state.
					if( character.state.behaviour == CharacterBehaviour.ID.Drivein )
					{
						character.state.packetindex = recoveryCharacterState.state.packetindex;
					}
					else
                    {
						character.state = recoveryCharacterState.state;
                    }
					// NotifyStateChanged runs in both branches with the flag worked out above.
					character.NotifyStateChanged(bByBallAction);
				}
				else
				{
					// No index comparison here: the whole received state goes through
					// SetCharacterState.
					character.SetCharacterState(recoveryCharacterState.state);
				}
			}
		}

		/// <summary>
		/// The same freezing flag goes to GameManager first and then to CharacterManager, so both
		/// see the same value within one packet.
		/// </summary>
		private void ProcessFreezeUser(Packet packet) {
            if (null != m_Hook_ProcessFreezeUser) { m_Hook_ProcessFreezeUser.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessFreezeUser != null) { m_Fix_ProcessFreezeUser.Call(this, packet); }


            FreezeUser freezeUser = (FreezeUser)packet.message;
			Singleton<GameManager>.Instance.HandleFreezeUser (freezeUser.freezing);
			Singleton<CharacterManager>.Instance.HandleFreezeUser (freezeUser.freezing);
        }

		/// <summary>
		/// Passes a fall-down message to CharacterManager with the sender's decoded character ID
		/// and whether the sender is on the server side.
		/// </summary>
		private void ProcessSendFallDown(Packet packet) {
            if (null != m_Hook_ProcessSendFallDown) { m_Hook_ProcessSendFallDown.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessSendFallDown != null) { m_Fix_ProcessSendFallDown.Call(this, packet); }


			Send_FallDown sendFallDown = (Send_FallDown)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleFallDown (characterId,isServer,sendFallDown);
		}

		/// <summary>
		/// Passes a mark check message to CharacterManager with the decoded character ID and the
		/// server-side flag.
		/// </summary>
		private void ProcessMarkCheck(Packet packet) {
            if (null != m_Hook_ProcessMarkCheck) { m_Hook_ProcessMarkCheck.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessMarkCheck != null) { m_Fix_ProcessMarkCheck.Call(this, packet); }


			Mark_Check packetCheck = (Mark_Check)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleMarkCheck (characterId,isServer,packetCheck);
		}

		/// <summary>
		/// Passes a step-back move to CharacterManager with the decoded character ID and the
		/// server-side flag.
		/// </summary>
		private void ProcessMoveStepBack(Packet packet) {
            if (null != m_Hook_ProcessMoveStepBack) { m_Hook_ProcessMoveStepBack.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessMoveStepBack != null) { m_Fix_ProcessMoveStepBack.Call(this, packet); }


			MoveStepBack packetCheck = (MoveStepBack)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleMoveStepBACK (characterId,isServer,packetCheck);
		}

        /// <summary>
        /// Unlike the other handlers, this one has no Lua Hook or Fix check, so scripts cannot
        /// intercept move packets through this class.
        /// </summary>
        private void ProcessMove(Packet packet) {
            MovePacket movePacket = (MovePacket)packet.message;
            bool isServer = Message.Channel.IS_SERVER(packet.channel);
            uint characterId = isServer ? Message.Channel.CHARACTER_SERVER_TO_CHARID(packet.channel) : Message.Channel.CHARACTER_CLIENT_TO_CHARID(packet.channel);

            Vector3 startPos = new Vector3(movePacket.ServerStartPosX, 0.0f, movePacket.ServerStartPosZ);
            Vector3 endPos = new Vector3(movePacket.targetPosX, 0.0f, movePacket.targetPosZ);

			// The whole move message goes to CharacterManager together with the decoded ID and the
			// server-side flag.
			Singleton<CharacterManager>.Instance.HandleMovePacket (characterId,isServer,movePacket);
        }

		private void ProcessDefence(Packet packet) {
            if (null != m_Hook_ProcessDefence) { m_Hook_ProcessDefence.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessDefence != null) { m_Fix_ProcessDefence.Call(this, packet); }


			DefencePacket defencePacket = (DefencePacket)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleDefencePacket (characterId,isServer,defencePacket);
		}

		/// <summary>
		/// Routes a character state update, with the decoded ID and the server-side flag, to
		/// CharacterManager.
		/// </summary>
		private void ProcessCharacterState(Packet packet) {
            if (null != m_Hook_ProcessCharacterState) { m_Hook_ProcessCharacterState.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCharacterState != null) { m_Fix_ProcessCharacterState.Call(this, packet); }


			CharacterState characterState = (CharacterState)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleCharacterState (characterId,isServer,characterState);
		}

		/// <summary>
		/// Passes the game state message to GameManager as it arrived.
		/// </summary>
		private void ProcessGameState(Packet packet) {
            if (null != m_Hook_ProcessGameState) { m_Hook_ProcessGameState.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if( m_Fix_ProcessGameState != null ) { m_Fix_ProcessGameState.Call(this, packet); }


			GameState gameState = (GameState)packet.message;
			Singleton<GameManager>.Instance.HandleGameState (gameState);
		}

        /// <summary>
        /// Handles a logout by telling the host first, when one is running, and then returning to
        /// the main scene.
        /// </summary>
        private void ProcessLogOut(Packet packet)
        {
            if (null != m_Hook_ProcessLogOut) { m_Hook_ProcessLogOut.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessLogOut != null) { m_Fix_ProcessLogOut.Call(this, packet); }


            LogOut logoutpacket = (LogOut)packet.message;
            // The host is notified only when both the controller instance and its host exist;
            // otherwise that step is skipped.
            if (HostController.Instance && HostController.Instance.host != null)
            {
                HostController.Instance.host.OnLogout(logoutpacket.clientId, logoutpacket.reason);
            }

			if (Singleton<GameManager> .Instance != null && Singleton<GameManager> .Instance .state != null && Singleton<GameManager> .Instance .state.behaviour != GameBehaviour.ID.MatchResult) {
				}
			// The main scene is loaded with a fade in every case, including when no host was
			// notified.
			UISceneMgr.instance.LoadSceneAsync("gameMain", SceneLoading.LoadingType.FadeInOut);
        }

		/// <summary>
		/// Apart from the Lua Hook or Fix, the body only casts the message and changes no state.
		/// </summary>
		private void ProcessSubscribeChannel(Packet packet) {
            if (null != m_Hook_ProcessSubscribeChannel) { m_Hook_ProcessSubscribeChannel.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessSubscribeChannel != null) {m_Fix_ProcessSubscribeChannel.Call (this, packet); }


			SubscribeChannel subscribeChannel = (SubscribeChannel)packet.message;
		}

		/// <summary>
		/// Rebuilds the lobby's list of player results from the match results message, one entry
		/// for each result and in the same order.
		/// </summary>
		private void ProcessMatchResults(Packet packet) {
            if (null != m_Hook_ProcessMatchResults) { m_Hook_ProcessMatchResults.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessMatchResults != null) { m_Fix_ProcessMatchResults.Call(this, packet); }


            MatchResults matchResults = (MatchResults)packet.message;

			FBLobby2Game fBLobby2Game =  FBLobby2Game.Instance;
			// Clearing first means results from an earlier match never mix with this one.
			fBLobby2Game.playerResults.Clear();
			for(int i=0;i<matchResults.matchresult.Count;i++)
			{
				FBLobby2Game.PlayerResult playerResult = new FBLobby2Game.PlayerResult();
				playerResult.uid = matchResults.matchresult[i].uid;
				Character character = Character.GetByID(matchResults.matchresult[i].charID);
				// The team is filled in only when the character can still be found; otherwise it
				// keeps the default value of a new PlayerResult.
				if(character!=null)playerResult.team = (uint)character.team;
				playerResult.model = matchResults.matchresult[i].model;
				playerResult.intercept = 0;  // 사용 안함
				playerResult.pointstry = 0;  // 사용 안함
				playerResult.threepointstry = 0;  // 사용 안함
				playerResult.assist = matchResults.matchresult[i].assist;  
				playerResult.block = matchResults.matchresult[i].block;  
				// points holds the count of two-point baskets, not a score.
				playerResult.points = matchResults.matchresult[i].doublepoint;  
				playerResult.rebound = matchResults.matchresult[i].rebound;  
				playerResult.steal = matchResults.matchresult[i].steal;  
				playerResult.threepoints = matchResults.matchresult[i].threepoints;
				// Score is worked out on the client from made baskets. For example, 2
				// three-pointers and 5 two-pointers give 2*3 + 5*2 = 16.
				playerResult.score = matchResults.matchresult[i].threepoints * 3 + matchResults.matchresult[i].doublepoint * 2;
				playerResult.pass = 0; // 사용 안함
				playerResult.dunk = 0; // 사용 안함
				fBLobby2Game.playerResults.Add(playerResult);
			}
		}

		/// <summary>
		/// Passes a character type change to CharacterManager.
		/// </summary>
		private void ProcessChangeCharacterType(Packet packet) {
            if (null != m_Hook_ProcessChangeCharacterType) { m_Hook_ProcessChangeCharacterType.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessChangeCharacterType != null) { m_Fix_ProcessChangeCharacterType.Call(this, packet); }


            ChangeCharacterType changecharactertype = (ChangeCharacterType)packet.message;
			Singleton<CharacterManager>.Instance.UpdateCharacterType (changecharactertype);
		}

		/// <summary>
		/// Adds the received chat message to GameManager's chat handler.
		/// </summary>
		private void ProcessChat(Packet packet) {
            if (null != m_Hook_ProcessChat) { m_Hook_ProcessChat.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessChat != null) { m_Fix_ProcessChat.Call(this, packet); }


			Chat chat = (Chat)packet.message;
			Singleton<GameManager>.Instance.chatHandler.Add (chat);
		}

		/// <summary>
		/// Answers a heartbeat by reusing the received message object: its Time is overwritten with
		/// local game time and the same object is sent back on channel 0.
		/// </summary>
		private void ProcessHeartBeat(Packet packet) {
            if (null != m_Hook_ProcessHeartBeat) { m_Hook_ProcessHeartBeat.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessHeartBeat != null) { m_Fix_ProcessHeartBeat.Call(this, packet); }


			HeartBeat heartbeat = (HeartBeat)packet.message;
			heartbeat.Time = GameTime.local;
			Messenger.Send( 0, heartbeat );
        }

		/// <summary>
		/// Stores the peer named in the message in the static Message.Channel.hostID, which is
		/// shared by all code that reads that field.
		/// </summary>
		private void ProcessOptimalHost(Packet packet) {
            if (null != m_Hook_ProcessOptimalHost) { m_Hook_ProcessOptimalHost.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessOptimalHost != null) { m_Fix_ProcessOptimalHost.Call(this, packet); }


			OptimalHost packetOptimalHost = (OptimalHost)packet.message;
			Message.Channel.hostID = packetOptimalHost.peerId;
		}

        /// <summary>
        /// Passes the list of character infos to GameManager. This is one of the packet types
        /// allowed through before the player is ready.
        /// </summary>
        private void ProcessCharacterInfos(Packet packet) {
            if (null != m_Hook_ProcessCharacterInfos) { m_Hook_ProcessCharacterInfos.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCharacterInfos != null) { m_Fix_ProcessCharacterInfos.Call(this, packet); }


            CharacterInfos characterInfos = (CharacterInfos)packet.message;
            Singleton<GameManager>.Instance.HandleCharacterInfos (characterInfos);
        }

        /// <summary>
        /// Passes the loading states of the players to GameManager. This is also allowed before the
        /// player is ready.
        /// </summary>
        private void ProcessLoadingState(Packet packet) {
            if (null != m_Hook_ProcessLoadingState) { m_Hook_ProcessLoadingState.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessLoadingState != null) { m_Fix_ProcessLoadingState.Call(this, packet); }


            LoadingStates loadingStates = (LoadingStates)packet.message;
            Singleton<GameManager>.Instance.HandleGameLoadState (loadingStates);
		}

		/// <summary>
		/// Routes a character state backup, with the decoded ID and the server-side flag, to
		/// CharacterManager.
		/// </summary>
		private void ProcessCharacterstateBak(Packet packet) {
            if (null != m_Hook_ProcessCharacterstateBak) { m_Hook_ProcessCharacterstateBak.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCharacterstateBak != null) { m_Fix_ProcessCharacterstateBak.Call(this, packet); }


            CharacterState characterState = (CharacterState)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			Singleton<CharacterManager>.Instance.HandleCharacterstateBak (characterId,isServer,characterState);
		}

		/// <summary>
		/// An action-fail message is read as a CharacterState. A null message returns after the
		/// channel decode and before any manager is called.
		/// </summary>
		private void ProcessActionFail(Packet packet) {
            if (null != m_Hook_ProcessActionFail) { m_Hook_ProcessActionFail.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessActionFail != null) { m_Fix_ProcessActionFail.Call(this, packet); }


			CharacterState characterState = (CharacterState)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			if( characterState == null ) {
				return;
			}

			Singleton<CharacterManager>.Instance.HandleActionFail (characterId,isServer,characterState);
			// After CharacterManager has handled the failure, the skill name shown in the play UI
			// is stopped for this character and behaviour.
			Singleton<GameManager>.Instance.ui.plays.skillName.Stop (characterId,characterState.behaviour);
		}

		/// <summary>
		/// Passes a packet index setting to CharacterManager; a null message is ignored.
		/// </summary>
		private void ProcessSettingPackIndex(Packet packet) {
            if (null != m_Hook_ProcessSettingPackIndex) { m_Hook_ProcessSettingPackIndex.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessSettingPackIndex != null) { m_Fix_ProcessSettingPackIndex.Call(this, packet); }


			SettingPacketIndex settingPacketIndex = (SettingPacketIndex)packet.message;
			bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			if( settingPacketIndex == null ) {
				return;
			}

			Singleton<CharacterManager>.Instance.HandleSettingPackIndex(characterId,isServer,settingPacketIndex);
		}

		/// <summary>
		/// Used for both pending action IDs. The character ID is decoded before the null check, and
		/// a null message returns without calling CharacterManager.
		/// </summary>
		private void ProcessPendingCharBehavPacket(Packet packet) {
            if (null != m_Hook_ProcessPendingCharBehavPacket) { m_Hook_ProcessPendingCharBehavPacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessPendingCharBehavPacket != null) { m_Fix_ProcessPendingCharBehavPacket.Call(this, packet); }

            bool isServer = Message.Channel.IS_SERVER( packet.channel );
			uint characterId = isServer? Message.Channel.CHARACTER_SERVER_TO_CHARID( packet.channel ) : Message.Channel.CHARACTER_CLIENT_TO_CHARID( packet.channel );

			PendingActionPacket pendingactionPacket = (PendingActionPacket)packet.message;
			if( pendingactionPacket == null ) {
				return;
			}

			Singleton<CharacterManager>.Instance.HandlePendingBehaviourPacket (characterId,isServer,pendingactionPacket);


		}

		/// <summary>
		/// Passes a debug position message to CharacterManager without channel decoding.
		/// </summary>
		private void ProcessDebugPostion(Packet packet) {
            if (null != m_Hook_ProcessDebugPostion) { m_Hook_ProcessDebugPostion.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessDebugPostion != null) { m_Fix_ProcessDebugPostion.Call(this, packet); }


			Debug_PositionPacket debugCheckpacket =  (Debug_PositionPacket)packet.message;
			Singleton<CharacterManager>.Instance.HandleDebug_Position(debugCheckpacket);
		}

		/// <summary>
		/// Passes the drive-in cool time message to CharacterManager.
		/// </summary>
		private void ProcessDriveInCoolTime(Packet packet) {
            if (null != m_Hook_ProcessDriveInCoolTime) { m_Hook_ProcessDriveInCoolTime.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessDriveInCoolTime != null) { m_Fix_ProcessDriveInCoolTime.Call(this, packet); }


            DriveinCoolTimePacket driveinCoolTime = (DriveinCoolTimePacket)packet.message;
            Singleton<CharacterManager>.Instance.DriveinCoolTime(driveinCoolTime);
        }

		/// <summary>
		/// Sets a character's fever gauge from the time and gauge value in the message. The
		/// character ID comes from the payload rather than the channel.
		/// </summary>
		private void ProcessFeverGagePacket(Packet packet) {
            if (null != m_Hook_ProcessFeverGagePacket) { m_Hook_ProcessFeverGagePacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessFeverGagePacket != null) { m_Fix_ProcessFeverGagePacket.Call(this, packet); }


            FeverGagePacket FeverGage = (FeverGagePacket)packet.message;
            uint charId = FeverGage.CharID;
            float time = FeverGage.time;
            float fValue = FeverGage.Gage;
            float ActionFevergage = FeverGage.ActionGage;

            Character cha = Character.GetByID(charId);
            // Unknown character IDs are ignored.
            if (cha != null)
            {
                cha.skill.fever.SetValue(time,fValue);
            }
        }

		/// <summary>
		/// Shows the fever gauge in the debug UI, but only for the local user and only while
		/// DebugUI.isOn is true.
		/// </summary>
		private void ProcessDebugFeverGagePacket(Packet packet) {
            if (null != m_Hook_ProcessDebugFeverGagePacket) { m_Hook_ProcessDebugFeverGagePacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessDebugFeverGagePacket != null) { m_Fix_ProcessDebugFeverGagePacket.Call(this, packet); }


            FeverGagePacket FeverGage = (FeverGagePacket)packet.message;
            uint charId = FeverGage.CharID;
            float time = FeverGage.time;
            float fValue = FeverGage.Gage;
            float ActionFevergage = FeverGage.ActionGage;

            Character cha = Character.GetByID(charId);
            if (cha != null)
            {
                if (cha == Character.user)
                {
                    // The int cast truncates toward zero: 57.9 shows as "57" and -0.5 as "0".
                    if (DebugUI.isOn) DebugUI.debugFeverGageText.text = ((int)(fValue)).ToString();
                }
            }
        }

		/// <summary>
		/// Passes a position sync message to CharacterManager.
		/// </summary>
		private void ProcessSyncCharPos(Packet packet) {
            if (null != m_Hook_ProcessSyncCharPos) { m_Hook_ProcessSyncCharPos.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessSyncCharPos != null) { m_Fix_ProcessSyncCharPos.Call(this, packet); }


            S2CSyncCharPos posReq = (S2CSyncCharPos)packet.message;
			Singleton<CharacterManager>.Instance.HandleS2CSyncCharPos(posReq);
		}

        /// <summary>
        /// Splits a localized template around a marker. Each line of strRecommend is trimmed and
        /// empty lines are skipped. The first line whose marker is neither its first nor its last
        /// character and that has non-empty text on both sides wins. bFront picks the part before
        /// the marker or the part after it, and the result is null when no line qualifies.
        /// </summary>
        private string RecommendParse(string strRecommend, string strTarget, bool bFront)
        {
            string strResult = null;

            string[] lines = strRecommend.Split(new char[] { '\n' });
            if (lines != null)
            {
                foreach (string str in lines)
                {
                    string strLine = str.Trim();

                    if (strLine.Length > 0)
                    {

                        // IndexOf with a string argument uses the current culture's comparison and
                        // finds the first occurrence in the line.
                        int nIndex = strLine.IndexOf(strTarget);

                        // For example, in the line "Pick: {name} joined" with target "{", nIndex
                        // is 6, which passes. With "{" at position 0 the line is skipped and the
                        // search moves to the next line.
                        if (nIndex > 0 && nIndex + 1 < strLine.Length)
                        {

                            string strFront = strLine.Substring(0, nIndex).Trim();
                            // Skipping exactly one character after the match fits the
                            // single-character markers "{" and "}" that the callers pass. With "}"
                            // the line above gives the rear part "joined".
                            string strRare = strLine.Substring(nIndex + 1).Trim();
                            if (!string.IsNullOrEmpty(strFront) && !string.IsNullOrEmpty(strRare))
                            {
                                if (bFront)
                                {
                                    return strFront;
                                }
                                else if (!bFront)
                                {
                                    return strRare;
                                }
                            }
                         
                        }
                    }
                }
            }

            // Reached only when no line had text on both sides of the marker.
            return strResult;
        }

        /// <summary>
        /// Passes the ball ownership notice to CharacterManager.
        /// </summary>
        private void ProcessOwnBallNotice(Packet packet)
        {
            if (null != m_Hook_ProcessOwnBallNotice) { m_Hook_ProcessOwnBallNotice.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessOwnBallNotice != null) { m_Fix_ProcessOwnBallNotice.Call(this, packet); }


            OwnballNotice ownballNotice = (OwnballNotice)packet.message;
            Singleton<CharacterManager>.Instance.HandleOwnballNotice(ownballNotice);
        }
        /// <summary>
        /// Posts a chat notice when observers pick a character. The notice text depends on whether
        /// the pick is the user, a teammate or an opponent.
        /// </summary>
        private void ProcessObserverRecommend(Packet packet) {
            if (null != m_Hook_ProcessObserverRecommend) { m_Hook_ProcessObserverRecommend.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessObserverRecommend != null) { m_Fix_ProcessObserverRecommend.Call(this, packet); }


            // Skipped entirely while the local player is in observer mode. The character is looked
            // up by temporary ID rather than by character ID, and an unknown ID ends the call.
            if (!Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                ObExposeNotice obExposeNotice = (ObExposeNotice)packet.message;
                Character character = Character.GetByTempID(obExposeNotice.charID);
                if (character == null)
                    return;

                string strName = Localization.Localize("NOTICE_INGAME_CHAT_NAME");
                string strRecommend = null;
                string strDescFront = null;
                string strNickname = null;
                string strDescBehide = null;
    
                // Assumes Character.user is set. When the user is picked, one localized line is
                // posted with no nickname.
                if (character.charID == Character.user.charID)
                {
                    strDescFront = Localization.Localize("OBSERCER_LIST_PICK_YOU");
                    Singleton<GameManager>.Instance.chatHandler.AddRecommend(strName, strDescFront, null, null);

                }
                else if (character.team == Character.user.team)
                {
                    strRecommend = Localization.Localize("OBSERCER_LIST_PICK_MYTEAM");
                    if (string.IsNullOrEmpty(strRecommend))
                        return;


                    // The teammate template is split around the nickname placeholder: text before
                    // "{" becomes the first part, text after "}" the last part, and the
                    // character's nickname goes between them.
                    string strTarget = "{";
                    strDescFront = RecommendParse(strRecommend, strTarget, true);
                    strTarget = "}";
                    strDescBehide = RecommendParse(strRecommend, strTarget, false);
                    strNickname = character.nickName;
                    Singleton<GameManager>.Instance.chatHandler.AddRecommend(strName, strDescFront, character.nickName, strDescBehide);

                }
                else if (character.team != Character.user.team)
                {
                    // Same split as the teammate case, using the opposing-team template. A missing
                    // or empty template ends the call without posting.
                    strRecommend = Localization.Localize("OBSERCER_LIST_PICK_ENEMYTEAM");
                    if (string.IsNullOrEmpty(strRecommend))
                        return;

                    string strTarget = "{";
                    strDescFront = RecommendParse(strRecommend, strTarget, true);
                    strTarget = "}";
                    strDescBehide = RecommendParse(strRecommend, strTarget, false);

                    Singleton<GameManager>.Instance.chatHandler.AddRecommend(strName, strDescFront, character.nickName, strDescBehide);
                }
            }
            }

        /// <summary>
        /// Passes a server-set character position to CharacterManager.
        /// </summary>
        private void ProcessS2CSetCharacterPos(Packet packet)
        {
            if (null != m_Hook_ProcessS2CSetCharacterPos) { m_Hook_ProcessS2CSetCharacterPos.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessS2CSetCharacterPos != null) { m_Fix_ProcessS2CSetCharacterPos.Call(this, packet); }


            S2CSetCharacterPos setPos = (S2CSetCharacterPos)packet.message;
            Singleton<CharacterManager>.Instance.HandleS2CSetCharacterPos(setPos);
        }

        /// <summary>
        /// Routes a stat change, with the decoded ID and the server-side flag, to CharacterManager.
        /// </summary>
        private void ProcessChangeStat(Packet packet) {
            if (null != m_Hook_ProcessChangeStat) { m_Hook_ProcessChangeStat.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessChangeStat != null) { m_Fix_ProcessChangeStat.Call(this, packet); }


            Mento_ChangeStat changeStat = (Mento_ChangeStat)packet.message;
            bool isServer = Message.Channel.IS_SERVER(packet.channel);
            uint characterId = isServer ? Message.Channel.CHARACTER_SERVER_TO_CHARID(packet.channel) : Message.Channel.CHARACTER_CLIENT_TO_CHARID(packet.channel);

            Singleton<CharacterManager>.Instance.HandleChangeStat(characterId, isServer, changeStat);
        }

        /// <summary>
        /// Routes a debug mentor message, with the decoded ID and the server-side flag, to
        /// CharacterManager's helper handling.
        /// </summary>
        private void ProcessChangeHelper(Packet packet) {
            if (null != m_Hook_ProcessChangeHelper) { m_Hook_ProcessChangeHelper.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessChangeHelper != null) { m_Fix_ProcessChangeHelper.Call(this, packet); }


            Debug_MentoPacket helper = (Debug_MentoPacket)packet.message;
            bool isServer = Message.Channel.IS_SERVER(packet.channel);
            uint characterId = isServer ? Message.Channel.CHARACTER_SERVER_TO_CHARID(packet.channel) : Message.Channel.CHARACTER_CLIENT_TO_CHARID(packet.channel);

            Singleton<CharacterManager>.Instance.HandleChangeHelper(characterId, isServer, helper);
        }

        /// <summary>
        /// Updates the analyzer's player results from a scoreboard message.
        /// </summary>
        private void ProcessScoreboardPacket(Packet packet) {
            if (null != m_Hook_ProcessScoreboardPacket) { m_Hook_ProcessScoreboardPacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessScoreboardPacket != null) { m_Fix_ProcessScoreboardPacket.Call(this, packet); }


            ScoreboardPacket charScore = (ScoreboardPacket)packet.message;

			Singleton<GameManager>.Instance.analyzer.UpdatePlayerResult (charScore);
		}

		/// <summary>
		/// Records only the MVP character ID on the analyzer.
		/// </summary>
		private void ProcessMVPPacket(Packet packet) {
            if (null != m_Hook_ProcessMVPPacket) { m_Hook_ProcessMVPPacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessMVPPacket != null) { m_Fix_ProcessMVPPacket.Call(this, packet); }


            MvpPacket charMVP = (MvpPacket)packet.message;

            Singleton<GameManager>.Instance.analyzer.mvpCharID = charMVP.charID;
        }

        /// <summary>
        /// Turns the mentor helper on or off for the named character; unknown IDs are ignored.
        /// </summary>
        private void ProcessMentorEnablePacket(Packet packet) {
            if (null != m_Hook_ProcessMentorEnablePacket) { m_Hook_ProcessMentorEnablePacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessMentorEnablePacket != null) { m_Fix_ProcessMentorEnablePacket.Call(this, packet); }


            Mentor_EnablePacket enablePacket = (Mentor_EnablePacket)packet.message;

            Character chr = Character.GetByID (enablePacket.charID);
            if (chr) {
                chr.helper.SetMentorEnabled (enablePacket.enabled);
			}
		}

        #region Debug_Script (RelayHost Rollback)

        public void Debug_SendGameOptionReq(Debug_GameOptionPacket.optionType type, float value1 = 0, int value2 = 0) {

		}

        #endregion

        /// <summary>
        /// Applies a cooldown notice to the character's skill cooldown timer. Other clients'
        /// characters are ignored.
        /// </summary>
        private void ProcessCooldownNoticePacket(Packet packet)
		{
            if (null != m_Hook_ProcessCooldownNoticePacket) { m_Hook_ProcessCooldownNoticePacket.Call(this, packet);  return; }			///Lua
            /*Lua_Lua-to-Cpp*/if (m_Fix_ProcessCooldownNoticePacket != null) { m_Fix_ProcessCooldownNoticePacket.Call(this, packet); }

            CooldownNotice cooldownNotice = (CooldownNotice)packet.message;
            Character chr = Character.GetByID(cooldownNotice.charID);
            if (chr != null)
            {

                // Applies only to the local user, with the null check guarding the comparison, or
                // to a character running as a self deep-learning AI.
                if ((Character.user != null && chr == Character.user) || chr.IsSelfDeepLearningAI)
                {
                    chr.skill.cooldownTime.HandlePacket(cooldownNotice);
                }
            }

        }

		/// <summary>
		/// Each handler has a pair of static Lua functions, shared by every instance and null by
		/// default. The Fix is called and the C# body still runs, while the Hook replaces the C#
		/// body entirely. With both left null, only the C# path runs.
		/// </summary>
		static LuaInterface.LuaFunction m_Fix_Update = null;

		/// <summary>
		/// When set, it runs in place of the whole frame, so no packets are read from Messenger by
		/// this class.
		/// </summary>
		static LuaInterface.LuaFunction m_Hook_Update = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessGamePacket = null;

		/// <summary>
		/// When set, the C# draining loop does not run, so packets read this frame stay in
		/// packetPool unless the Lua function removes them.
		/// </summary>
		static LuaInterface.LuaFunction m_Hook_ProcessGamePacket = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessObserverLoad = null;

		static LuaInterface.LuaFunction m_Hook_ProcessObserverLoad = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessReady2Play = null;

		static LuaInterface.LuaFunction m_Hook_ProcessReady2Play = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessRejoinDone = null;

		static LuaInterface.LuaFunction m_Hook_ProcessRejoinDone = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessClientIsLoadingOnPlaying = null;

		static LuaInterface.LuaFunction m_Hook_ProcessClientIsLoadingOnPlaying = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessFallBack = null;

		static LuaInterface.LuaFunction m_Hook_ProcessFallBack = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessSkyServerCallBack = null;

		static LuaInterface.LuaFunction m_Hook_ProcessSkyServerCallBack = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessCalCulLog = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCalCulLog = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessStop = null;

		static LuaInterface.LuaFunction m_Hook_ProcessStop = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessCollision = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCollision = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessBallPos = null;

		static LuaInterface.LuaFunction m_Hook_ProcessBallPos = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessBallState = null;

		static LuaInterface.LuaFunction m_Hook_ProcessBallState = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessGameResetCmd = null;

		static LuaInterface.LuaFunction m_Hook_ProcessGameResetCmd = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessCharacterStateReq = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCharacterStateReq = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessRecoveryCharacterState = null;

		static LuaInterface.LuaFunction m_Hook_ProcessRecoveryCharacterState = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessFreezeUser = null;

		static LuaInterface.LuaFunction m_Hook_ProcessFreezeUser = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessSendFallDown = null;

		static LuaInterface.LuaFunction m_Hook_ProcessSendFallDown = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessMarkCheck = null;

		static LuaInterface.LuaFunction m_Hook_ProcessMarkCheck = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessMoveStepBack = null;

		static LuaInterface.LuaFunction m_Hook_ProcessMoveStepBack = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessDefence = null;

		static LuaInterface.LuaFunction m_Hook_ProcessDefence = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessCharacterState = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCharacterState = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessGameState = null;

		static LuaInterface.LuaFunction m_Hook_ProcessGameState = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessLogOut = null;

		static LuaInterface.LuaFunction m_Hook_ProcessLogOut = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessSubscribeChannel = null;

		static LuaInterface.LuaFunction m_Hook_ProcessSubscribeChannel = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessMatchResults = null;

		static LuaInterface.LuaFunction m_Hook_ProcessMatchResults = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessChangeCharacterType = null;

		static LuaInterface.LuaFunction m_Hook_ProcessChangeCharacterType = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessChat = null;

		static LuaInterface.LuaFunction m_Hook_ProcessChat = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessHeartBeat = null;

		static LuaInterface.LuaFunction m_Hook_ProcessHeartBeat = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessOptimalHost = null;

		static LuaInterface.LuaFunction m_Hook_ProcessOptimalHost = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessCharacterInfos = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCharacterInfos = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessLoadingState = null;

		static LuaInterface.LuaFunction m_Hook_ProcessLoadingState = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessCharacterstateBak = null;

		static LuaInterface.LuaFunction m_Hook_ProcessCharacterstateBak = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessActionFail = null;

		static LuaInterface.LuaFunction m_Hook_ProcessActionFail = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessSettingPackIndex = null;

		static LuaInterface.LuaFunction m_Hook_ProcessSettingPackIndex = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessPendingCharBehavPacket = null;

		static LuaInterface.LuaFunction m_Hook_ProcessPendingCharBehavPacket = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessDebugPostion = null;

		static LuaInterface.LuaFunction m_Hook_ProcessDebugPostion = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessDriveInCoolTime = null;

		static LuaInterface.LuaFunction m_Hook_ProcessDriveInCoolTime = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessFeverGagePacket = null;

		static LuaInterface.LuaFunction m_Hook_ProcessFeverGagePacket = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessDebugFeverGagePacket = null;

		static LuaInterface.LuaFunction m_Hook_ProcessDebugFeverGagePacket = null;


		//////////////////////////////////////////////////////////////////////////
		static LuaInterface.LuaFunction m_Fix_ProcessSyncCharPos = null;

		static LuaInterface.LuaFunction m_Hook_ProcessSyncCharPos = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessOwnBallNotice = null;

        static LuaInterface.LuaFunction m_Hook_ProcessOwnBallNotice = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessObserverRecommend = null;

        static LuaInterface.LuaFunction m_Hook_ProcessObserverRecommend = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessS2CSetCharacterPos = null;

        static LuaInterface.LuaFunction m_Hook_ProcessS2CSetCharacterPos = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessChangeStat = null;

        static LuaInterface.LuaFunction m_Hook_ProcessChangeStat = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessChangeHelper = null;

        static LuaInterface.LuaFunction m_Hook_ProcessChangeHelper = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessScoreboardPacket = null;

        static LuaInterface.LuaFunction m_Hook_ProcessScoreboardPacket = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessMVPPacket = null;

        static LuaInterface.LuaFunction m_Hook_ProcessMVPPacket = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessMentorEnablePacket = null;

        static LuaInterface.LuaFunction m_Hook_ProcessMentorEnablePacket = null;


        //////////////////////////////////////////////////////////////////////////
        static LuaInterface.LuaFunction m_Fix_ProcessCooldownNoticePacket = null;

        static LuaInterface.LuaFunction m_Hook_ProcessCooldownNoticePacket = null;
    }
}

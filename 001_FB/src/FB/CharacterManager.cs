/*
 * Keeps the match's character list, which Initialize builds from the received infos, and answers
 * lookups against it by the different ids. Packet handlers that go through Remote act only on
 * characters this client does not simulate; those that use Get act on any known character.
 * Game-state and ball-state changes are forwarded to each character in list order. UpdateTeamUI
 * recomputes the team marks after anything that changes the user or a team. The observer fields
 * are filled by Initialize and changed afterwards by SetObserverTarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FB
{
    /// <summary>
    /// Creates, finds and changes the characters of the match. Packets about one character are
    /// applied here; a character this client simulates (server) ignores the echo of its own state.
    /// </summary>
    public class CharacterManager : Singleton<CharacterManager>
    {
        /// <summary>
        /// Instantiated once per character; when it is unset, CreateCharacter makes a bare
        /// GameObject instead.
        /// </summary>
        public GameObject characterPrefab;
        public GameObject characterMarkPrefab;
        public GameObject screen_Prefab;
        public UIObjectController uiObjController;
        public Material blinkMaterial;
        public Material mentorActiveMat;
        public Color markOncolor = Color.red;
        public Color markOffcolor = Color.white;
        public bool isMarkEnabled = true;
        /// <summary>
        /// Becomes true only at the end of Initialize, after every character exists and the marks
        /// are set.
        /// </summary>
        public bool isComplete;
        /// <summary>
        /// Gates HandleS2CSyncCharPos; while this is false, server position syncs are ignored.
        /// </summary>
        public bool SyncServerPos;

        public float lastTimeCloseSwitchAIPopup;
        public float m_fLastShootingTime;
        /// <summary>
        /// HandleOwnballNotice sets this to GameTime.local when the packet's character is known.
        /// </summary>
        public float m_fLastShootReceiveTime;
        public float m_fStartPhysicBallTime;
        public float m_fStartStealTime;
        public float m_fStartInterCeptTime;
        public float m_fStartReceiveFailTime;

        // observer mode: the character the camera follows and the player whose match it is
        public uint m_uObserverTargetID;
        public string m_StrObserverTargetName = string.Empty;
        public int m_nObserverTargetTeam;
        public uint m_uMainObserverID;
        public string m_StrMainObserverName = string.Empty;
        public int m_nMainObserverTeam;
        /// <summary>
        /// Keeps its default of 1 unless Initialize finds the observed character.
        /// </summary>
        public int m_nMainObserverOpponentTeam = 1;
        public bool m_bMainObserverScoreboardChange;

        /// <summary>
        /// Every character made by CreateCharacter, in creation order. Nothing in this class
        /// removes entries. Lookups return the first match, so a duplicated id resolves to the
        /// earliest character.
        /// </summary>
        private readonly List<Character> characters = new List<Character>();
        /// <summary>
        /// A set, so adding an id twice keeps one entry, and removing an id that is absent does
        /// nothing.
        /// </summary>
        private readonly HashSet<uint> aiControlled = new HashSet<uint>();
        /// <summary>
        /// Post-incremented by CreateAI: the first helper gets 100, the second 101.
        /// </summary>
        private uint nextAIID = 100;

        public void Initialize(CharacterInfos infos)
        {
            // GameManager.Initialize left the characters' root inactive until they are made.
            gameObject.SetActive(true);
            // Characters are created in the order the infos arrive, which also sets their list
            // order.
            for (int i = 0; i < infos.charInfos.Count; i++)
            {
                CreateCharacter(infos.charInfos[i]);
            }
            // The observed character is looked up by the stored target id first, then by the main
            // observer's nickname. If both fail, the observer fields keep their earlier values.
            Character observed = Get(m_uObserverTargetID) ?? Character.GetByNickName(m_StrMainObserverName);
            if (observed != null)
            {
                // A match makes the target and the main observer the same character. For example,
                // id 7 on team 0 sets both ids to 7 and both teams to 0.
                m_uMainObserverID = m_uObserverTargetID = observed.charID;
                m_StrObserverTargetName = observed.nickName;
                m_nMainObserverTeam = m_nObserverTargetTeam = observed.team;
                m_nMainObserverOpponentTeam = observed.opponentTeam;
            }
            UpdateTeamUI();
            isComplete = true;
        }

        Character CreateCharacter(CharacterInfo info)
        {
            GameObject obj = characterPrefab != null ? Instantiate<GameObject>(characterPrefab) : new GameObject();
            obj.name = info.nickName;
            // worldPositionStays is false, so the prefab's local transform is kept under this
            // manager.
            obj.transform.SetParent(transform, false);
            Character character = obj.GetComponent<Character>() ?? obj.AddComponent<Character>();
            characters.Add(character);
            character.Initialize(info);
            // Only an original user character claims the global user id, and only when this client
            // is not in observer mode.
            if (info.type == CharacterType.USER_ORIGINAL && !Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character.userCharID = info.charID;
            }
            // The play mode is applied after Initialize, with the type from the info.
            character.ChangeUserPlayMode(info.type);
            return character;
        }

        /// <summary>A training or tutorial helper: an AI of the given model, named by the localized key.</summary>
        public static Character CreateAI(uint model, string nameKey)
        {
            CharacterInfo info = new CharacterInfo();
            // Helper ids come from nextAIID, not from the server's infos.
            info.charID = Instance.nextAIID++;
            info.model = model;
            info.nickName = Localization.Localize(nameKey);
            info.type = CharacterType.AI_TRAINING;
            // The helper goes on the opposing team of the user, or the opponent of team 0 when
            // there is no user yet.
            info.team = (uint)Character.OpponentTeam(Character.user != null ? Character.user.team : 0);
            return Instance.CreateCharacter(info);
        }

        public static void ActiveCharacter(bool active, Character character)
        {
            if (character != null)
            {
                character.gameObject.SetActive(active);
            }
        }

        public static void ChangeCharacterTeam(Character character, int team)
        {
            // The early return means UpdateTeamUI runs only when the team really changes.
            if (character == null || character.team == team)
            {
                return;
            }
            character.team = team;
            Instance.UpdateTeamUI();
        }

        public Character Get(uint charID)
        {
            // Linear search. Returns the first character with this id, or null.
            return characters.Find(x => x.charID == charID);
        }

        public Character GetByTempID(uint uID)
        {
            return characters.Find(x => x.uTempID == uID);
        }

        public Character GetByUserID(uint uID)
        {
            return characters.Find(x => x.uID == uID);
        }

        public Character GetByTableCharacterID(int characterid)
        {
            return characters.Find(x => x.characterid == characterid);
        }

        public List<Character> GetAll()
        {
            // Returns a copy, so callers can change the returned list without touching the
            // manager's own.
            return new List<Character>(characters);
        }

        public List<Character> GetAllByTeam(int team)
        {
            // FindAll builds a new list of the team's characters in creation order.
            return characters.FindAll(x => x.team == team);
        }

        public IEnumerator GetCharacterEnumerator()
        {
            // Enumerates the live list; creating a character while this enumerator is in use makes
            // it throw on the next step.
            return characters.GetEnumerator();
        }

        public bool UserIsAttackTeam()
        {
            Character user = Character.user;
            // Returns false when there is no user character.
            return user != null && user.team == Singleton<GameManager>.Instance.state.attackTeam;
        }

        /// <summary>The shooter's opponents who stand so that the shooter is inside their shot mark sector.</summary>
        public bool GetShootMarkmans(Character shooter, ref List<Character> markmen)
        {
            // The caller's list is cleared first, so it holds only this call's results.
            markmen.Clear();
            for (int i = 0; i < characters.Count; i++)
            {
                Character c = characters[i];
                // Teammates and inactive characters never count as markers.
                if (c.team == shooter.team || !c.gameObject.activeSelf)
                {
                    continue;
                }
                Vector3 position = c.transform.position.YZero();
                // Each opponent is treated as facing the rim, with the yaw taken from its
                // flattened position toward the rim. The shooter must lie inside that opponent's
                // arc.
                if (IsInShootMarkRange(position, shooter.transform.position, (Singleton<Stage>.Instance.rim.position.YZero() - position).Yaw()))
                {
                    markmen.Add(c);
                }
            }
            return markmen.Count > 0;
        }

        /// <summary>
        /// Reused by ExistShootMarkmans so the check does not allocate a new list on each call; its
        /// contents are overwritten every time.
        /// </summary>
        private List<Character> tempMarkmen = new List<Character>();
        public bool ExistShootMarkmans(Character shooter)
        {
            return GetShootMarkmans(shooter, ref tempMarkmen);
        }

        public bool IsInShootMarkRange(Vector3 markerPosition, Vector3 shooterPosition, float yaw)
        {
            // Radius and angle come from the shot_mark row of MarkRangeTable. If that row is
            // missing, nobody is in range.
            MarkRangeTable.Row row = MarkRangeTable.Find_name("shot_mark");
            return row != null && VectorEx.PointInArc(markerPosition.YZero(), row.MarkRadius, row.MarkAngle, yaw, shooterPosition.YZero());
        }

        public void UpdateTeamUI()
        {
            Character user = Character.user;
            for (int i = 0; i < characters.Count; i++)
            {
                Character c = characters[i];
                if (c.mark == null)
                {
                    // Characters without a mark object are skipped.
                    continue;
                }
                c.mark.gameObject.SetActive(true);
                // The user gets the user mark and teammates get the teammate mark. Opponents get
                // no mark, and so does everyone when there is no user.
                c.mark.SetImmediately(c == user ? UICharacterMark.Mode.User
                    : (user != null && c.team == user.team ? UICharacterMark.Mode.TeamMate : UICharacterMark.Mode.None));
            }
        }

        public void SetFeverAlarmActive(bool active, uint charID)
        {
            Character c = Get(charID);
            if (c != null && c.uiObject != null && c.uiObject.feverAlarm != null)
            {
                c.uiObject.feverAlarm.SetActive(active);
            }
        }

        public void SetObserverTarget(uint charID)
        {
            // Unknown ids are ignored. Unlike Initialize, this changes only the target fields and
            // leaves the main observer untouched.
            Character c = Get(charID);
            if (c == null)
            {
                return;
            }
            m_uObserverTargetID = charID;
            m_StrObserverTargetName = c.nickName;
            m_nObserverTargetTeam = c.team;
            UpdateTeamUI();
        }

        public void SetAIControl(uint charID, bool isAI)
        {
            if (isAI)
            {
                aiControlled.Add(charID);
            }
            else
            {
                aiControlled.Remove(charID);
            }
        }

        /// <summary>The user takes over the teammate 'to'; the character left behind goes to AI.</summary>
        public void ChangeUserControlPlayerManual(uint from, uint to)
        {
            Character fromCharacter = Get(from);
            Character toCharacter = Get(to);
            // Does nothing unless both characters exist, are different and share a team.
            if (fromCharacter == null || toCharacter == null || fromCharacter == toCharacter || fromCharacter.team != toCharacter.team)
            {
                return;
            }
            // The old character goes to AI before the new one becomes the user, then the marks are
            // refreshed for the new user.
            fromCharacter.ChangeUserPlayMode(CharacterType.AI_ORIGINAL);
            toCharacter.ChangeUserPlayMode(CharacterType.USER_ORIGINAL);
            UpdateTeamUI();
        }

        /// <summary>Control goes to the teammate holding the ball, else to the teammate nearest the ball.</summary>
        public void ChangeUserControlPlayerAuto()
        {
            Character user = Character.user;
            if (user == null)
            {
                return;
            }
            Ball ball = Singleton<Ball>.Instance;
            // A teammate other than the user who holds the ball is preferred. Otherwise the
            // nearest other teammate by squared distance to the ball is taken; squared distance
            // orders them the same way distance does. For example, teammates 2 and 3 units away
            // give 4 and 9, so the 2-unit one wins.
            Character target = ball.owner != null && ball.owner.team == user.team && ball.owner != user ? ball.owner
                : GetAllByTeam(user.team).Where(x => x != user).OrderBy(x => (x.transform.position - ball.transform.position).sqrMagnitude).FirstOrDefault();
            // The target is null when the user has no teammates, and then nothing changes.
            if (target != null)
            {
                ChangeUserControlPlayerManual(user.charID, target.charID);
            }
        }

        public void UpdateCharacterType(ChangeCharacterType packet)
        {
            Character c = Get(packet.charID);
            if (c != null)
            {
                c.ChangeUserPlayMode(packet.type);
            }
        }

        /// <summary>Adds (or takes off) an overlay material on every renderer of the character.</summary>
        public void UpdateMaterial(Character character, Material material, bool add)
        {
            foreach (Renderer renderer in character.GetComponentsInChildren<Renderer>(true))
            {
                // renderer.materials gives back an array, so the list is rebuilt and assigned as a
                // whole.
                List<Material> materials = new List<Material>(renderer.materials);
                // The Contains check keeps a repeated add from stacking the same overlay twice.
                if (add && !materials.Contains(material))
                {
                    materials.Add(material);
                }
                else if (!add)
                {
                    materials.Remove(material);
                }
                renderer.materials = materials.ToArray();
            }
        }

        public void ApplyShader(Character character, Shader shader)
        {
            foreach (Renderer renderer in character.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.materials)
                {
                    // Changes the shader on the material array that renderer.materials returns for
                    // each renderer.
                    material.shader = shader;
                }
            }
        }

        public void OnGameStateChanged(GameState gameState)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                characters[i].OnGameStateChanged(gameState);
            }
        }

        public void OnBallStateChanged(BallState ballState)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                characters[i].OnBallStateChanged(ballState);
            }
        }

        public void RefreshMentorBehavs()
        {
            for (int i = 0; i < characters.Count; i++)
            {
                characters[i].helper.RefreshMentorBehavs();
            }
        }

        #region packets
        /// <summary>The character a packet is about, unless this client simulates it itself.</summary>
        Character Remote(uint charID)
        {
            Character c = Get(charID);
            // Returns null for unknown ids and for characters this client simulates (server set).
            return c != null && !c.server ? c : null;
        }

        public void HandleCharacterState(uint charID, bool isServer, CharacterState state)
        {
            Character c = Remote(charID);
            if (c != null)
            {
                c.SetCharacterState(state);
            }
        }

        public void HandleCharacterstateBak(uint charID, bool isServer, CharacterState state)
        {
            // Uses Get rather than Remote, so the backup state also reaches the current behaviour
            // of a character this client simulates.
            Character c = Get(charID);
            if (c != null && c.currentBehaviour != null)
            {
                c.currentBehaviour.OnCharacterstateBak(state);
            }
        }

        public void HandleActionFail(uint charID, bool isServer, CharacterState state)
        {
            Character c = Get(charID);
            // The refusal goes to the behaviour named in the state. An unknown character or
            // behaviour drops it.
            CharacterBehaviour behaviour = c != null ? c.GetFBBehaviour(state.behaviour) : null;
            if (behaviour != null)
            {
                behaviour.OnActionFail(state);
            }
        }

        public void HandlePendingBehaviourPacket(uint charID, bool isServer, PendingActionPacket packet)
        {
            Character c = Get(charID);
            // Routed like HandleActionFail: to the named behaviour, and only if both the character
            // and the behaviour exist.
            CharacterBehaviour behaviour = c != null ? c.GetFBBehaviour(packet.behaviour) : null;
            if (behaviour != null)
            {
                behaviour.OnReceivedPendingBehaviourPacket(packet);
            }
        }

        /// <summary>Move, defence and step-back packets put a remote character into the behaviour toward the target.</summary>
        void MoveRemote(uint charID, CharacterBehaviour.ID behaviour, float x, float z, float yaw)
        {
            Character c = Remote(charID);
            if (c == null)
            {
                return;
            }
            // The target lies on the floor plane, so y is forced to 0.
            c.state.targetPosition = (Vec3)new Vector3(x, 0.0f, z);
            c.state.yaw = yaw;
            // Position and yaw are set before the behaviour changes, so the new behaviour starts
            // with them.
            c.ChangeCharacterBehavior(behaviour);
        }

        public void HandleMovePacket(uint charID, bool isServer, MovePacket packet)
        {
            Character c = Remote(charID);
            CharacterBehaviour behaviour = c != null ? c.GetFBBehaviour(packet.behaviour) : null;
            // The behaviour gets the packet by ref and can claim it. The move is applied when
            // CheckSkipMovePacket returns false, or when there is no behaviour or the character is
            // not remote.
            if (behaviour == null || !behaviour.CheckSkipMovePacket(ref packet))
            {
                MoveRemote(charID, packet.behaviour, packet.targetPosX, packet.targetPosZ, packet.yaw);
            }
        }

        public void HandleDefencePacket(uint charID, bool isServer, DefencePacket packet)
        {
            MoveRemote(charID, packet.behaviour, packet.targetPosX, packet.targetPosZ, packet.yaw);
        }

        public void HandleMoveStepBACK(uint charID, bool isServer, MoveStepBack packet)
        {
            // The character that moves is the packet's stepbackcharID, not the sender's charID.
            MoveRemote(packet.stepbackcharID, packet.behaviour, packet.targetPosX, packet.targetPosZ, packet.yaw);
        }

        public void HandleFallDown(uint charID, bool isServer, Send_FallDown packet)
        {
            // As with step-back, the packet names the falling character, and only a remote one is
            // changed.
            Character c = Remote(packet.falldowncharID);
            if (c != null)
            {
                c.state.yaw = packet.yaw;
                c.ChangeCharacterBehavior(packet.behaviour);
            }
        }

        public void HandleFallBacK(FallBack packet)
        {
            Character c = Remote(packet.FallBackcharID);
            if (c != null)
            {
                c.ChangeCharacterBehavior(CharacterBehaviour.ID.Fallback);
            }
        }

        public void HandleCollision(uint charID, Collision packet)
        {
            Character c = Remote(charID);
            if (c != null)
            {
                c.StartStopCollide(packet.targetuid);
            }
        }

        public void HandleStop(uint charID, Stop packet)
        {
            Character c = Remote(charID);
            // A stop without a position is ignored.
            if (c != null && packet.currentPosition != null)
            {
                c.CharacterStop((Vector3)packet.currentPosition);
            }
        }

        public void HandleMarkCheck(uint charID, bool isServer, Mark_Check packet)
        {
            Character c = Get(charID);
            Character target = Get(packet.marktargetcharID);
            // The sender must exist too, although only the target's mark changes colour.
            if (c != null && target != null && target.mark != null)
            {
                target.mark.UpdateCircularSectorColor(packet.marksuccess);
            }
        }

        public void HandleSettingPackIndex(uint charID, bool isServer, SettingPacketIndex packet)
        {
            Character c = Get(charID);
            if (c != null)
            {
                c.state.packetindex = packet.packetindex;
            }
        }

        public void HandleFreezeUser(bool freezing)
        {
            Character user = Character.user;
            if (user != null)
            {
                // The user is stopped in both cases; input is turned off while freezing and back
                // on otherwise.
                user.StopMove();
                user.input.enabled = !freezing;
            }
        }

        public void HandleChangeStat(uint charID, bool isServer, Mento_ChangeStat packet)
        {
            Character c = Get(charID);
            if (c != null)
            {
                c.ChangeStat(packet);
            }
        }

        public void HandleChangeHelper(uint charID, bool isServer, Debug_MentoPacket packet)
        {
            Character c = Get(charID);
            if (c != null)
            {
                c.ChangeHelper(packet);
            }
        }

        public void HandleCalCulLog(uint charID, DebugCalculog packet)
        {
            Debug.Log("[" + charID + "] " + packet.Calculog);
        }

        public void HandleDebug_Position(Debug_PositionPacket packet)
        {
            // Draws the server's start point in green and its target in red, only while DebugUI is
            // on.
            if (DebugUI.isOn)
            {
                DebugUI.Sphere("server start " + packet.CharID, new Vector3(packet.StartPosx, 0.0f, packet.StartPosz), 0.15f, Color.green);
                DebugUI.Sphere("server target " + packet.CharID, new Vector3(packet.TarGetPosx, 0.0f, packet.TarGetPosz), 0.15f, Color.red);
            }
        }

        public void DriveinCoolTime(DriveinCoolTimePacket packet)
        {
            Character c = Get(packet.CharID);
            if (c != null)
            {
                // Sets both the local and the server cool-time flags.
                c.m_drivein_coolTime = c.m_serverDrivein_coolTime = true;
            }
        }

        /// <summary>The server puts the characters back where it has them (with SyncServerPos on).</summary>
        public void HandleS2CSyncCharPos(S2CSyncCharPos packet)
        {
            // SyncServerPos is tested in the loop condition, so when it is off no entry is
            // applied.
            for (int i = 0; SyncServerPos && i < packet.serverCharPos.Count; i++)
            {
                ServerCharPos pos = packet.serverCharPos[i];
                Character c = Get(pos.CharID);
                if (c != null)
                {
                    // Positions are put on the floor plane with y set to 0.
                    c.Reset(new Vector3(pos.x, 0.0f, pos.z), pos.yaw);
                }
            }
        }

        public void HandleS2CSetCharacterPos(S2CSetCharacterPos packet)
        {
            // Unlike the sync, this applies whatever SyncServerPos is, and to simulated characters
            // as well.
            Character c = Get(packet.charID);
            if (c != null)
            {
                c.Reset(new Vector3(packet.x, 0.0f, packet.z), packet.yaw);
            }
        }

        public void HandleOwnballNotice(OwnballNotice packet)
        {
            Character c = Get(packet.charID);
            // The character is only checked to exist; the recorded time does not depend on which
            // character it is.
            if (c != null)
            {
                m_fLastShootReceiveTime = GameTime.local;
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// 조이스틱 입력 방향으로 팀원에게 직접 패스하는 동작입니다.
    /// 입력된 방향벡터값과 가장 가까운 조이스틱 그룹을 찾고,
    /// 그 그룹의 번호와 같은 번호를 가진 팀원을 받는 사람으로 정합니다.
    /// </summary>
    public class DirectPass : Pass
    {
        /// <summary>
        /// Rebuilt on every Initialize; holds the four direction entries that FindReceiverInGroup
        /// compares the stick input against.
        /// </summary>
        private List<JoystickGroup> joystickGroupList;

        public List<CompanionGroup> companionGroupList;

        /// <summary>
        /// Pairs one stick direction with the teammate number it selects. Several directions may
        /// share a number.
        /// </summary>
        private struct JoystickGroup
        {
            public Vector3 joystickInput;
            public IdentificationNumber identificationNumber;
            public JoystickGroup(Vector3 joystickInput, IdentificationNumber identificationNumber)
            {
                this.joystickInput = joystickInput;
                this.identificationNumber = identificationNumber;
            }
        }

        public struct CompanionGroup
        {
            public Character character;
            public IdentificationNumber identificationNumber;
            public CompanionGroup(Character character, IdentificationNumber identificationNumber)
            {
                this.character = character;
                this.identificationNumber = identificationNumber;
            }
        }

        public enum IdentificationNumber
        {
            A,
            B
        }

        Vector3 up = new Vector3(0, 0, 1);
        Vector3 down = new Vector3(0, 0, -1);
        Vector3 rightUp = new Vector3(0.7f, 0, 0.7f);
        Vector3 rightDown = new Vector3(0.7f, 0, -0.7f);
        Vector3 leftUp = new Vector3(-0.7f, 0, 0.7f);
        Vector3 leftDown = new Vector3(-0.7f, 0, -0.7f);

        public override CharacterBehaviour.ID charBehavID
        {
            get { return ID.DirectPass; }
        }

        public override bool Initialize()
        {
            InitializeJoystickGroup();
            InitializeCompanionGroup();
            
            GameManager gameMgr = Singleton<GameManager>.Instance;

            // The PASS button is created only for the watched character in observer mode, or for
            // the local user otherwise. Other characters get the behaviour without UI.
            if(gameMgr.m_bMyObserverMode)
            {
                // 관전중인 경우 타켓 캐릭터
                Character target = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if(target != null && character == target)
                    Singleton<UIJoystick>.Instance.InitializeDirectPass(); // PASS 버튼 생성
            }
            else if (character == Character.user)
            {
                Singleton<UIJoystick>.Instance.InitializeDirectPass(); // PASS 버튼 생성
            }

            return base.Initialize();
        }

        /// <summary>
        /// 조이스틱 그룹 초기화
        /// 타입 두개에 넣어줄 벡터방향, 타입
        /// </summary>
        void InitializeJoystickGroup()
        {
            // Left and up select A; right and down select B. List order matters because ties in
            // FindReceiverInGroup go to the later entry.
            joystickGroupList = new List<JoystickGroup>();
            JoystickGroup upDown = new JoystickGroup(Vector3.left, IdentificationNumber.A);
            JoystickGroup rightDown = new JoystickGroup(Vector3.right, IdentificationNumber.B);
            JoystickGroup e = new JoystickGroup(up, IdentificationNumber.A);
            JoystickGroup w = new JoystickGroup(down, IdentificationNumber.B);

            joystickGroupList.Add(upDown);
            joystickGroupList.Add(rightDown);
            joystickGroupList.Add(e);
            joystickGroupList.Add(w);
        }

        /// <summary>
        /// 팀원 그룹 초기화
        /// 팀원을 포지션 오름차순, 키 내림차순, ID 내림차순으로 정렬하는 쿼리문
        /// 팀원에게 차례로 번호(A, B)를 부여하고 조이스틱의 방향벡터값과 매칭시킴
        /// 팀원이 번호 개수보다 많을 경우 나머지 팀원은 마지막 번호로 부여됨.
        /// </summary>
        void InitializeCompanionGroup()
        {
            companionGroupList = new List<CompanionGroup>();
            List<Character> allManualCharacter = Character.GetAllByTeam(character.team); // 같은 팀 캐릭터 리스트 받아옴
            // A fixed sort makes the numbering repeat the same way on every Initialize, so a
            // direction always reaches the same teammate.
            var sortgroup = allManualCharacter.OrderBy(companion => companion.gamePosition)
                                                .ThenByDescending(companion => companion.table.height)
                                                .ThenByDescending(companion => companion.table.id); // 정렬 쿼리문

            // Starts at 0, the value of IdentificationNumber.A.
            int companionNumberNotation = 000; // 부여할 번호
            // Highest enum value, 1 for B. Example with four teammates: numbers A, B, B, B.
            int maxCompanionNumber = Enum.GetValues(typeof(IdentificationNumber)).Cast<int>().Max(); // 가장 큰 번호
            foreach (var companion in sortgroup)
            {
                // The passer is skipped so that it never receives its own pass and never uses up a
                // number.
                if (companion != character) // 패스 주체(PasserBall) 캐릭터를 군집에 넣지 않기 위함
                {
                    IdentificationNumber companionNumber = (IdentificationNumber)companionNumberNotation;
                    CompanionGroup companionGroup = new CompanionGroup(companion, companionNumber); // 팀원 정보 생성
                    companionGroupList.Add(companionGroup);

                    GameManager gameMgr = Singleton<GameManager>.Instance;
                    if (gameMgr.m_bMyObserverMode)
                    {
                        // 관전중인 경우 타켓 캐릭터
                        Character target = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                        if (target != null && character == target)
                            UIInMatchIndicator.Instance.InitializeDirectPass(companionNumber); // Vector, NO 표시기 생성
                    }
                    else if (character == Character.user)
                    {
                        UIInMatchIndicator.Instance.InitializeDirectPass(companionNumber); // Vector, NO 표시기 생성
                    }

                    companionNumberNotation++;

                    // Clamps the counter so the cast above never yields a value outside the enum.
                    if (companionNumberNotation > maxCompanionNumber) // 가장 큰 번호를 넘지 않도록 함
                    {
                        companionNumberNotation = maxCompanionNumber;
                    }
                }
            }
        }


        public override bool CanBehaviour()
        {
            // A squared length of 0.1 means a stick deflection of about 0.32. Smaller input does
            // not start the pass.
            bool inputMove = moveInput.sqrMagnitude > 0.1f;
            return inputMove && base.CanBehaviour();
        }

        protected override Character FindReceiver(Character passer)
        {
            Character target = FindReceiverInGroup(passer); // 받는 사람을 찾는 함수
            BaseballPass baseballPass = skill.GetFBBehaviour<BaseballPass>(); // 슈퍼액션을 받아옴

            // When BaseballPass can run, it takes over the pass to the same target, and this
            // behaviour returns no receiver.
            if (baseballPass != null && skill.GetFBBehaviour<BaseballPass>().CanBehaviour()) // 슈퍼액션이 있는가!!!
            {
                skill.GetFBBehaviour<BaseballPass>().StartBaseballPass(target); // 원 패스로 이동
                return null;
            }

            return target;
        }

        /// <summary>
        /// 입력 방향에 해당하는 팀원을 찾는 함수
        /// </summary>
        public Character FindReceiverInGroup(Character passer)
        {
            JoystickGroup joystickGroup;

            // When the horizontal input is larger than the vertical input, the match is decided on
            // x alone. Example: x = 0.8
            // gives distances left 1.8, right 0.2, up 0.8, down 0.8, so right (B) wins. On equal
            // distances the later entry wins.
            if (Mathf.Abs(moveInput.x) > Mathf.Abs(moveInput.z)) // 좌우 입력이 더 클 경우 x 성분으로 비교
            {
                joystickGroup = joystickGroupList.Aggregate((x, y) => ((UnityEngine.Mathf.Abs(x.joystickInput.x - moveInput.x)) < (Mathf.Abs(y.joystickInput.x - moveInput.x)) ? x : y));
            }
            else // 그렇지 않으면 z 성분으로 비교
            {
                // Reached when the vertical input is at least as large as the horizontal input.
                // Left and right have z = 0, so they compete here too.
                joystickGroup = joystickGroupList.Aggregate((x, y) => (Mathf.Abs(x.joystickInput.z - moveInput.z) < Mathf.Abs(y.joystickInput.z - moveInput.z) ? x : y));
            }

            if (joystickGroup.joystickInput == Vector3.zero)
                return null;

            Character receiver = null;
            // List.Find returns a default struct with a null character when no teammate has the
            // number, and the receiver then stays null.
            if (companionGroupList.Count > 1)
            {
                CompanionGroup companion = companionGroupList.Find(x => x.identificationNumber == joystickGroup.identificationNumber);
                if (companion.character != null && IsReceiverInGoodCondition(companion.character))
                {
                    if (companion.character.isActiveAndEnabled)
                    {
                        receiver = companion.character;
                    }
                    else
                    {
                        // A teammate that is inactive but in good condition falls back to the base
                        // receiver search.
                        receiver = base.FindReceiver(this.character);
                    }
                }
            }
            else if (companionGroupList.Count == 1) // 팀원이 한명일 경우에 대한 예외처리 (인접한 팀원파악 X, 조이스틱 보정 계산 X)
            {
                receiver = companionGroupList[0].character;
            }

            return receiver;
        }

        /// <summary>
        /// Destroys both UI pieces unconditionally, including for characters that never created
        /// them.
        /// </summary>
        public override void OnDismounted()
        {
            UIInMatchIndicator.Instance.DestroyDirectPass();
            Singleton<UIJoystick>.Instance.DestroyDirectPass();
        }
    }
}

using UnityEngine;
using System.Collections.Generic;


namespace FB
{
    /// <summary>
    /// The const values here are copied into each use at compile time. The public static fields
    /// further down are ordinary shared variables that any code can reassign. The non-static
    /// SHOOT_SMOOTHER and DEBUG fields can only be reached through a Define object.
    /// </summary>
    public class Define : Singleton<Define>
    {
		/*
		* 포스트업 관련 상수
		*/ 
		public const float POST_UP_INTERVAL			= 1.0f;												// Post Up 한번 했을때 Post Up 판정 최소 시간

		/*
		* BoxOut 관련 상수
		*/
		public const float BOX_OUT_INTERVAL 		= 1.0f;												// Box Out 한번 했을때 Box out 판정 최소 시간

        // 볼 가지고 있지 못하는 것 판단하는 주기
		public const float BOUND_BALL_CHECK_INTERVAL = 1.0f;

        /*
        * Keep 처리 관련(HANDLE_POST_KEEP_PASS_POSSIBLILITY)
        */
        public const float KEEP_CHECK_INTERVAL           = 5.0f;                     // Keep 처리 판정 주기
		
		/*
		* 충돌 관련 상수.
		* 상수가 전체적으로 사용되는 곳은 FB.SharedPtr.IN_COLLISION_SCALE_DIST
		*
		* 1. Thief 시에는 COLLISION_SCALE 에 stealRange 를 반영한다.
		* 2. COLLISION_SCALE 상수는 HitBoxBase, HitCircleBox 클래스의 생성자에서 확인 할 수 있다.
		* 3. COLLISION 가능한 거리 판단에 사용하는 곳은 
		* 	HandlePlayerCollider, HandleRotationCheck(BehaviourHitCircle), 
		* 	CheckingHitBox(E_PhysicsCrash), CheckHittingHitBox(E_AttackCrash)
		*/
		public const float BOXOUT_COLLISION_SCALE 	= 1.8f;												// Boxout
		/// <summary>
		/// This has the same number as DEFAULT_COL_DIAMETER (0.7), but it is a separate constant.
		/// </summary>
		public const float COLLISION_SCALE 			= 0.7f;												// 가드 컬리젼 거리 계수
		public const float MOVESTEAL_LIMIT_DIST		= 2.2f;												// Move Steal 이 불가능한 최소 거리 제한 감수
        public const float STEAL_LIMIT_DIST			= 1.8f;												// 스틸이 불가능한 최소 거리 제한 감수
        public const float LIMIT_DRIBBLE_COL_DIST	= 2f;												// 드리블 컬리젼이 가능한 최소 거리 제한값
        public const float MOVE_COLLISION_SKIP_SECOND = 0.05f;											// move 입력 주기가 0.05보다 적을 경우면 컬리젼 동기화 실행

		/*
		 * 벽 충돌 관련
		 */
        public const float BOUNDARY_SCOPE_DIST 		= 2.0f;												// Boundary가 동작하는 영역

		/*
		 * 슛 관련
		 */
		public const float FAILED_SHOT_LIMIT_DIST	= 1.5f;		// 실패하는 슛이 판단 가능한 최소 거리

		/*
		 * 볼 픽업 관련
		 */
		public const float PHYSICBALL_PICKUP_DELAY_TIME	=	0.8f;		// 피직스 볼 픽업 딜레이 시간
		public const float STEAL_PICKUP_DELAY_TIME	=	0.5f;		// 스틸 후 볼 픽업 딜레이 시간
		public const float INTERCEPT_PICKUP_DELAY_TIME = 0.5f;		// 인터셉트 볼 픽업 딜레이 시간
		public const float RECEIVE_FAIL_PICKUP_DELAY_TIME = 0.5f;	// 패스 받기 실패시 볼 픽업 딜레이 시간

		/*
		 * 네트워크 관련
		 */
		public const int BAD_NET_JUDGEMENT_PING = 250;				// 이 네트워크 패킷 타임(PING) 이하 이면 정상으로 판단
		public const int BAD_NET_JUDGEMENT_PING_COUNT = 1;			// 핑이 BAD_NET_JUDGEMENT_PING 값 이상이 지속되는 횟수

		/*
		 * 경기장 관련
		 */
		public const float fBOUNDARY_TAGET_DIST			= 0.5f;
        /// <summary>
        /// The court X bounds are symmetric around 0, giving a width of 15.
        /// </summary>
        public const float fGROUND_MIN_X                = -7.5f;
        public const float fGROUND_MAX_X                = 7.5f;
		public const float fGROUND_MAX_Z				= 13.7f;		// 코드상 사용하지 않음
		public const float fGROUND_MIN_Z				= 2.3f;			// 코드상 사용하지 않음

        /*
        * 볼 캐릭터 캐릭터 관련
        */
        public const float PICKUP_LIMIT_ANGLE               = 180f;                 // 픽업 가능한 최대 각도
        public const float DEFAULT_COL_DIAMETER             = 0.7f;                 // 기본 충돌 지름 _ 패킷수치
        public const float MIN_LAY_COL_DIST                 = 0.05f;                // 드라이브인 착지 지점과의 충돌검사 예외거리
        
        /*
        * 스크린 관련 상수
        */
        public const uint   DEFAULT_SCREEN_TARGET_UID       = 10000;                // 기본 스크린 타깃 ID
        public const float  SCREEN_DURATION_TIME            = 2f;                   // 스크린을 걸어주는 주기
        public const float  SCREEN_STUCK_TIME               = 0.5f;                 // 스크린이 걸리는 동안 캔슬 못하는 시간
        public const float  SCREEN_RELEASE_TIME             = 1f;                   // 스크린을 떼어내는 랙값
        public const float  FAKE_PASS_OFFSET_TIME           = 0.05f;                // 패스 연출 시간
        public const float  COL_MOVE_SEND_LIMIT             = 0.05f;                // 충돌상태일때 일정 여긱 이하면 무빙패킷을 보내지 않는 값
        public const float COLL_MOVE_OFFSET				= 0.1f;					// 충돌 후 이동을 고려(?)
        public const float MOVE_STOP_SCOPE	= 0.05f;
 		
 
		/*
		 * 원그리기 이펙트
		 */
		public const float CIRCLE_MOVE_SPEED		=	-1000f;		// 원그리기 회전계수(음수가 커질수록 원안에 숨겨짐)
		
		
		/*
		 * 빨간 금 생성
		 */
		public const float COLLIDE_EVENT_TIME	=	1f;			//	부딪치는 이벤트 인식시간
		public const float DEFENCE_COLLIDE_EFFECT_LIFE_CYCLE =	0.2f;
		public const float DEFENCE_STOP_SECOND = 0.8f;					//	몸싸움 패배 후 스탑해야하는 시간
		
		/*
		 * 몸싸움 확률 
		 */
		// RUN 몸싸움 스탑 / 움직임/ 기절
		public const float RUN_DEFENCE_COLLIDE_STOP_RATE			= 0;		// 몸싸움에서 진사람 : 10 , 이긴 사람 : 0
		/// <summary>
		/// The three RUN rates total 100 (0 + 100 + 0), the same scale as MAX_PERCENT.
		/// </summary>
		public const float RUN_DEFENCE_COLLIDE_MOVE_RATE		    = 100;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0
		public const float RUN_DEFENCE_COLLIDE_STUN_RATE			= 0;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0

		// 드리블 몸 싸움  
		public const float DRIBBLE_DEFENCE_LOSE_MOVE_RATE			= 90;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0
		/// <summary>
		/// The four LOSE rates total 100 (90 + 0 + 9 + 1).
		/// </summary>
		public const float DRIBBLE_DEFENCE_LOSE_COLLIDE_RATE		= 0;		// 몸싸움에서 진사람 : 10 , 이긴 사람 : 0
		public const float DRIBBLE_DEFENCE_LOSE_PIVOT_RATE			= 9;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0
		public const float DRIBBLE_DEFENCE_LOSE_STUN_RATE			= 1;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0
		
		/// <summary>
		/// The three WIN rates total 100 (97 + 0 + 3). Unlike the LOSE set, this set has no stun
		/// rate.
		/// </summary>
		public const float DRIBBLE_DEFENCE_WIN_MOVE_RATE			= 97;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 0
		public const float DRIBBLE_DEFENCE_WIN_COLLIDE_RATE			= 0;		// 몸싸움에서 진사람 : 10 , 이긴 사람 : 1
		public const float DRIBBLE_DEFENCE_WIN_PIVOT_RATE			= 3;		// 몸싸움에서 진사람 :  2 , 이긴 사람 : 9
		
		/*
		 * 피버 불도저 컬리젼 판정 기준
		 */
		public const float FEVER_BULLDOZER_DISTANCE_FROM_RIM = 1.5f;

		public const float FEVER_BULLDOZER_COLLISION_ANGLE = 220f;
		
		
		
		/*
		 * 패스 관련 상수
		 */
		// 패스 거리 범위
		public const float DISTANCE_PASS_UNIT_RANGE					= 0.5f;				// 패스 단위 휙
		/// <summary>
		/// The overpass minimum (4) lies inside the normal 2 to 8 pass range. A distance of 3, for
		/// example, passes DISTANCE_PASS_MINIMUM but is below this limit.
		/// </summary>
		public const float DISTANCE_PASS_MINIMUM_OVERPASS			= 4.0f;				// Override(라이트 박스아웃) 패스 가능한 최소 거리
        public const float DISTANCE_PASS_MINIMUM                    = 2.0f;             // 패스 가능한 최소 거리
        public const float DISTANCE_PASS_MAXIMUM                    = 8.0f;             // 패스 가능한 최대 거리
		/// <summary>
		/// This has the same value as DISTANCE_PASS_MAXIMUM, and KILLER_PASS_DISTANCE and
		/// FEVER_PASS_DISTANCE are also 8. All four are separate constants.
		/// </summary>
		public const float DISTANCE_LONGPASS						= 8.0f;				// 롱패스 판단 기준 거리
		
		// 패스 실패 확률
		public const float PASS_FAILURE_RATE						= 50.0f;			// 패스 실패 확률
		public const float PASS_FAILURE_INCREASE					= 10.0f;			// 패스 실패 확률 증가 상수
		
		public const float PASS_JUMP_INCREASE						= 0.4f;				// 패스 실패 확률 증가 상수 : 점프했을때
		public const float PASS_PASS_INCREASE						= 0.2f;				// 패스 실패 확률 증가 상수 :
		
		// 패스 애니매이션 판단
		/*
		 * 패스 애니매이션
			0. none
			1. BehaviourHitCircle 의 BEHAVIOUR_NAME_LIST 배열 carray index
			*/
		public const int PASS_SHORT_ANIMATION_JUDGEMENT             = 1;                    // 숏 패스 캔슬 판정 시점 (원형 배열 인덱스 1)
        public const int PASS_OVERHEAD_ANIMATION_JUDGEMENT          = 13;                   // 오버 헤드 패스 캔슬 판정 시점 (원형 배열 인덱스 13)
		
		// 패스 각도 판단 (관대함)
		public const float ANGLE_OVERHEAD_ENEMY						= 30.0f;		// 롱패스 비활성화용 타겟 라인 각도
		public const float ANGLE_DEFAULT_PASS						= 40.0f;		// 기본 패스 각도
		public const float ANGLE_BACK_PASS							= 120.0f;		// 뒤쪽 패스 각도
		public const float ANGLE_BOUND_PASS							= 160.0f;		// 바운드 패스 각도(추가)
		
		// 패스 수신 각도 판단 (엄격함)
		public const float ANGLE_DEFAULT_RECEIVE					= 40.0f;		// 기본 패스 수신 각도
		public const float ANGLE_BACK_RECEIVE						= 120.0f;		// 뒤쪽 패스 수신 각도

        /*
        * 무료 연습 모드 버디
        */
        public const string BASIC_TRAINING_HELPER_NAME_KEY  = "playername_28";
        public const int    BASIC_TRAINING_HELPER_CHARACTER_ID  = 44;
        public const string BASIC_TRAINING_SUPPORTER_NAME_KEY  = "playername_4";
        public const int    BASIC_TRAINING_SUPPORTER_CHARACTER_ID  = 11;
        public const string BASIC_TRAINING_HEALER_NAME_KEY  = "playername_11";
        public const int    BASIC_TRAINING_HEALER_CHARACTER_ID  = 18;
        
        /*
        * CharacterBehaviour.SlowMotion 관련
        */
        public const float SLOW_MOTION_POWER        = 0.2f;         // 슬로우 모션 타임 계수
        public const float SLOW_MOTINO_DURATION     = 2f;           // 슬로우 모션 실행 시간

        /*
        * Character 보이스 볼륨
        */
        public const float CHARACTER_VOICE_VOLUME   = 0.5f;
        public const float CHARACTER_SFX_VOLUME     = 0.5f;
        
        

		/*
		 * BehaviourRushAllin Setting
		 */
		public const float MOVE_DIRECTION_ANGLE = 30f;      // 점프하지 못하는 방향 이동값 _ 30(현재는 사용하지 않음)

        /*
        * Near Dunk 상수
        */
        public const float RANGE_NEAR_DUNK                  = 2f;
        public const float RANGE_MIDDLE_DUNK                = 3.5f;
        public const float RANGE_FAR_DUNK                   = 5f;
        
        /*
        * 림 밑에서 분기점 앵글 처리 방식
        */
        public const float UNDER_BASKET_DUNK_RANGE          = 0.6f;         // 가장 진입점 처리 위치
        public const float UNDER_BASKET_DUNK_SUB_RADIUS     = 1f;           // 강제 자동 충돌 처리 반경
        public const float UNDER_BASKET_DUNK_SUB_ANGLE      = 180f;         // 강제 자동 충돌 처리 방향 검사 각도

        /*
        * Can Dunk
        */
        public const float CAN_DUNK_TORIM_ANGLE             = 110;          // 림으로(용) 시야각
        public const bool  RIMDIR_DUNK_AND_SIDEDIR_LAYUP    = true;         // 림방향 덩크, 측면 방향 레이업 설정

        /*
        * Layup
        */
        // 레이업 판정 값
        public const float LAYUP_DIST_MAX                   = 3.5f;         // 레이업 거리 판정
        public const float LAYUP_NEAR_DIST                  = 2f;           // 가장 가까운 레이업 판정 값
        // 림으로 가능한 시야각
        public const float CAN_LAYUP_TORIM_ANGLE = 110;  // 림으로(용) 시야각
        public const float CAN_LAYUP_INPUT_ANGLE = 30;  // 각도로만 판단(림 방향 이동하는 것으로도 판단)
        // 레이업 당겨가는 값
        public const float LAYUP_SCALE_NEAR_DIST            = 0.3f;
        public const float LAYUP_SCALE_FAR_DIST             = 0.35f;
        /// <summary>
        /// The fever double clutch values are exactly twice the plain layup values (0.3 to 0.6,
        /// 0.35 to 0.7).
        /// </summary>
        public const float FEVERDOUBLECLUTCH_SCALE_NEAR_DIST = 0.6f;
        public const float FEVERDOUBLECLUTCH_SCALE_FAR_DIST  = 0.7f;
        
        // 들어가면서 점퍼 앤 레이업
        public const float DRIVEIN_LAYUP_ANGLE              = 180f;
        /// <summary>
        /// With a minimum of 0, the drive-in layup range covers 0 to 3.5. That includes the whole
        /// near dunk range.
        /// </summary>
        public const float DRIVEIN_LAYUP_DIST_MIN           = 0f;           /// 테스트 중에 변경된 값(원래 상수는 2f를 가지고 있었음)
        public const float DRIVEIN_LAYUP_DIST_MAX           = 3.5f;         // 림 최대  거리
        
        // 드라이브인 레이업 당겨가는 값
        public const float DRIVEIN_LAYUP_SCALE_NEAR_DIST = 0.4f;
        public const float DRIVEIN_LAYUP_SCALE_FAR_DIST = 0.5f;

        /*
        * DrivingJumpShot
        */
        public const float DRIVEIN_JUMP_SHOT_RANGE_MIN      = 3.5f;
        /// <summary>
        /// This range starts at 3.5, where the layup range and the middle dunk zone end. It stops
        /// at 6.75, which equals TWOPOINT_RANGE.
        /// </summary>
        public const float DRIVEIN_JUMP_SHOT_RANGE_MAX      = 6.75f;
        
        /*
        * FadeAway
        */
        public const float FADEAWAY_RANGE_MIN               = 3.5f;
        /// <summary>
        /// These bounds are identical to the driving jump shot range (3.5 to 6.75), and the two
        /// ranges share their edges.
        /// </summary>
        public const float FADEAWAY_RANGE_MAX               = 6.75f;
		
		
		/*
		 * DivingCatch Setting
		 */
        public const float DIVING_CATCH_RADIUS = 1.0f;		// 감지 반경

        /*
        * SkillLevel
        */
        public const int    SKILL_LEVEL                     = 5;

        /*
        * FEVER 상수
        */
        public const string FEVER                           = "FEVER_ENABLE";       // FEVER
        
        /*
        * ShootBlock 상수
        */
        public const float SHOOT_NEAR                       = 3.0f;         // SHOOT_NEAR_BLOCK
        public const float JUMPSHOTSIDE                     = 3.5f;         // SHOOT_FAR_BLOCK
        public const float SHOOT_BOTTOM                     = 0.4f;         // 슛 블락 하강 시간
        public const float SIDE_BLOCK_PERCENT               = 30.0f;        // 슈팅 실패 확률
        
        public const float SHOT_BLOCK_FORWARD_SCALE_X       = 6f;           // 앞방향 블락시 조정 값
        public const float SHOT_BLOCK_DEFAULT_SCALE_X       = 2f;           // 기본 조정 값
        public const float SHOT_BLOCK_REMOTE_SCALE          = 10f;          // 원방향 거리(최대 거리 계산을 위해서 사용)
        public const float SHOT_BLOCK_SCALE_Z               = 1.1f;
        public const float SHOT_BLOCK_JUST_JUMP_DISTANCE    = 2.5f;         // JUST_JUMP로 간주할 거리   
        public const float SHOT_BLOCK_ANIM_RANGE            = 3f;           // 애니메이션 가능 거리
        /// <summary>
        /// This value is a 0 to 1 fraction (0.9). SIDE_BLOCK_PERCENT and
        /// SHOT_BLOCK_DUNK_GOOD_PERCENT use a 0 to 100 scale (30 and 90), so mixing the two scales
        /// changes results by a factor of 100.
        /// </summary>
        public const float SHOT_BLOCK_ANIM_PERCENT          = 0.9f;         // 슛블록 애니메이션 발생확률
        public const float SHOT_BLOCK_ANIM_ANGLE            = 70f;          // 슛블락 애니메이션 방향
        public const float SHOT_BLOCK_DUNK_GOOD_PERCENT     = 90f;          // 덩크굿 최종 성공률
        
        public const float SHOOT_MAX_DIFF                   = 0.25f;        // 최장 슛 타이밍
        public const float LAYUP_MAX_DIFF                   = 0.18f;        // 최장 레이업 타이밍
        public const float NEAR_SHOOT_MAX_DIFF              = 0.3f;         // 레이업 범위에서 SHOOT 최장 타임
        public const float INVINCIBLE_DURATION              = 1f;           // 걷어내기 무적시간
        
        /*
        * LAYUP_FAKE_PASS 상수
        */
        public const float LAYUP_FAKE_PASS_RECEIVER_DISTANCE = 6;           // 목표 캐릭터 스캔 범위
        /// <summary>
        /// G1 to G5 step by 0.5 from 3.0 to 5.0, and all of them stay inside the receiver scan
        /// distance of 6.
        /// </summary>
        public const float LAYUP_FAKE_PASS_G1_DISTANCE = 3.0f;
        public const float LAYUP_FAKE_PASS_G2_DISTANCE = 3.5f;
        public const float LAYUP_FAKE_PASS_G3_DISTANCE = 4.0f;
        public const float LAYUP_FAKE_PASS_G4_DISTANCE = 4.5f;
        public const float LAYUP_FAKE_PASS_G5_DISTANCE = 5.0f;
          
        /*
        * FEVER_SPIN_MOVE 상수
        */
        public const float FEVER_SPIN_MOVE_COOL_TIME        = 0.5f;
        
        /*
        * JumpShotPass 상수
        */
        public const float JUMP_SHOT_PASS_RECEIVER_DISTANCE = 6;            // 목표 캐릭터 스캔 범위
        public const float JUMP_SHOT_PASS_RIM_DISTANCE      = 0.5f;         // 설정한 림 범위보다 작으면 JumpShot전용 코드 사용
        public const float JUMP_SHOT_PASS_RUN_DISTANCE      = 2f;           // 최대 추가 달리는 값
        public const float JUMP_SHOT_PASS_ADD_SPEED_MAX     = 3;
        
        /*
        * AlleyOopPass 상수
        */
        public const float ALLEYOOPPASS_RANGE_MIN           = 2f;
        public const float ALLEYOOPPASS_RANGE_MAX           = 4f;
        
        public const float ANKLE_BREAK_DISTANCE_MIN           = 2f;

        public const int   ALLEYOOPPASS_UI_INDEX = 26;
        public const float ALLEYOOPPASS_UI_DURATION = 2f;
        
        public const float SCREEN_UI_DURATION               = 3f;           // 스크린
        public const int   SCREEN_UI_INDEX                  = 11;
        public const float SCREEN_BUTTON_COOL_TIME          = 3f;           // 스크린 버튼 재가동하는 값
        
        /*
        * 2점 라인 표시 라인값
        */
        public const float TWOPOINT_RANGE = 6.75f;
        
        /*
        * Fever Using Skill 상수
        */
        public const float FEVER_DREAMSHAKE_LAYUP_MIN_RANGE = 0.5f;
        public const float FEVER_DREAMSHAKE_LAYUP_MAX_RANGE = 2.5f;         // 지정된 범위 안에서 레이업 만 사용가능(현재는 안씀)
        
        public const float FEVER_FORCE_ALLEYOOP_DUNK_MIN_RANGE = 0.5f;
        public const float FEVER_FORCE_ALLEYOOP_DUNK_MAX_RANGE = 2f;
        public const float FEVER_FORCE_ALLEYOOP_DUNK_ANGLE = 90;
        
        public const float KILLER_PASS_DISTANCE = 8;
        public const float FEVER_PASS_DISTANCE = 8f;                           // 피버 기술 사용 거리(기본 스킬 최장 거리)는 8로 적용 기획서 참조

        public const float FEVER_NEWBIE_DUNK_DIST = 3.5f;
        public const float FEVER_NEWBIE_JUMP_SHOT_MIN_RANGE = 3.5f;
        public const float FEVER_NEWBIE_JUMP_SHOT_MAX_RANGE = 6.75f;
        
        public const float ASSIST_EFFECT_DURATION = 3f;                    // 어시스트 어빌리티

        /* 피버 세팅
        * New Caster를 항상 스킬 사용하게 설정
        */
        public const float FEVER_RELEASE_DELAY = 1f;                        // 시간 지연 한 후 자원 정리를 한다.
        public const float FEVER_ACE_SELECTION_SCALE_OFFSET = -1f;          // 피버가 꺼지고 이유를 알려줄 UI 계산 작업
        
        public const float POST_UP_RADIUS = 3.0f;
        public const float POST_UP_ANGLE = 200f;
        public const float POST_UP_DURATION = 0.1f;         //Post up이 뭐하는 스킬인지 모르겠지만 self aura를 ani_end까지만 살리고 after idle 까지 갔다가 꺼짐

        // Chipout
        public const float CHIPOUT_COOL_TIME = 0.0f;

        public const float CHIPOUT_X_SCALE_VALUE = 10f;                     // 설정한 값보다 높게 
        public const float CHIPOUT_Z_SCALE_VALUE = 3f;                      // 가로값
        public const string FREE_THROW_EFFECT = "";
        public const float ANIMATION_OVER_TIME_OFFSET = 0.5f;	// 프레임 시간 오차 측정
        
        /*
        * 랭크 캐릭터 사용
        */
        public const uint                       RANK_USE_TEXT_STARTS_WITH = 4;

		public const uint                       RANK_BACKGROUND_A_STARTS_WITH = 4;
		public const uint                       RANK_BACKGROUND_A = 4;
						
		public const uint                       RANK_BACKGROUND_B_STARTS_WITH = 50;
		public const uint                       RANK_BACKGROUND_B = 5;

		public const uint						CLUBLEAGUE_DIVIDER = 100;

		/// <summary>
		/// Members start at 1, so default(CLUBLEAGUE_RANK), which is 0, is not a named rank.
		/// </summary>
		public enum CLUBLEAGUE_RANK
		{
            A = 1,
            B = 2,
			C = 3,
			D = 4
		}
		
		// 부분 랭크 뱃지
		public const float                      FEVER_INTERCEPT_CATCH_DUR                   = 6f;
        public const float                      FEVER_INTERCEPT_CATCH_RADIUS                = 1f;


        /*
        * 야구 패스 상수
        */
        public const float BASEBALL_PASS_MIN_RANGE = 7f;
        /// <summary>
        /// The baseball pass range of 7 to 9 extends past DISTANCE_PASS_MAXIMUM (8).
        /// </summary>
        public const float BASEBALL_PASS_MAX_RANGE = 9f;


		/*
		 * 리바운드 상수
		 */
		public const float REBOUND_ANIM_DISTANCE	= 1.0f;		// 키보드 입력을 방향으로 판단하는 한계 거리
		public const float REBOUND_ANIM_ANGLE		= 90;		// 키보드 입력을 방향으로 판단하는 방향값
		public const float REBOUND_ANIM_MAX_RANGE	= 5f;		// 림에서 공격자간 거리. 이거리 안에서만 리바운드 애니메이션이 사용됨
		public const float REBOUND_ANIM_HEIGHT		= 2f;		// 최대 높이값
		
		public const float REBOUND_BOXOUT_RANGE		= 2f;		// 최대 거리값
		public const float REBOUND_BOXOUT_ANGLE		= 130f;		// 최대 각도값
		public const float REBOUND_BOXOUT_PENALTY	= 0.85f;	// 각도 대기값
		
		public const float REBOUND_EVERY_RANGE		= 2f;		// 최대 거리값
		public const float REBOUND_EVERY_ANGLE		= 130f;		// 최대 각도값
		/// <summary>
		/// This set differs from the box-out set only in the penalty (0.9 vs 0.85). The range (2)
		/// and angle (130) are equal.
		/// </summary>
		public const float REBOUND_EVERY_PENALTY	= 0.9f;		// 각도 대기값

		/*
		 * 앨리웁 슛 상수
		 */
		public const float ALLEYOOP_DUNK_DIST_TO_BALL = 1.0f;                                   // 슛하기 전에 퍼펙트 가드가 가능한 거리
		public const float ALLEYOOP_DUNK_DIST_FROM_BALL_TO_RIM = 2.0f;                              // 충돌 판정 가능 범위

		/*
		 * 탭 덩크 상수
		 */
		public const float TAB_DUNK_DIST_TO_BALL = 1.0f;                                           // 탭하기 전에 퍼펙트 가드가 가능한 거리
		public const float TAB_DUNK_DIST_TO_RIM = 2.0f;                                            // 충돌 판정 가능 범위
		public const float TAB_DUNK_DIST_FROM_BALL_TO_RIM = 2.0f;                                  // 충돌 판정 가능 범위
		public const float FEVER_TAB_DUNK_DIST_TO_BALL = 1.5f;	// 피버 발동중일 때 피버워즈의 압도를 적용하기 위해 판정 범위를 확대 (일반 수비 이동 피버)
		/// <summary>
		/// Each fever tab dunk distance is larger than its plain counterpart: 1.5 vs 1.0 to the
		/// ball, 4.0 vs 2.0 to the rim, and 3.0 vs 2.0 from ball to rim.
		/// </summary>
		public const float FEVER_TAB_DUNK_DIST_TO_RIM = 4.0f;
		public const float FEVER_TAB_DUNK_DIST_FROM_BALL_TO_RIM = 3.0f;

        /*
        * Power Rebound 상수
        */
        public const float POWER_REBOUND_STRETCH = 1.08f;

        /*
        * FEVER 상수
        */
        public const float FEVER_RECOVER_VAL_WINNING_OR_TIED = 50f;                                    // 비기고 있거나 이기고 있을 때 개인 수치
        /// <summary>
        /// The losing value is larger than the winning-or-tied value, 75 vs 50.
        /// </summary>
        public const float FEVER_RECOVER_VAL_LOSING = 75f;                                             // 지고 있을 때 개인 수치
        
        public const float FEVER_RECOVER_REBOUND_DISTANCE = 4.0f;	// 적용 가능 거리
        public const float FEVER_RECOVER_BLOCK_DISTANCE = 3.0f;		// 적용 가능 거리

        // Fever Message
        public const int FEVER_ENABLE = 148;
        public const int FEVER_DISABLE = 149;
        
        /*
        * 슷 성공률 상수
        */
        public const float STEAL_PERCENT_MIN                = 5;    // 스틸 기본 성공률
        /// <summary>
        /// 0.049999997f is the float just below 0.05f, so it compares less than 0.05f. The same
        /// value appears in SHOOT_PERCENT_RATIO_MIN and INTERCEPT_PERCENT_RATIO_MIN.
        /// </summary>
        public const float STEAL_PERCENT_RATIO_MIN          = 0.049999997f;
        // 볼 소유 여부의 성공률 계수(볼이 없으면 스틸 성공율 올라감)
        public const float STEAL_PERCENT_BALLOWNED_MUL = 0.020f;
        
        /*
        * 스틸 최단 시간 계수
        */
        public const float STEAL_PERCENT_MOVESTOP_MUL_1 = 0.15f;
        public const float STEAL_PERCENT_MOVESTOP_MUL_2 = 3f;
        /*
        * 스틸 공격자 수비자 충돌 각도 판단
        */
        public const float STEAL_PERCENT_KEEP_ANGLE         = 155.25f;              // KEEP(거리 체크)
        public const float STEAL_PERCENT_POSTUP_ANGLE       = 105;                  // POST UP(거리 체크)
        public const float STEAL_PERCENT_RECEIVE_ANGLE      = 155.25f;              // RECEIVE(거리 체크)
        public const float STEAL_PERCENT_DRIBBLE_ANGLE      = 150;                  // 드리블(거리 체크)

        /*
        * 2점 라인 근처 FEVERTURNLAYUP 설정
        */
        public const float FEVER_TURN_LAYUP_DIST_MIN = 5.0f;
        public const float FEVER_TURN_LAYUP_DIST_MAX = 6.0f;

        /*
        * 스틸 증가 상수(Mod_150209 Steal 수치 증가 상수)
        */
        public const float ADD_MOVESTEAL_PERCENT_WHEN_OVERHEAD_RECEIVE = 1.5f;            // 오버헤드 수비자에 대한 일정 퍼센트 증가
        
        /*
        * 슈팅 성공률 상수
        */
        public const float SHOOT_PERCENT_MIN                = 5;    // 슛 기본 성공률
        public const float SHOOT_PERCENT_RATIO_MIN          = 0.049999997f; // 슛 성공전 핸드 모션 움직일 수 없는 최소 값
        
        /*
        * 인터셉트 / 페이크 패스 인터셉트 성공율 관련 상수 정의
        */
        public const float INTERCEPT_PERCENT_MIN            = 5;            // 인터셉트 기본 성공률
        public const float INTERCEPT_PERCENT_RATIO_MIN      = 0.049999997f; // 인터셉트 성공전 발이 움직일 수 없는 최소 값
        public const int   INTERCEPT_COOLDOWN_TIME_INDEX    = 8;            // 인터셉트 & FAKE PASS전 사용한 Index 기록, 쿨타임 설정

        public const float CROSSOVER_BACK_IGNORE_COLLISION_ANGLE = 90f;

        /*
        * 팅어 효과 지속 시간
        */
        public const float MENTOR_FX_DURING = 0.5f;

        /*
        * 슛 방해
        */
        public const float SHOOT_RESTRICTED_DIST_TORIM          = 8.5f;         // LINE 방해 시간 해결방법이 롱패스 초기값으로 지금 사용중
        
        /*
        * 인내력 관련
        */
        public const float TENACITY_PROB = 20;
        public const float SHOOT_PROB_TIME = -0.2f;
        /// <summary>
        /// The starting value is copied from SHOOT_PROB_TIME (-0.2). Changing this field later at
        /// run time does not touch the const, and changing the const only alters the default.
        /// </summary>
        public float SHOOT_SMOOTHER_STARTOFFSET = SHOOT_PROB_TIME;
        public float SHOOT_SMOOTHER_SPEED = 0.1f;
        public float SHOOT_SMOOTHER_DURATION = 1.0f;
        public bool  SHOOT_SMOOTHER_INPTERP_USE = true;
        public float SHOOT_SMOOTHER_INPTERP_VALUE = 10.0f;
        public float SHOOT_SMOOTHER_INPTERP_DUR   = 0.15f;
        public float DEBUG_SINGLE_SHOOT_BALL_DELAY = 0.0f;
        
        /*
        * 덩크 / 레이업 거리 판정
        */
        public static bool IsInNearDunkDist(float dist)
        {
            // The bound is inclusive, so exactly 2.0 counts as near and a negative distance also
            // passes. NaN fails every dunk and layup check in this class, because any comparison
            // with NaN is false.
            return dist <= RANGE_NEAR_DUNK;
        }

        /// <summary>
        /// This gives the same result as IsInNearDunkDist, since no band lies below near.
        /// </summary>
        public static bool IsInNearDunkZone(float dist)
        {
            return IsInNearDunkDist(dist);
        }

        public static bool IsInMiddleDunkDist(float dist)
        {
            return dist <= RANGE_MIDDLE_DUNK;
        }

        /// <summary>
        /// The zone checks split distance into separate bands, unlike the cumulative Dist checks.
        /// Near is up to 2, middle is above 2 up to 3.5, and far is above 3.5 up to 5. For dist 3.0
        /// only the middle zone is true, even though IsInFarDunkDist(3.0) is also true.
        /// </summary>
        public static bool IsInMiddleDunkZone(float dist)
        {
            return !IsInNearDunkDist(dist) && IsInMiddleDunkDist(dist);
        }

        public static bool IsInFarDunkDist(float dist)
        {
            return dist <= RANGE_FAR_DUNK;
        }

        /// <summary>
        /// A distance above RANGE_FAR_DUNK (5) falls in no zone, so all three zone checks return
        /// false for it.
        /// </summary>
        public static bool IsInFarDunkZone(float dist)
        {
            return !IsInMiddleDunkDist(dist) && IsInFarDunkDist(dist);
        }

        /// <summary>
        /// LAYUP_DIST_MAX equals RANGE_MIDDLE_DUNK (3.5). A distance of exactly 3.5 is therefore
        /// both in layup range and in the middle dunk zone.
        /// </summary>
        public static bool IsInLayupDist(float dist)
        {
            return dist <= LAYUP_DIST_MAX;
        }

        /// <summary>
        /// The near layup limit (2) has the same value as RANGE_NEAR_DUNK. They are separate
        /// constants, so changing one leaves the other at 2.
        /// </summary>
        public static bool IsInNearLayupDist(float dist)
        {
            return dist <= LAYUP_NEAR_DIST;
        }

        public static bool                      m_bApplyUserControlChange = false;
		
		
		/*
		 * 라이트 박스 아웃 상수
		 */
		public const float RECEIVE_BUFF_DURATION = 0.5f;                                // 패스 직후 가질 수 있는 버프 타임 값
        
        /*
        * 현재는 사용하지 않음(추후 원복 및 수정 사항 있을 경우 (원복)판단)
        */
        public static float RETURN_TO_GAME_TIME_SCOPE = 5.0f;                                          // 게임 복귀 가능 시간
        public static float MOVE_RECEIVE_ANGLE = 60.0f;                                               // 수신 여부판단 각도 60도
        public static bool IN_TYPE_DEBUG = true;
        public static bool OUT_TYPE_DEBUG = false;
        public static bool ENABLE_NEW_PERCENT_LOG = true;			// 출력 여부 설정
        public static bool ENABLE_NEW_PERCENT_AI_LOG = false;
        public static float DOUBLE_CLUCH_TIME = 0.5f;                 // 다중 입력체크를 위한 값

        public static float MAX_PERCENT = 100;                          // 최고 퍼센트 단위
        public static int TRAINING_FEVER_RECOVERYUP = 30;     // 훈련장에서의 초기 피버 (0-200)
        
        /*
        * 크로스 오버(캐릭터별 무빙)
        */
        public static int MAX_FRAME = 60;
        public static float TIMER_HELPERFEVER = 3.0f;                //피버 진입
        public static float TIMER_CHATCOOLDOWN = 5.0f;
        public static float TIMER_HELPERHIDE = 3.0f;              // 도우미 대사 퇴장
        public static float RANGE = 3.0f;                             // 특정 스킬 판단 하는 거리
        public static float ANGLE = 30.0f;                            // 설정 각도
        public static float JUMPSHOTQUICK_RANGE = 2.3f;               // 점프슛 퀵 사용을 위한 판정 거리
        public static float RIM_DISTANCE = 3.5f;
        public static float HOOKSHOT_RANGE = 3.5f;
        public static float HOOKSHOT_HOOK_ARC = 220f;
        public static float LAYUP_FAKE_PASS_RIM_DISTANCE = 3.5f;
        public static string ACCESSOTY_PACH = string.Empty;
        /// <summary>
        /// Vector3 is a struct, so reading this field yields a copy. Assigning the field, however,
        /// changes the position for every later reader.
        /// </summary>
        public static Vector3 POS_FREETHROW = new Vector3(0, 0.12f, 8.15f);

        public static float RANGE_ALLEYOOP_DUNK = 2.0f;                                 // 홀더의 앨리웁 슛 최대 판정 거리
        public static float DOUBLE_TAB_TIME = 0.15f;  // 더블 탭 기점 항목 시간 단축(0.15s)
        public static float MIN_BALL_HEIGHT = 1.2f;                                    // 볼의 할 수 있는 판단 높이
        public static float MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER = 1.7f;  // 볼과 캐릭터 간 할 수 있는 판단 거리(기존 1.5f)
        public static float RANGE_TAB_DUNK = 3.0f;                                     // 홀더의 탭 덩크 최대 판정 림 거리
        public static float RANGE_ENABLE = 4.0f;                                       // 스킬 시작 시 볼의 할 수 있는 판단 높이
        public static float HEIGHT_ENABLE = 1.0f;                                      // 볼의 탭할 수 있는 판단 높이

        /*
        * 패스 확인용
        */
        public static float JUMP_SHOT_PASS_RUN_TIME = 0.4f;
        
        /*
        * 주의: 목록에서 추가된 스킬일 경우 스틸 & 캐치 불가 설정 하기
        */
        public static CharacterBehaviour.ID[]   STEAL_AND_CATCH_EXCEPT_BEHAVIOURS   = new CharacterBehaviour.ID[] { CharacterBehaviour.ID.FeverNewbieDrivein };

        
        /// <summary>
        /// These lists and the array above are single shared objects held in non-readonly static
        /// fields. Adding or removing an entry affects every caller, and the field itself can also
        /// be replaced.
        /// </summary>
        public static List<CharacterBehaviour.ID>   TENACITY_EXCEPT_BEHAV           = new List<CharacterBehaviour.ID>() { CharacterBehaviour.ID.OverdribbleAndDunk , CharacterBehaviour.ID.FeverWizSpecialDunk , CharacterBehaviour.ID.FeverForceAlleyoopDunk , CharacterBehaviour.ID.FeverNewbieDunk , CharacterBehaviour.ID.FeverTabDunk };
		
		/*
		 * 인터셉트 예외 기술
		 */
		public static List<CharacterBehaviour.ID> 	EXCEPT_BEHAV_INTERCEPT 	= new List<CharacterBehaviour.ID> { CharacterBehaviour.ID.BaseballPass };
		
		public static float EMOTICON_TIME = 1.5f;   
        
        /*
        * 스리포인트 슈터 HitBoxBehaviour 아님
        */
        public static List<CharacterBehaviour.ID>   EXCEPT_BEHAV_FEVER_INTERCEPT    = new List<CharacterBehaviour.ID>();  
    }
}

using UnityEngine;
//////////////////////////命名方式/////////////////////////////////
//非对称动作命名统一为名词+动词(不一定有动词后缀)+身体部位或者左右
//如:passrun_left,passrun_left_steal           (表示流畅传球奔跑到左)，连续性动作用下划线表达
//对称动作为名词+动词+左右;如jumpshot_left;
//命名必须与服务器以及策划数据表的命名统一
//实现对象CharacterController
//文件命名大写一定要同前缀，小写则不必同前缀,可以随便起名字
public static class CharacterAnimationClips
{
	public const string
		/// <summary>
		/// 移动
		/// </summary>
		Move = "Move",
	/// <summary>
	/// 眩晕 
	/// </summary>
	stun = "stun",
	/// <summary>
	/// 捡球
	/// </summary>
	Pickup = "Pickup",
	/// <summary>
	/// 挡拆
	/// </summary>
	screen = "screen",
	/// <summary>
	/// 防守时移动
	/// </summary>
	LoseMove = "LoseMove",
	/// <summary>
	/// 站立传球请求 
	/// </summary>
	move_passreq = "move_passreq",
	/// <summary>
	/// 投篮过程传球
	/// </summary>
	floater = "floater",
	/// <summary>
	/// 补篮 
	/// </summary>
	tipin_shoot = "tipin_shoot",
	/// <summary>
	/// 推 
	/// </summary>
	pushed = "pushed",
	/// <summary>
	/// 快攻流畅性投篮
	/// </summary>
	chipout = "chipout",
	/// <summary>
	/// 防守状态
	/// </summary>
	defense = "defense",
	
	faceup = "faceup",
	/// <summary>
	/// 后退
	/// </summary>
	stepback = "stepback",
	/// <summary>
	/// 天勾 
	/// </summary>
	skyhookshot = "skyhookshot",
	/// <summary>
	/// 抗住 
	/// </summary>
	dribble_stuck = "dribble_stuck",
	/// <summary>
	/// 抢断
	/// </summary>
	steal_lost = "steal_lost",
	/// <summary>
	/// 动态接球
	/// </summary>
	dynamic_catch = "dynamic_catch",
	/// <summary>
	/// 发球
	/// </summary>
	threepoint_freethrow = "threepoint_freethrow",
	power_boxout = "power_boxout",
	/// <summary>
	/// 战术
	/// </summary>
	draw = "draw",
	/// <summary>
	/// 站立 
	/// </summary>
	stand_ready = "stand_ready",
	win_stand = "win_stand",
	/// <summary>
	/// 旋转层等投篮 
	/// </summary>
	spin_layup = "spin_layup",
	manual_threepoint = "manual_threepoint",
	/// <summary>
	/// 眩晕投篮
	/// </summary>
	stun_jumpshot_fail = "stun_jumpshot_fail",
	/// <summary>
	/// 挡拆
	/// </summary>
	stuck_screen = "stuck_screen",
	stepback_stop = "stepback_stop",
	/// <summary>
	/// 站立传球请求 
	/// </summary>
	stand_passreq = "stand_passreq",
	fever_dash = "fever_dash",
	block_feverdash = "block_feverdash",
	/// <summary>
	/// 特效扣篮 
	/// </summary>
	fever_tabdunk = "fever_tabdunk",
	fever_defense_steal = "fever_defense_steal",
	fever_meteorjam = "fever_meteorjam",
	fever_phantomshot = "fever_phantomshot",
	/// <summary>
	/// 需要细分是顿球过程抛接还是停下出手抛接
	/// </summary>
	pass_alleyoop = "pass_alleyoop",
	AlleyoopPass = "AlleyoopPass",
	fever_feverpass = "fever_feverpass",
	jumpshot_doubleclutch = "jumpshot_doubleclutch",
	tenacity = "tenacity",
	fever_clairvoyance_shot = "fever_clairvoyance_shot",
	fever_charge_rebound_wait = "fever_charge_rebound_wait",
	fever_charge_rebound_jump = "fever_charge_rebound_jump";
	
	
	#region  玩家动作主要是接，传，扣,投篮
	/// <summary>
	/// 接球静止
	/// 静止状态
	/// </summary>
	public const string 
		receive_wait = "receive_wait",
	/// <summary>
	/// 接胸球或腰的
	/// 动态接球
	/// </summary>
	receive_chest = "receive_chest",
	/// <summary>
	/// 接过头
	/// 动态接球
	/// </summary>
	receive_overhead = "receive_overhead",
	/// <summary>
	/// 接高位
	/// 动态接球
	/// </summary>
	receive_high = "receive_high",
	/// <summary>
	/// 接后方
	/// 移动接球
	/// </summary>
	receiverun_back = "receiverun_back",
	/// <summary>
	/// 流畅必须
	/// </summary>
	receiverun_chest = "receiverun_chest",
	/// <summary>
	/// 移动接球
	/// </summary>
	receiverun_left = "receiverun_left",
	/// <summary>
	/// 移动接球
	/// </summary>
	receiverun_right = "receiverun_right",
	/// <summary>
	/// 接近身球
	/// </summary>
	receive_chest_short = "receive_chest_short",
	/// <summary>
	/// 接近身高球
	/// </summary>
	receive_high_short = "receive_high_short",
	receive_fast = "receive_fast",
	receiverun_fast = "receiverun_fast",
	/// <summary>
	/// 风车扣篮
	/// </summary>
	dunk_windmill = "dunk_windmill",
	/// <summary>
	/// 特效扣篮
	/// </summary>
	dunk_tabdunk = "dunk_tabdunk",
	dunk_tomahawk = "dunk_tomahawk",
	/// <summary>
	/// 抛投
	/// </summary>
	dunk_alleyoop = "dunk_alleyoop",
	/// <summary>
	/// 双手扣篮
	/// </summary>
	dunk_twohand = "dunk_twohand",
	dunk_supertomahawk = "dunk_supertomahawk",
	dunk_jodan = "dunk_jodan",
	dunk_back_twohand = "dunk_back_twohand",
	dunk_kobe = "dunk_kobe",
	/// <summary>
	/// 从胯下
	/// </summary>
	dunk_between_the_legs = "dunk_between_the_legs",
	dunk_onehanded = "dunk_onehanded",
	dunk_self_polishing = "dunk_self_polishing",
	dunk_onehand_tabdunk = "dunk_onehand_tabdunk",
	/// <summary>
	/// 360旋转扣篮
	/// </summary>
	dunk_spin = "dunk_spin",
	dunk_farBasic = "dunk_farBasic",
	dunk_back_onehanded = "dunk_back_onehanded",
	dunk_behind = "dunk_behind",
	/// <summary>
	/// 上抬左右两次风车
	/// </summary>
	dunk_windmill_2st = "dunk_windmill_2st",
	/// <summary>
	/// 直线运动扣篮
	/// </summary>
	dunk_newbiedunk = "dunk_newbiedunk",
	/// <summary>
	/// 360
	/// </summary>
	dunk_propeller = "dunk_propeller",
	dunk_alleyoop_fail = "dunk_alleyoop_fail",
	dunk_scarecrow = "dunk_scarecrow",
	/// <summary>
	/// 和服务器命名统一。传球仅限于投篮落地，有3种
	/// 站立传球（无加速度）
	/// 横向2种
	/// 进行传球。
	/// </summary>
	pass_chest = "pass_chest",
	/// <summary>
	/// 反击点
	/// </summary>
	pass_short = "pass_short",
	pass_short_right = "pass_short_right",
	pass_short_left = "pass_short_left",
	pass_overhead = "pass_overhead",
	pass_back = "pass_back",
	pass_back_right = "pass_back_right",
	pass_back_left = "pass_back_left",
	pass_left = "pass_left",
	pass_right = "pass_right",
	/// <summary>
	/// 投篮+传球
	/// </summary>
	pass_jumpshot_left = "pass_jumpshot_left",
	pass_jumpshot_right = "pass_jumpshot_right",
	pass_baseball = "pass_baseball",
	/// <summary>
	/// 不看人传球
	/// </summary>
	pass_nolook_chest = "pass_nolook_chest",
	pass_nolook_chest_left = "pass_nolook_chest_left",
	pass_nolook_chest_right = "pass_nolook_chest_right",
	/// <summary>
	/// 手背传球
	/// </summary>
	pass_arm_back = "pass_arm_back",
	pass_arm_back_left = "pass_arm_back_left",
	pass_arm_back_right = "pass_arm_back_right",
	/// <summary>
	/// 背后传球
	/// </summary>
	pass_layup_front = "pass_layup_front",
	pass_jumpshot_front = "pass_jumpshot_front",
	/// <summary>
	/// 背后传球
	/// </summary>
	pass_layup_left = "pass_layup_left",
	pass_layup_right = "pass_layup_right",
	fever_killerpass_chest = "fever_killerpass_chest",
	passrun_chest = "passrun_chest",
	passrun_back = "passrun_back",
	passrun_chest_left = "passrun_chest_left",
	passrun_chest_right = "passrun_chest_right",
	passrun_back_left = "passrun_back_left",
	passrun_back_right = "passrun_back_right",
	/// <summary>
	/// 接near+传球+传球
	/// </summary>
	pass_fakepass_front = "pass_fakepass_front",
	/// <summary>
	/// 接near+传球+传球
	/// </summary>
	pass_fakepass_back = "pass_fakepass_back",
	/// <summary>
	/// 接near+传球+传球
	/// </summary>
	pass_fakepass_right = "pass_fakepass_right",
	/// <summary>
	/// 接near+传球+传球
	/// </summary>
	pass_fakepass_left = "pass_fakepass_left",
	fakepass_dash = "fakepass_dash",
	pass_reboundpass_right = "pass_reboundpass_right",
	pass_reboundpass_front = "pass_reboundpass_front",
	pass_reboundpass_left = "pass_reboundpass_left",
	pass_reboundpass_back = "pass_reboundpass_back",
	#endregion
	/// <summary>
	/// 远投，跳投，上篮
	/// 
	/// </summary>
	#region 投篮命中索引
	layupshot_big_rhand = "layupshot_big_rhand",
	layupshot_big_lhand = "layupshot_big_lhand",
	doubleclutch_right = "doubleclutch_right",
	doubleclutch_left = "doubleclutch_left",
	layupshot_lhand = "layupshot_lhand",
	layupshot_rhand = "layupshot_rhand",
	layupshot_inside_quick_lhand = "layupshot_inside_quick_lhand",
	layupshot_inside_quick_rhand = "layupshot_inside_quick_rhand",
	/// <summary>
	/// 360度旋转
	/// </summary>
	layupshot_360rotation_lhand = "layupshot_360rotation_lhand",
	/// <summary>
	/// 360度旋转
	/// </summary>
	layupshot_360rotation_rhand = "layupshot_360rotation_rhand",
	/// <summary>
	/// 快攻
	/// </summary>
	layupshot_quick_lhand = "layupshot_quick_lhand",
	/// <summary>
	/// 快攻
	/// </summary>
	layupshot_quick_rhand = "layupshot_quick_rhand",
	layupshot = "layupshot" ,
	/// <summary>
	/// 大在上
	/// </summary>
	layupshot_big = "layupshot_big",
	layupshot_big_near_lhand = "layupshot_big_near_lhand",
	layupshot_big_near_rhand = "layupshot_big_near_rhand",
	layupshot_near_lhand = "layupshot_near_lhand",
	layupshot_big_near = "layupshot_big_near",
	layupshot_near = "layupshot_near",
	layupshot_near_rhand = "layupshot_near_rhand",
	finger_roll_lhand = "finger_roll_lhand",
	finger_roll_rhand = "finger_roll_rhand",
	layupshot_jelly_lhand = "layupshot_jelly_lhand",
	layupshot_jelly_rhand = "layupshot_jelly_rhand",
	/// <summary>
	/// 变向运球
	/// </summary>
	crossover_back = "crossover_back",
	/// <summary>
	/// 变向运球 流畅性
	/// </summary>
	crossover_left = "crossover_left",
	/// <summary>
	/// 变向运球 流畅性
	/// </summary>
	crossover_right = "crossover_right",
	crossover_right_lv2 = "crossover_right_lv2" ,crossover_left_lv2 = "crossover_left_lv2" ,crossover_back_lv2 = "crossover_back_lv2" ,
	Shammgod_left = "Shammgod_left",
	Shammgod_right = "Shammgod_right",




	falldown_air = "falldown_air",
	fallback = "fallback",
	falldown_ground = "falldown_ground",
	fallback_air = "fallback_air",
	dribble_relax_lhand = "dribble_relax_lhand",
	dribble_relax_rhand = "dribble_relax_rhand",
	/// <summary>
	/// 过顶运球
	/// </summary>
	dribble_run_change_left = "dribble_run_change_left",
	dribble_run_change_right = "dribble_run_change_right",
	/// <summary>
	/// 运球碰撞
	/// </summary>
	dribblecollision = "dribblecollision",
	/// <summary>
	/// 背打卡位
	/// </summary>
	boxout = "boxout",
	/// <summary>
	/// 保卡位
	/// </summary>
	keep = "keep",
	/// <summary>
	/// 高位保卡位
	/// </summary>
	keep_high = "keep_high",
	pivot_clockwise = "pivot_clockwise",
	pivot_cclockwise = "pivot_cclockwise",
	block_early_rhand = "block_early_rhand",
	block_early_lhand = "block_early_lhand",
	block_forward = "block_forward",
	block_side_left = "block_side_left",
	block_side_right = "block_side_right",
	block_left = "block_left",
	block_right = "block_right",
	/// <summary>
	/// 前盖
	/// </summary>
	block_forward_type01 = "block_forward_type01",
	block_forward_dunk = "block_forward_dunk",
	block_catch = "block_catch",
	block_catch_1 = "block_catch_1",
	block_catch_2 = "block_catch_2",
	postup_rhand = "postup_rhand",
	postup_lhand = "postup_lhand",
	/// <summary>
	/// 转身投篮
	/// </summary>
	postspin_rhand = "postspin_rhand",
	/// <summary>
	/// 转身投篮
	/// </summary>
	postspin_lhand = "postspin_lhand",
	/// <summary>
	/// 外侧假动
	/// </summary>
	postspin_fake_right = "postspin_fake_right",
	/// <summary>
	/// 外侧转身假动
	/// </summary>
	postspin_fake_left = "postspin_fake_left",
	postup_stepback_left = "postup_stepback_left",
	postup_stepback_right = "postup_stepback_right",
	/// <summary>
	/// 面筐突破
	/// </summary>
	drivein_left = "drivein_left",
	drivein_right = "drivein_right",
	/// <summary>
	/// 突破+切
	/// </summary>
	Lift_drivein_left = "Lift_drivein_left",
	Lift_drivein_right = "Lift_drivein_right",
	/// <summary>
	/// 后顶突破
	/// </summary>
	behind_drivein_left = "behind_drivein_left",
	behind_drivein_right = "behind_drivein_right",
	/// <summary>
	/// 前级突破接上撤步远投或三分
	/// </summary>
	driveinfakeback_right = "driveinfakeback_right",
	/// <summary>
	/// 前级突破接上撤步远投或三分
	/// </summary>
	driveinfakeback_left = "driveinfakeback_left",
	/// <summary>
	/// 前级突破接上撤步远投或三分 + fever
	/// </summary>
	driveinfakeback_right_lv2 = "driveinfakeback_right_lv2",
	/// <summary>
	/// 前级突破接上撤步远投或三分 + fever
	/// </summary>
	driveinfakeback_left_lv2 = "driveinfakeback_left_lv2",
	/// <summary>
	/// 突分
	/// </summary>
	driveinjumpshot_right = "driveinjumpshot_right",
	/// <summary>
	/// 突分
	/// </summary>
	driveinjumpshot_left = "driveinjumpshot_left",
	/// <summary>
	/// 突分 + 变向
	/// </summary>
	driveinjumpshot_left_lv2 = "driveinjumpshot_left_lv2",
	/// <summary>
	/// 突分 + 变向
	/// </summary>
	driveinjumpshot_right_lv2 = "driveinjumpshot_right_lv2",
	/// <summary>
	/// 两种上篮
	/// </summary>
	driveinlayup_left= "driveinlayup_left",
	/// <summary>
	/// 两种上篮
	/// </summary>
	driveinlayup_right = "driveinlayup_right",
	driveinfront_left= "driveinfront_left",
	driveinfront_right = "driveinfront_right",
	driveinlayup_left_lv2= "driveinlayup_left_lv2",
	driveinlayup_right_lv2 = "driveinlayup_right_lv2",
	/// <summary>
	/// 防守适应移动接跟随
	/// </summary>
	defense_chase = "defense_chase",
	/// <summary>
	/// 干扰
	/// </summary>
	defense_interfere = "defense_interfere",
	/// <summary>
	/// 被撞
	/// </summary>
	defense_pushed = "defense_pushed",
	/// <summary>
	/// 突分跳投仅限于fever表现
	/// </summary>
	drivein_spinjumpshot_left = "drivein_spinjumpshot_left",
	drivein_spinjumpshot_right = "drivein_spinjumpshot_right",
	/// <summary>
	/// 中投
	/// </summary>
	backstep_quickjumpshot_left = "backstep_quickjumpshot_left",
	/// <summary>
	/// 中投
	/// </summary>
	backstep_quickjumpshot_right = "backstep_quickjumpshot_right",
	/// <summary>
	/// 中投
	/// </summary>
	backstep_quickjumpshot_passreq = "backstep_quickjumpshot_passreq",
	/// <summary>
	/// 沿突投篮核中投类似
	/// </summary>
	backrollturn_right = "backrollturn_right",
	/// <summary>
	/// 沿突投篮核中投类似
	/// </summary>
	backrollturn_left = "backrollturn_left",
	/// <summary>
	/// 沿突投篮核中投类似
	/// </summary>
	driveinlow_left = "driveinlow_left",
	/// <summary>
	/// 沿突投篮核中投类似
	/// </summary>
	driveinlow_right = "driveinlow_right",
	/// <summary>
	/// 防守技能相关
	/// </summary>
	defenseex_normal = "defenseex_normal",
	defenseex_behind = "defenseex_behind",
	defenseex_back = "defenseex_back",
	/// <summary>
	/// 后仰三分，跳投，中投中价值最高的【提升进入性】
	/// 
	/// </summary>
	fadeaway_lhand = "fadeaway_lhand",
	fadeaway_rhand = "fadeaway_rhand",
	fadeaway = "fadeaway",
	One_legged_fadeaway = "One_legged_fadeaway",
	/// <summary>
	/// 快速投篮
	/// </summary>
	jumpshot_quick = "jumpshot_quick",
	/// <summary>
	/// 单手
	/// </summary>
	jumpshot_one_hand = "jumpshot_one_hand",
	/// <summary>
	/// 跳投
	/// </summary>
	jumpshot = "jumpshot",
	/// <summary>
	/// 单手标志性
	/// </summary>
	jumpshot_one_hand_shot = "jumpshot_one_hand_shot",
	/// <summary>
	/// 跳投近身球
	/// </summary>
	jumpshot_near = "jumpshot_near",
	/// <summary>
	/// 低手投篮
	/// </summary>
	underhand_shot = "underhand_shot",
	/// <summary>
	/// 伯德动作 侧身投篮 
	/// </summary>
	bird_shooting = "bird_shooting",
	/// <summary>
	/// 快速投篮
	/// </summary>
	quick_shot = "quick_shot",
	/// <summary>
	/// 米卡练习动作
	/// </summary>
	mikanDrill = "mikanDrill",
	bottom_shot = "bottom_shot",
	back_shot = "back_shot",
	/// <summary>
	/// 空单用
	/// </summary>
	failshoot = "failshoot",
	/// <summary>
	/// 推射投篮
	/// </summary>
	Shotput_Shot = "Shotput_Shot",
	Punch_Shot = "Punch_Shot",
	jumpshot_trampoline = "jumpshot_trampoline",
	jumpshot_elegance = "jumpshot_elegance",
	/// <summary>
	/// 后仰转身投篮
	/// </summary>
	spinmove_left = "spinmove_left",
	spinmove_right = "spinmove_right",
	spinmove_back = "spinmove_back",
	/// <summary>
	/// 抢断
	/// </summary>
	steal = "steal",
	steal_catch_fever = "steal_catch_fever",
	steal_forward = "steal_forward",
	steal_catch_fever_ready = "steal_catch_fever_ready",
	intercept = "intercept",
	intercept_catch_left = "intercept_catch_left",
	intercept_catch_right = "intercept_catch_right",
	intercept_catch_center = "intercept_catch_center",
	fever_intercept_catch = "fever_intercept_catch",
	#endregion
	/// <summary>
	/// 篮板争抢表现
	/// </summary>
	#region	篮板争抢表现
	rebound = "rebound",
	rebound_fail = "rebound_fail",
	power_rebound = "power_rebound",
	rebound_alleyoop = "rebound_alleyoop",
	rebound_distance = "rebound_distance",
	rebound_strong = "rebound_strong",
	power_rebound_distance = "power_rebound_distance",
	rebound_front = "rebound_front",
	rebound_low = "rebound_low" ,rebound_right = "rebound_right" ,rebound_left = "rebound_left" ,rebound_back = "rebound_back" ,
	#endregion

	#region	新手引导以及基础动作
	overdribbleanddunk = "overdribbleanddunk",
	overdribbleanddunk_left = "overdribbleanddunk_left",
	overdribbleanddunk_right = "overdribbleanddunk_right",
	defensive_check_back = "defensive_check_back",
	defensive_check_front = "defensive_check_front" ,defensive_check_stand = "defensive_check_stand",
	#endregion
	
	#region 待定
	welcome_to_fevercity_left = "welcome_to_fevercity_left",
	welcome_to_fevercity_right = "welcome_to_fevercity_right",
	/// <summary>
	/// 放鸟强调了投篮
	/// </summary>
	dreamshakelayup_left = "dreamshakelayup_left",
	/// <summary>
	/// 放鸟强调了投篮
	/// </summary>
	dreamshakelayup_right = "dreamshakelayup_right",
	/// <summary>
	/// 新人导航防守动作
	/// </summary>
	wizSpecial_left = "wizSpecial_left",
	/// <summary>
	/// 新人导航防守动作
	/// </summary>
	wizSpecial_right = "wizSpecial_right",
	wizfadeaway = "wizfadeaway",
	startled_right = "startled_right",
	startled_left = "startled_left",
	ankle_break_short_right = "ankle_break_short_right",
	ankle_break_short_left = "ankle_break_short_left" ,ankle_break_resistance_left = "ankle_break_resistance_left" ,ankle_break_resistance_right = "ankle_break_resistance_right" ,ankle_break = "ankle_break" ,fever_volleyball_block = "fever_volleyball_block" ,fever_volleyball_spike = "fever_volleyball_spike" ,fever_volleyball_spike_02 = "fever_volleyball_spike_02" ,fever_volleyball_spike_01 = "fever_volleyball_spike_01" ,fever_backstep_jumpshot_left = "fever_backstep_jumpshot_left" ,fever_backstep_jumpshot_right = "fever_backstep_jumpshot_right" ,
	fever_threepoint_normal = "fever_threepoint_normal" ,backstep_fast_fadeaway = "backstep_fast_fadeaway" ,fever_forcedunk_left = "fever_forcedunk_left" ,fever_forcedunk_right = "fever_forcedunk_right" ,fever_doubleclutch_left = "fever_doubleclutch_left" ,fever_doubleclutch_right = "fever_doubleclutch_right" 

		;
	#endregion

	/// <summary>
	/// Third declaration, ending at drivein_return_right, under the same rules as above. Reusing an
	/// identifier anywhere in the class fails to compile. Two identifiers holding the same string
	/// do not, so check that a new value is unique by hand. The goalStand, goalSpecial and
	/// GoalCeremony suffixes are part of literal names, not indexes. Their out-of-order listing
	/// changes nothing, since a const is found by name and never by position. Several entries share
	/// one line. A new entry needs a comma after the one before it, and only the last entry before
	/// the semicolon goes without one.
	/// </summary>
	public const string divingcatch = "divingcatch",divingcatch_lv2 = "divingcatch_lv2" ,underbasketdunk = "underbasketdunk" ,underbasketdunk_lv2 = "underbasketdunk_lv2" ,dunk_slam = "dunk_slam" ,focus_threepoint = "focus_threepoint" ,focus_threepoint_lv2 = "focus_threepoint_lv2" ,drivein_newbie_left = "drivein_newbie_left" ,drivein_newbie_right = "drivein_newbie_right" ,
	/// <summary>
	/// 伯德
	/// </summary>
	jumpshot_side_right = "jumpshot_side_right" ,
	/// <summary>
	/// 伯德
	/// </summary>
	jumpshot_side_left = "jumpshot_side_left" ,jumpshot_newbie_left = "jumpshot_newbie_left" ,jumpshot_newbie_right = "jumpshot_newbie_right" ,
	/// <summary>
	/// 天勾
	/// </summary>
	hookshot = "hookshot",
	/// <summary>
	/// 婴孩勾
	/// </summary>
	Baby_Hook = "Baby_Hook",

	/// <summary>
	/// 蓄力投篮出手
	/// </summary>
	fever_charge_shot_shoot = "fever_charge_shot_shoot",
	/// <summary>
	/// 蓄力投篮蓄力
	/// </summary>
	fever_charge_shot_ready = "fever_charge_shot_ready",
	fever_charge_shot_left = "fever_charge_shot_left",
	fever_charge_shot_right = "fever_charge_shot_right" ,goalStand_3 = "goalStand_3" ,goalStand_1 = "goalStand_1" ,goalStand_2 = "goalStand_2" ,goalStand_4 = "goalStand_4" ,goalSpecial_2 = "goalSpecial_2" ,goalSpecial_3 = "goalSpecial_3" ,goalSpecial_1 = "goalSpecial_1" ,goalSpecial_4 = "goalSpecial_4" ,goalSpecial_7 = "goalSpecial_7" ,goalSpecial_5 = "goalSpecial_5" ,goalSpecial_8 = "goalSpecial_8" ,goalSpecial_9 = "goalSpecial_9" ,goalSpecial_6 = "goalSpecial_6" ,GoalCeremony_46 = "GoalCeremony_46" ,GoalCeremony_45 = "GoalCeremony_45" ,receive_dash_back = "receive_dash_back" ,receive_dash_right = "receive_dash_right" ,receive_dash_left = "receive_dash_left" ,drivein_return_left = "drivein_return_left" ,drivein_return_right = "drivein_return_right"
		;

	/// <summary>
	/// Fourth declaration, with the same rules: the value must match the Animator state spelt
	/// exactly. The capital B in fever_Bulldozer_dunk and fever_Bulldozer_ready is part of the
	/// name, and a lower-case spelling would be looked up as a different state. Paired entries such
	/// as the ready and dunk names, or the left and right turn layups, are separate states. Each
	/// needs its own clip entry. Splitting constants into several declarations has no effect on
	/// their values or on lookup. A new name can go in any of them, and keeping the string equal to
	/// the identifier keeps the file consistent.
	/// </summary>
	public const string fever_Bulldozer_dunk = "fever_Bulldozer_dunk" ,fever_Bulldozer_ready = "fever_Bulldozer_ready" ,feverturnlayup_left = "feverturnlayup_left" ,feverturnlayup_right = "feverturnlayup_right" ,fever_aceselection_dunk = "fever_aceselection_dunk" ,fever_aceselection_layup = "fever_aceselection_layup";

}

/*
 * Keeps one character's movement and button input, plus per-control enable flags that gate what
 * those inputs can change. Setters reject changes to a disabled control unless the character is
 * Character.user, and AI movement is flattened, normalized and sent on to the current behaviour.
 * Server-side methods toggle the enable flags, either permanently or for a timed window run by a
 * coroutine. The event methods and Shoot/Pass forward to character.currentBehaviour or the skill
 * transitions. Almost every public method first checks a static Lua hook that replaces its body,
 * then a Lua fix that runs before it.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;

namespace FB
{

public class CharacterInput : MonoBehaviour 
{
	/// <summary>
	/// Owning character, set by Initialize; nearly every method dereferences it, so Initialize must
	/// run before other calls.
	/// </summary>
	private Character character;

	/// <summary>
	/// Maximum angle in degrees between the move input and a reference direction for the backward
	/// checks below.
	/// </summary>
	private const float BACK_ANGLE_LIMIT = 30f;

	// Input ===========
	private bool _moveEnable = true;
	/// <summary>
	/// Move, circle and cross start enabled; rectangle, triangle and fever start disabled because
	/// bool fields default to false.
	/// </summary>
	private bool _circleEnable = true;
	private bool _crossEnable = true;
	private bool _rectangleEnable;
	private bool _triangleEnable;
	private bool _feverEnable;

	/// <summary>
	/// Current input state, read by behaviours through the properties below and cleared by
	/// Initialize.
	/// </summary>
	private Vector3 _move = Vector3.zero;
	private bool _circle = false;
	private bool _cross = false;
	private bool _triangle = false;
	private bool _rectangle = false;
	private bool _fever = false;
	private bool _controlChange = false;

	public bool moveEnable { get { return _moveEnable; } }
	public bool circleEnable { get { return _circleEnable; } }
	public bool crossEnable { get { return _crossEnable; } }
	public bool rectangleEnable { get { return _rectangleEnable; } }
	public bool triangleEnable { get { return _triangleEnable; } }
	public bool feverEnable { get { return _feverEnable; } }

	/// <summary>
	/// Ignores the new value when movement is disabled, except for the Character.user character,
	/// which bypasses the gate.
	/// </summary>
	public Vector3 move
	{
		get
		{
			return _move;
		}
		set
		{
			if (!_moveEnable && Character.user != character)
			{
				return;
			}

			if (character.isAI)
			{
				// For AI the input is passed through YZero and normalized, and it is stored only
				// when it moves more than 0.1 from the stored vector; between unit vectors that
				// means a turn of about 5.7 degrees or more, so small jitter doesn't spam
				// OnMoveInputChanged.
				Vector3 moveNormalized = value.YZero().normalized;
				if (Vector3.Distance(moveNormalized, _move) > 0.1f)
				{
					_move = moveNormalized;

					if (character.currentBehaviour)
					{
						character.currentBehaviour.OnMoveInputChanged(_move);
					}
				}
			}
			else
			{
				// Non-AI input is stored as given, without normalizing or notifying the behaviour.
				_move = value;
			}
		}
	}

	/// <summary>
	/// The button setters below share one rule: when a control is disabled, only the Character.user
	/// character can still change it.
	/// </summary>
	public bool circle
	{
		get
		{
			return _circle;
		}
		set
		{
			if (!_circleEnable && Character.user != character)
			{
				return;
			}

			if (_circle != value)
			{
				_circle = value;
			}
		}
	}

	public bool cross
	{
		get
		{
			return _cross;
		}
		set
		{
			if (!_crossEnable && Character.user != character)
			{
				return;
			}

			if (_cross != value)
			{
				_cross = value;
			}
		}
	}

	public bool triangle
	{
		get
		{
			return _triangle;
		}
		set
		{
			if (!_triangleEnable && Character.user != character)
			{
				return;
			}

			if (_triangle != value)
			{
				_triangle = value;
			}
		}
	}

	public bool rectangle
	{
		get
		{
			return _rectangle;
		}
		set
		{
			if (!_rectangleEnable && Character.user != character)
			{
				return;
			}

			if (_rectangle != value)
			{
				_rectangle = value;
			}
		}
	}

	public bool fever
	{
		get
		{
			return _fever;
		}
		set
		{
			if (!_feverEnable && Character.user != character)
			{
				return;
			}

			if (_fever != value)
			{
				_fever = value;
			}
		}
	}

	/// <summary>
	/// Only the Character.user character can set this flag, whatever the enable flags say.
	/// </summary>
	public bool controlChange
	{
		get
		{
			return _controlChange;
		}
		set
		{
			if (Character.user != character)
			{
				return;
			}		

			if (_controlChange != value)
			{
				_controlChange = value;
			}
		}
	}

	/// <summary>
	/// The control change button counts only in team control mode, so in other modes holding it
	/// alone reads as no input.
	/// </summary>
	public bool isAnyControlInput {
		get {
			if (GameModeHelper.isTeamControl ()) {
				return circle || rectangle || fever || triangle || cross || controlChange;
			} else {
				return circle || rectangle || fever || triangle || cross;
			}
		}
	}

	/// <summary>
	/// When assigned, a Hook replaces the whole method and a Fix runs first with the normal body
	/// after it; both are static, so they apply to every instance.
	/// </summary>
	private static LuaFunction m_Hook_Initialize = null;
	private static LuaFunction m_Fix_Initialize;
	
	/// <summary>
	/// Binds the character and clears all inputs, but leaves the enable flags as they are.
	/// </summary>
	public void Initialize(Character _character)
	{
		if (m_Hook_Initialize != null)
		{
			m_Hook_Initialize.Call(this,_character);
			return;
		}
		if(m_Fix_Initialize != null)m_Fix_Initialize.Call(this,_character);

		character = _character;

		// Goes through the move setter, so its enable gate and AI normalizing apply; the behaviour
		// is then told about the resulting value.
		move = Vector3.zero;
		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnMoveInputChanged(move);
		}
		// Button flags are cleared on the fields directly, bypassing the setters' enable gates.
		_circle = false;
		_cross = false;
		_triangle = false;
		_rectangle = false;
		_fever = false;
		_controlChange = false;
	}

	private static LuaFunction m_Hook_SetControlEnable;
	private static LuaFunction m_Fix_SetControlEnable;

	/// <summary>
	/// A call with a single bool picks this overload over the six-parameter one, because C# prefers
	/// a candidate with no omitted optional arguments; it changes only movement.
	/// </summary>
	public void SetControlEnable(bool moveEnable)
	{
		if (m_Hook_SetControlEnable != null)
		{
			m_Hook_SetControlEnable.Call(this,moveEnable);
			return;
		}
		if(m_Fix_SetControlEnable != null)m_Fix_SetControlEnable.Call(this,moveEnable);

		// Enable flags change only on the server; on other instances the call does nothing.
		if (!character.server) return;
		
		_moveEnable = moveEnable;
		
		if (!_moveEnable)
		{
			_move = Vector3.zero;
			if(character.currentBehaviour)
			{
				character.currentBehaviour.OnMoveInputChanged(move);
			}
		}
	}

	/// <summary>
	/// Returns false for any id without a case here.
	/// </summary>
	public bool IsEnable(UIControlButton.ID id)
	{
		bool result = false;
		switch(id){
			case UIControlButton.ID.CIRCLE:
				result = _circleEnable;
				break;
			case UIControlButton.ID.CROSS:
				result = _crossEnable;
				break;
			case UIControlButton.ID.RECTANGLE:
				result = _rectangleEnable;
				break;
			case UIControlButton.ID.TRIANGLE:
				result = _triangleEnable;
				break;
			case UIControlButton.ID.CONTROLCHANGE:
				result = _controlChange;
				break;
		}
		return result;
	}

	/// <summary>
	/// Sets the six flags without clearing the inputs of disabled controls, so held buttons stay
	/// held.
	/// </summary>
	public void SetControlEnableWithoutRestting(bool moveEnable = true,
		bool circleEnable = true,
		bool crossEnable = true,
		bool triangleEnable = true,
		bool rectangleEnable = true,
		bool feverEnable = true)
	{
		if (character.server){
			_moveEnable = moveEnable;
			_circleEnable = circleEnable;
			_crossEnable = crossEnable;
			_triangleEnable = triangleEnable;
			_rectangleEnable = rectangleEnable;
			_feverEnable = feverEnable;
		}
	}

	/// <summary>
	/// Sets all six flags on the server and clears the input of each control it disables; calling
	/// it with no arguments re-enables everything.
	/// </summary>
	public void SetControlEnable(bool moveEnable = true,
	                             bool circleEnable = true,
	                             bool crossEnable = true,
	                             bool triangleEnable = true,
	                             bool rectangleEnable = true,
	                             bool feverEnable = true)
	{
		if (!character.server) return;
		
		// ユーザでない場合、入力をクリアしておく
		if (character.charType != CharacterType.USER_ORIGINAL)
		{
			Initialize(character);
		}
		
		// move
		_moveEnable = moveEnable;
		
		// Each flag is stored before its input is cleared through the setter, so that setter call
		// gets past its gate only for the Character.user character; non-user types were already
		// cleared by Initialize above.
		if (!_moveEnable)
		{
			character.input.move = Vector3.zero;
			if(character.currentBehaviour)
			{
				character.currentBehaviour.OnMoveInputChanged(move);
			}
		}
		
		// circle
		_circleEnable = circleEnable;
		
		if (!_circleEnable)
		{
			character.input.circle = false;
		}
		// cross
		_crossEnable = crossEnable;
		
		if (!_crossEnable)
		{
			character.input.cross = false;
		}		
		// triangle
		_triangleEnable = triangleEnable;
		
		if (!_triangleEnable)
		{
			character.input.triangle = false;
		}
		
		// rectangle
		_rectangleEnable = rectangleEnable;
		
		if (!_rectangleEnable)
		{
			character.input.rectangle = false;
		}
		
		// fever
		_feverEnable = feverEnable;
		
		if (!_feverEnable)
		{
			character.input.fever = false;
		}
	}
	
	/// <summary>
	/// Handle of the running timed-disable coroutine, or null when none is active.
	/// </summary>
	private Coroutine disableForSecondsCoroutine;
	
	/// <summary>
	/// Arguments name the controls that stay enabled; for example DisableForSeconds(1.5f, false)
	/// blocks movement for 1.5 s and then re-enables all controls. A new call stops the previous
	/// coroutine, so its re-enable step never runs and only the latest timer counts.
	/// </summary>
	public void DisableForSeconds(float time,
		bool moveEnable = true,
		bool circleEnable = true,
		bool crossEnable = true,
		bool triangleEnable = true,
		bool rectangleEnable = true,
		bool feverEnable = true) 
	{
		if (disableForSecondsCoroutine != null)
		{
			StopCoroutine(disableForSecondsCoroutine);
		}
		
		disableForSecondsCoroutine = StartCoroutine(DisableForSecondsCoroutine(time, moveEnable, circleEnable, crossEnable, triangleEnable, rectangleEnable, feverEnable) );
	}
	
	public IEnumerator DisableForSecondsCoroutine(float time,
		bool moveEnable = true,
		bool circleEnable = true,
		bool crossEnable = true,
		bool triangleEnable = true,
		bool rectangleEnable = true,
		bool feverEnable = true) 
	{
		// Applies the flags at once, waits the given seconds, then restores every control to
		// enabled.
		SetControlEnable(moveEnable, circleEnable, crossEnable, triangleEnable, rectangleEnable, feverEnable);

		yield return new WaitForSeconds(time);

		SetControlEnable();

		disableForSecondsCoroutine = null;
	}
	
	/// <summary>
	/// Stops the timer without restoring the flags, so any controls it disabled stay disabled until
	/// SetControlEnable runs again.
	/// </summary>
	public void StopDisableForSecondsCoroutine()
	{
		if(disableForSecondsCoroutine != null)
		{
			StopCoroutine(disableForSecondsCoroutine);
			disableForSecondsCoroutine = null;
		}
	}
	
	// behaviour input
	// -----------------------------------------------------
	private static LuaFunction m_Hook_OnCircleInputChaged;
	private static LuaFunction m_Fix_OnCircleInputChaged;

	/// <summary>
	/// This and the event methods below forward the input to the current behaviour and do nothing
	/// when it is null.
	/// </summary>
	public void OnCircleInputChaged(bool value)
	{
		if (m_Hook_OnCircleInputChaged != null)
		{
			m_Hook_OnCircleInputChaged.Call(this,value);
			return;
		}
		if(m_Fix_OnCircleInputChaged != null)m_Fix_OnCircleInputChaged.Call(this,value);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnCircleInputChanged(value);
			
		}
	}

	private static LuaFunction m_Hook_OnShootCancelInput;
	private static LuaFunction m_Fix_OnShootCancelInput;
	
	public void OnShootCancelInput()
	{
		if (m_Hook_OnShootCancelInput != null)
		{
			m_Hook_OnShootCancelInput.Call(this);
			return;
		}
		if(m_Fix_OnShootCancelInput != null)m_Fix_OnShootCancelInput.Call(this);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnShootCancelInput();
		}
	}

	private static LuaFunction m_Hook_OnCrossInputChanged;
	private static LuaFunction m_Fix_OnCrossInputChanged;
	
	public void OnCrossInputChanged(bool value)
	{
		if (m_Hook_OnCrossInputChanged != null)
		{
			m_Hook_OnCrossInputChanged.Call(this,value);
			return;
		}
		if(m_Fix_OnCrossInputChanged != null)m_Fix_OnCrossInputChanged.Call(this,value);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnCrossInputChanged(value);
	}		
	}

	private static LuaFunction m_Hook_OnTriangleInputChanged;
	private static LuaFunction m_Fix_OnTriangleInputChanged;
	
	public void OnTriangleInputChanged(bool value)
	{
		if (m_Hook_OnTriangleInputChanged != null)
		{
			m_Hook_OnTriangleInputChanged.Call(this,value);
			return;
		}
		if(m_Fix_OnTriangleInputChanged != null)m_Fix_OnTriangleInputChanged.Call(this,value);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnTriangleInputChanged(value);
	}		
	}

	private static LuaFunction m_Hook_OnRectangleInputChanged;
	private static LuaFunction m_Fix_OnRectangleInputChanged;
	
	public void OnRectangleInputChanged(bool value)
	{
		if (m_Hook_OnRectangleInputChanged != null)
		{
			m_Hook_OnRectangleInputChanged.Call(this,value);
			return;
		}
		if(m_Fix_OnRectangleInputChanged != null)m_Fix_OnRectangleInputChanged.Call(this,value);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnRectangleInputChanged(value);
	}		
	}

	private static LuaFunction m_Hook_OnFeverInputChanged;
	private static LuaFunction m_Fix_OnFeverInputChanged;
	
	public void OnFeverInputChanged(bool value)
	{
		if (m_Hook_OnFeverInputChanged != null)
		{
			m_Hook_OnFeverInputChanged.Call(this,value);
			return;
		}
		if(m_Fix_OnFeverInputChanged != null)m_Fix_OnFeverInputChanged.Call(this,value);

		if(character.currentBehaviour)
		{
			character.currentBehaviour.OnFeverInputChanged(value);
		}
	}

	/// <summary>
	/// Acts only on the press edge (true); releasing the button does nothing.
	/// </summary>
	public void OnControlChangeInputChanged(bool value)
	{
		if (value) {
			Singleton<CharacterManager>.Instance.ChangeUserControlPlayerAuto ();
		}
	}
		
	public void OnControlChangeInput()
	{
	}

	private static LuaFunction m_Hook_OnPassCancelInput;
	private static LuaFunction m_Fix_OnPassCancelInput;

	public void OnPassCancelInput()
	{
		if (m_Hook_OnPassCancelInput != null)
		{
			m_Hook_OnPassCancelInput.Call(this);
			return;
		}
		if(m_Fix_OnPassCancelInput != null)m_Fix_OnPassCancelInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnPassCancelInput();
		}
	}

	private static LuaFunction m_Hook_OnCircleInput;
	private static LuaFunction m_Fix_OnCircleInput;
	
	public void OnCircleInput()
	{
		if (m_Hook_OnCircleInput != null)
		{
			m_Hook_OnCircleInput.Call(this);
			return;
		}
		if(m_Fix_OnCircleInput != null)m_Fix_OnCircleInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnCircleInput();
		}
	}

	private static LuaFunction m_Hook_OnTriangleInput;
	private static LuaFunction m_Fix_OnTriangleInput;
	
	public void OnTriangleInput()
	{
		if (m_Hook_OnTriangleInput != null)
		{
			m_Hook_OnTriangleInput.Call(this);
			return;
		}
		if(m_Fix_OnTriangleInput != null)m_Fix_OnTriangleInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnTriangleInput();
		}
	}

	private static LuaFunction m_Hook_OnCrossInput;
	private static LuaFunction m_Fix_OnCrossInput;
	
	public void OnCrossInput()
	{
		if (m_Hook_OnCrossInput != null)
		{
			m_Hook_OnCrossInput.Call(this);
			return;
		}
		if(m_Fix_OnCrossInput != null)m_Fix_OnCrossInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnCrossInput();
		}
	}

	private static LuaFunction m_Hook_OnRectangleInput;
	private static LuaFunction m_Fix_OnRectangleInput;
	
	public void OnRectangleInput()
	{
		if (m_Hook_OnRectangleInput != null)
		{
			m_Hook_OnRectangleInput.Call(this);
			return;
		}
		if(m_Fix_OnRectangleInput != null)m_Fix_OnRectangleInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnRectangleInput();
		}
	}

	private static LuaFunction m_Hook_OnFeverInput;
	private static LuaFunction m_Fix_OnFeverInput;
	
	public void OnFeverInput()
	{
		if (m_Hook_OnFeverInput != null)
		{
			m_Hook_OnFeverInput.Call(this);
			return;
		}
		if(m_Fix_OnFeverInput != null)m_Fix_OnFeverInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnFeverInput();
		}		
	}	

	private static LuaFunction m_Hook_OnDoubleShootInput;
	private static LuaFunction m_Fix_OnDoubleShootInput;

	public void OnDoubleShootInput()
	{
		if (m_Hook_OnDoubleShootInput != null)
		{
			m_Hook_OnDoubleShootInput.Call(this);
			return;
		}
		if(m_Fix_OnDoubleShootInput != null)m_Fix_OnDoubleShootInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnDoubleShootInput();
		}
	}

	private static LuaFunction m_Hook_OnDoublePassInput;
	private static LuaFunction m_Fix_OnDoublePassInput;
	
	public void OnDoublePassInput()
	{
		if (m_Hook_OnDoublePassInput != null)
		{
			m_Hook_OnDoublePassInput.Call(this);
			return;
		}
		if(m_Fix_OnDoublePassInput != null)m_Fix_OnDoublePassInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnDoublePassInput();
		}
	}

	private static LuaFunction m_Hook_OnShootPassInput;
	private static LuaFunction m_Fix_OnShootPassInput;

	public void OnShootPassInput()
	{
		if (m_Hook_OnShootPassInput != null)
		{
			m_Hook_OnShootPassInput.Call(this);
			return;
		}
		if(m_Fix_OnShootPassInput != null)m_Fix_OnShootPassInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnShootPassInput();
		}	
	}

	private static LuaFunction m_Hook_OnPostupShootInput;
	private static LuaFunction m_Fix_OnPostupShootInput;

	public void OnPostupShootInput()
	{
		if (m_Hook_OnPostupShootInput != null)
		{
			m_Hook_OnPostupShootInput.Call(this);
			return;
		}
		if(m_Fix_OnPostupShootInput != null)m_Fix_OnPostupShootInput.Call(this);

		if (character.currentBehaviour)
		{
			character.currentBehaviour.OnPostupShootInput();
		}	
	}

	// base interface
	// -----------------------------------------------------
	private static LuaFunction m_Hook_Shoot;
	private static LuaFunction m_Fix_Shoot;

	/// <summary>
	/// Only on the server with circle enabled; MikanDrill is tried first, and Shoot is tried only
	/// when that transition returns false, through short-circuit evaluation.
	/// </summary>
	public bool Shoot()
	{
		if (m_Hook_Shoot != null)
		{
			// A hook here supplies the result, taken from its first return value converted to
			// bool.
			return System.Convert.ToBoolean(m_Hook_Shoot.Call(this)[0]);
		}
		if(m_Fix_Shoot != null)m_Fix_Shoot.Call(this);

		if (_circleEnable && character.server)
		{
			return character.skill.ProcessFBTransition(CharacterBehaviour.ID.MikanDrill, false) ||
				character.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, false);
		}

		return false;
	}

	private static LuaFunction m_Hook_Pass;
	private static LuaFunction m_Fix_Pass;
	
	/// <summary>
	/// Returns whether the Pass transition was processed, or false off the server or with cross
	/// disabled.
	/// </summary>
	public bool Pass()
	{
		if (m_Hook_Pass != null)
		{
			return System.Convert.ToBoolean(m_Hook_Pass.Call(this)[0]);
		}
		if(m_Fix_Pass != null)m_Fix_Pass.Call(this);

		if (_crossEnable && character.server)
		{
			return character.skill.ProcessFBTransition(CharacterBehaviour.ID.Pass, false);
		}
		
		return false;
	}

	private static LuaFunction m_Hook_Pass_1;
	private static LuaFunction m_Fix_Pass_1;
	
	public bool Pass(Character receiver)
	{
		if (m_Hook_Pass_1 != null)
		{
			return System.Convert.ToBoolean(m_Hook_Pass_1.Call(this,receiver)[0]);
		}
		if(m_Fix_Pass_1 != null)m_Fix_Pass_1.Call(this,receiver);

		if (_crossEnable && character.server)
		{
			return character.skill.ProcessFBTransition(CharacterBehaviour.ID.Pass, false);
		}
		
		return false;
	}

	private static LuaFunction m_Hook_ForcePass;
	private static LuaFunction m_Fix_ForcePass;

	/// <summary>
	/// Starts the pass on the fsm's Pass component only when cross is enabled, this is the server,
	/// the component exists and CanBehaviour allows it; otherwise it quietly does nothing.
	/// </summary>
	public void ForcePass(Character receiver)
	{
		if (m_Hook_ForcePass != null)
		{
			m_Hook_ForcePass.Call(this,receiver);
			return;
		}
		if(m_Fix_ForcePass != null)m_Fix_ForcePass.Call(this,receiver);

		Pass pass = character.fsm.GetComponent<Pass>();
		if (_crossEnable && character.server && pass != null && pass.CanBehaviour())
		{
			pass.StartPass(receiver);
		}
	}

	/// <summary>
	/// Squared magnitude above 0.1 means a stick length above about 0.316.
	/// </summary>
	public bool isMoving
	{
		get
		{
			return move.sqrMagnitude > 0.1f;
		}
	}

	/// <summary>
	/// True when the input lies within 30 degrees of Vector3.back; for example (0.5, 0, -1) is
	/// about 26.6 degrees off and counts, while (1, 0, -1) is 45 degrees off and does not.
	/// </summary>
	public bool isMoveInputBehind
	{
		get
		{
			if(move.sqrMagnitude < 0.1f)
			{
				return false;
			}

			float angle = Vector3.Angle(move, Vector3.back);
			if(angle > BACK_ANGLE_LIMIT)
			{
				return false;
			}

			return true;
		}
	}

	public bool isMoveInputBackwardToRim
	{
		get
		{
			if(move.sqrMagnitude < 0.1f)
			{
				return false;
			}

			// Horizontal vector from the rim to the character, so a match means pushing away from
			// the rim; with the rim at the origin and the character at (0, 0, 5), input (0, 0, 1)
			// is 0 degrees off and returns true.
			Vector3 dirToRim = character.position.YZero() - Singleton<Stage>.Instance.rim.position.YZero();

			float angle = Vector3.Angle(move, dirToRim);
			if (angle > BACK_ANGLE_LIMIT)
			{
				return false;
			}

			return true;
		}
	}
}

}

using UnityEngine;
using System.Collections;

/// <summary>
/// Swipe and click selector. While a press is held, smoothValue follows the pointer. On release,
/// currentValue snaps to a whole index from 0 to maxValue, and smoothValue then eases toward it.
/// </summary>
public class SwipeControl : MonoBehaviour
{
	public bool controlEnabled = true;
	public bool skipAutoSetup = false;
	public float partWidth;					//this is the width of one step in your selection
	public int startValue;					//at which position/selection should the swiping start by default?
	public int currentValue;				//the value we currently selected with our swipe/click motion
	public int maxValue;					//the highest allowed value starting at the left (highest value possible will be less, if rightEdge!=10 or something)
    public Rect mouseRect = new Rect();
	public bool allowInput = true;		
	public bool clickEdgeToSwitch = true;	//allow user to click an edge to choose next entry by one?
	public Rect leftEdgeRectForClickSwitch = new Rect();
	public Rect rightEdgeRectForClickSwitch = new Rect();
	
	public Matrix4x4 matrix = Matrix4x4.identity;			//set to your mouseRect's dimensions, like position zero and size 800x400 
	/// <summary>
	/// Indexed by touch.fingerId; it grows when a higher id comes.
	/// </summary>
	private int[] fingerStartArea = new int[5];	//up to 4 fingers will be supported to have drags started, 5th value for mouse
	private bool touched = false;				//set to true, while finger hovers or mouse clicks - set to false if controlEnabled is false
	private int mouseStartArea = 0;			//used to determine... if a swipe/click was started inside the touchSensitiveArea
    public float smoothValue = 0;			//this is the smoothed version of the currentValue, for swipe animations
	private Vector2 mStartPos;				
	private float smoothStartPos = 0;		
	private float smoothDragOffset = 0.2f;	//this is how far our finger has to move to drag/swipe through the items
	private float[] prevSmoothValue = new float[5];	//saves the last 5 smooth values
    private float lastSmoothValue = 0;		
    private float realtimeStamp;               //timestamp



	private float xVelocity = 0;			
	//variable used by smoothdamp to determine our new smoothValue
	private float partFactor = 1f;			//= 1/partWidth (for faster calculations only)
	public float maxSpeed = 20f;
    //maximum speed the swipeControl can move from one item to another during script execution
	private Vector3 pos;							//current position of mouse or finger as vector3
	private Vector2 tPos;							//same as pos, but on a 2d plane: x and y (used for multi-resolution support by using a matrix)
	private float CurrentFloatValue = 0;

	public bool debug = false;	//switch this on to get basic c# debugging, only on error or over GUI if in player
	
	/// <summary>
	/// Setup runs after a 0.2 second delay, so values set by other scripts in that window are used.
	/// With skipAutoSetup, the caller must run Setup itself.
	/// </summary>
	IEnumerator Start ()
	{		
		if(clickEdgeToSwitch && !allowInput)
			Debug.LogWarning("You have enabled clickEdgeToSwitch, but it will not work because allowInput is disabled!",this);
		yield return new WaitForSeconds(0.2f);
		if(!skipAutoSetup)
			Setup();
	}
	
	public void Setup ()
	{
		// partWidth must be non-zero. It converts pixels to selection steps; for example,
		// partWidth 200 makes a 100 pixel drag move half a step.
		partFactor = 1f/partWidth;
		// smoothValue takes currentValue before currentValue is overwritten with startValue, so
		// the selector then eases from the old value to startValue.
		smoothValue = currentValue;
		currentValue = startValue;
		
		if (mouseRect!= new Rect(0,0,0,0))
		{
			SetMouseRect(mouseRect);
		}
		
		// Edge rects are derived from mouseRect only while the left one is unset. Each covers one
		// half of mouseRect.
		if(leftEdgeRectForClickSwitch == new Rect(0,0,0,0))
		{
			CalculateEdgeRectsFromMouseRect();
		}
		
		// A zero matrix cannot be inverted for input mapping, so it is replaced with identity.
		if (matrix == Matrix4x4.zero)
		{
			matrix = Matrix4x4.identity.inverse;
		}
	}
	
	public void SetMouseRect (Rect myRect)
	{
		mouseRect = myRect;
	}
	
	public void CalculateEdgeRectsFromMouseRect ()
	{
		CalculateEdgeRectsFromMouseRect (mouseRect);
	}

	//caclulate edge rects for clickSwitch method below from a given mouseRect (always called before setting the mouseRect)
	public void CalculateEdgeRectsFromMouseRect (Rect myRect)
	{
		leftEdgeRectForClickSwitch.x = myRect.x;
		leftEdgeRectForClickSwitch.y = myRect.y;
		leftEdgeRectForClickSwitch.width = myRect.width*0.5f;
		leftEdgeRectForClickSwitch.height = myRect.height;
		
		rightEdgeRectForClickSwitch.x = myRect.x + myRect.width*0.5f;
		rightEdgeRectForClickSwitch.y = myRect.y;
		rightEdgeRectForClickSwitch.width = myRect.width*0.5f;
		rightEdgeRectForClickSwitch.height = myRect.height;
	}
	
	public void SetEdgeRects (Rect leftRect, Rect rightRect)
	{
		leftEdgeRectForClickSwitch = leftRect;
		rightEdgeRectForClickSwitch = rightRect;
	}
	
	private float GetAvgValue (float[] arr)
	{
		float avg = 0;
		for (int i=0; i<arr.Length; i++)
		{
			avg += arr[i];
		}
		return (avg/arr.Length);
	}

	private void FillArrayWithValue (float[] arr, float val)
	{
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = val;
		}
	}

	void Update ()
	{
		if(controlEnabled)
		{
			touched = false;
				if (allowInput)
				{
					if ((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))	//you could also use GetMouseButton(0) to switch if mouseUp occurs
					{
						// Flips y so the origin is at the top left, as in GUI coordinates,
						// matching mouseRect.
						pos = new Vector3 (Input.mousePosition[0], Screen.height - Input.mousePosition[1], 0);	//vector with second coord inverted
						tPos = matrix.inverse.MultiplyPoint3x4(pos);
						if (Input.GetMouseButtonDown(0) && mouseRect.Contains(tPos))
						{
							mouseStartArea = 1;
						}
					
						if (mouseStartArea == 1)
						{
							touched = true;
							if (Input.GetMouseButtonDown(0))
							{
								mStartPos = tPos;			//remember startPos and timestamp
								// Anchor chosen so that smoothValue = smoothStartPos -
								// x*partFactor equals the current smoothValue at press time.
								// Moving right then lowers the value.
								smoothStartPos = smoothValue + tPos.x*partFactor;
								FillArrayWithValue(prevSmoothValue,smoothValue);
                                CurrentFloatValue = smoothValue;
							}
							
                            if (smoothValue >= CurrentFloatValue - 1 && smoothValue <= CurrentFloatValue + 1)
								smoothValue = smoothStartPos - tPos.x*partFactor;
							
							
							// Allows half a step of overscroll past each end; for example,
							// maxValue 4 allows -0.5 to 4.5.
							if (smoothValue<-0.5f)							//you can allow always showing half-empty space...
								smoothValue = -0.5f;
							else if (smoothValue>maxValue+0.5f)
								smoothValue = maxValue+0.5f;					//if you want to allow only x elements to be displayed at max, then use maxSelectionCount-1 instead of maxValue
							
							
							// On release, the target is projected as smoothValue plus its change
							// from the average of the last five frames. For example, smoothValue
							// 2.3 with average 2.0 projects 2.6. That is more than 0.2 away from
							// currentValue 2, so currentValue becomes 3.
							if (Input.GetMouseButtonUp(0))		//release and takeover new currentValue
							{
								// Movement under 5 pixels (squared 25) counts as a click. A click
								// steps one entry only if it lands in an edge rect.
								if((tPos - mStartPos).sqrMagnitude<25) 	//if squared movement was less than 25
								{
									if (clickEdgeToSwitch)
									{
										if (leftEdgeRectForClickSwitch.Contains(tPos))
										{
											currentValue--;
											if(currentValue<0)
												currentValue=0;
										}
										else if (rightEdgeRectForClickSwitch.Contains(tPos))
										{
											currentValue++;
											if (currentValue>maxValue)
												currentValue=maxValue;
										}
									}
								}
								else if (currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue))) >smoothDragOffset || currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue))) <-smoothDragOffset)
								{
									// make new adjustements to the swipe/snap speed here
									currentValue = (int)Mathf.Round(smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)));
									// The projected change is kept as velocity, so SmoothDamp
									// continues from the swipe's speed instead of from rest.
									xVelocity = smoothValue-GetAvgValue(prevSmoothValue);
									if (currentValue>maxValue)
										currentValue=maxValue;
									else if (currentValue<0)
										currentValue=0;
								}
								mouseStartArea = 0;
							}
							
							// Shifts the history so that slot 0 holds this frame's value and the
							// oldest value drops out.
							for (int i = prevSmoothValue.Length - 1; i > 0; i--)
							{
								prevSmoothValue[i] = prevSmoothValue[i-1];
							}
							prevSmoothValue[0] = smoothValue;
						}
					}
										
					// Touches are handled after the mouse in the same frame and drive the same
					// smoothValue and currentValue.
					foreach (Touch touch in Input.touches)
					{
						if (touch.fingerId >= fingerStartArea.Length)
							System.Array.Resize(ref fingerStartArea, touch.fingerId + 1);
						pos = new Vector3 (touch.position.x, Screen.height - touch.position.y, 0);
						tPos = matrix.inverse.MultiplyPoint3x4(pos);
						Debug.Log(tPos +" inside "+mouseRect + "?");
						if (touch.phase == TouchPhase.Began && mouseRect.Contains(tPos))
						{
							fingerStartArea[touch.fingerId] = 1;
							Debug.Log("hit!");
						}
					
						if (fingerStartArea[touch.fingerId] == 1)
						{
							touched = true;
							if (touch.phase == TouchPhase.Began)
							{
								mStartPos = tPos;			//remember startPos and timestamp
								smoothStartPos = smoothValue + tPos.x*partFactor;
								FillArrayWithValue(prevSmoothValue,smoothValue);
                                CurrentFloatValue = smoothValue;
							}
							
							if (smoothValue >= CurrentFloatValue - 1 && smoothValue <= CurrentFloatValue + 1)
								smoothValue = smoothStartPos - tPos.x*partFactor;
							
							
							if (smoothValue<-0.5f)							//you can allow always showing half-empty space...
								smoothValue = -0.5f;
							else if (smoothValue>maxValue+0.5f)
								smoothValue = maxValue+0.5f;					//if you want to allow only x elements to be displayed at max, then use maxSelectionCount-1 instead of maxValue
							
							
							if (touch.phase == TouchPhase.Ended)		//release and takeover new currentValue
							{
								if((tPos - mStartPos).sqrMagnitude<25) 	//if squared movement was less than 25
								{
									if (clickEdgeToSwitch)
									{
										if (leftEdgeRectForClickSwitch.Contains(tPos))
										{
											currentValue--;
											if(currentValue<0)
												currentValue=0;
										}
										else if (rightEdgeRectForClickSwitch.Contains(tPos))
										{
											currentValue++;
											if (currentValue>maxValue)
												currentValue=maxValue;
										}
									}
								}
								else if (currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue))) >smoothDragOffset || currentValue - (smoothValue + (smoothValue-GetAvgValue(prevSmoothValue))) <-smoothDragOffset)
								{
									// make new adjustements to the swipe/snap speed here
									currentValue = (int)Mathf.Round(smoothValue + (smoothValue-GetAvgValue(prevSmoothValue)));
									xVelocity = smoothValue-GetAvgValue(prevSmoothValue);
									if (currentValue>maxValue)
										currentValue=maxValue;
									else if (currentValue<0)
										currentValue=0;
								}
							}
							
							for (int i = prevSmoothValue.Length - 1; i > 0; i--)
							{
								prevSmoothValue[i] = prevSmoothValue[i-1];
							}
							prevSmoothValue[0] = smoothValue;
						}
						
						// Clears the finger's flag, so a later touch with the same id must begin
						// inside mouseRect again.
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							fingerStartArea[touch.fingerId] = 0;
					}
				}
				
				if (!touched)		//if no mouse/finger interaction took place in this frame...
				{
					// Eases only while nothing is held. The step uses real time since the previous
					// Update, so Time.timeScale does not affect it.
					smoothValue = Mathf.SmoothDamp(smoothValue,currentValue,ref xVelocity,0.01f,maxSpeed,Time.realtimeSinceStartup-realtimeStamp);
				}

		}
		else
		{
			// Presses in progress are dropped, so enabling the control again does not resume them.
			mouseStartArea = 0;
			for (int i=0, imax = fingerStartArea.Length; i< imax; ++i) fingerStartArea[i] = 0;
			touched = false;
		}
		realtimeStamp = Time.realtimeSinceStartup;
		
	}
	
	private void OnGUI ()
	{
		if (debug)
		{
			if (Input.touchCount > 0)
			{
				GUI.Label(new Rect(Input.GetTouch(0).position.x+15, Screen.height - Input.GetTouch(0).position.y - 60, 200, 100), "pos : " + pos + "\ntPos: " + tPos);
			}
			// GUI.matrix is set after the label, so only the box is drawn through matrix.
			GUI.matrix = matrix;
			GUI.Box(mouseRect,GUIContent.none);
		}
  	}
}

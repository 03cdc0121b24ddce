/*
 * Turns keyboard, mouse and touch input into jump and slide key events and a screen-click event.
 * In button mode, Update reads the arrow keys and taps. In touch mode, it reads the vertical
 * movement of the first touch, mapping upward motion to jump and downward motion to slide. Every
 * press and release goes through ActiveEvent_KeyDown or ActiveEvent_KeyUp, which drop it while
 * that key is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameInput :MonoBehaviour{
	private static GameInput instance;
	public static GameInput GetInstance()	
	{
		// The implicit bool test on a Unity object is also false for a destroyed object, so the
		// lookup runs again after OnDestroy. It returns null if no GameInput exists.
		if(!instance)
		{
			instance = (GameInput)FindObjectOfType(typeof(GameInput));
		}
		
		return instance;
	}
	
	public delegate void Delegate_KeyEvent(int key);
	public event Delegate_KeyEvent Event_KeyDown;
	public event Delegate_KeyEvent Event_KeyUp;
	public event System.Action Event_ScreenClick;
	
	public const int KEY_JUMP = 0;
	public const int KEY_SLIDE = 1;

	/// <summary>
	/// Indexed by KEY_JUMP (0) and KEY_SLIDE (1). Any other key passed to the activation checks or
	/// to SetKeyActived throws IndexOutOfRangeException.
	/// </summary>
	private bool[] keyActiveds = new bool[]{true,true};
	
	private List<int> left;
	private List<int> right;
	
	private bool jumpRight;
	
	private bool tutorialsIng;
	
	public enum InputMode{Button,Touch};
	
	private InputMode inputMode ;
	
	private Vector2 touchLastPosition;
	private bool touched;
	private enum TouchingState{up,down,stop};
	private TouchingState touchingState;
	
 	void Awake()
	{
		left = new List<int>();
		right = new List<int>();
		GameEventCanter.GetInstance().Event_MGame_Init+=GameInit;
	}
	
	void OnDestroy()
	{
		GameEventCanter.GetInstance().Event_MGame_Init-=GameInit;
		instance = null;
	}
	
	void GameInit()
	{
		jumpRight = GameData.GetInstance().Joy_JumpRight ;
		tutorialsIng= GameData.GetInstance().gameMode == GameData.GAME_MODE_TUTORIALS;
		inputMode = InputMode.Button;
	}
	
	
	void Update()
	{
		if(inputMode == InputMode.Button)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				ActiveEvent_KeyDown(KEY_SLIDE);
			}
			
			if(Input.GetKeyUp(KeyCode.LeftArrow))
			{
				ActiveEvent_KeyUp(KEY_SLIDE);
			}
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				ActiveEvent_KeyDown(KEY_JUMP);
			}
			if(Input.GetKeyUp(KeyCode.RightArrow))
			{
				ActiveEvent_KeyUp(KEY_JUMP);
			}
			
			// Any touch that began this frame, or a left mouse press, fires at most one screen
			// click per frame.
			bool hasClick = false;
			for(int i=0;i<Input.touchCount;i++)
			{
				if(Input.GetTouch(i).phase==TouchPhase.Began)
				{
					hasClick = true;
					break;
				}
			}
			if(hasClick || Input.GetMouseButtonDown(0))
			{
				AitiveEvent_ScreenClick();
			}
		
		}
		else if(Input.touchCount > 0)
		{
			Touch etouch = Input.GetTouch(0);
			if(etouch.phase == TouchPhase.Began)
			{
				// Seeds the previous position from Input.mousePosition rather than from the touch,
				// so the first frame's deltaY compares the touch against that value.
				touchLastPosition = Input.mousePosition;
				touched =true;
			}
			else if(etouch.phase == TouchPhase.Ended || etouch.phase == TouchPhase.Canceled)
			{
				touched = false;
			}
			
			Vector2 touchPos = etouch.position;	
			
			// Only the sign of the change matters. Previous y 100 and current y 130 give deltaY 30
			// and state up; if the last state was down, slide is released and then jump is
			// pressed. A zero delta keeps the current state.
			float deltaY = touchPos.y - touchLastPosition.y;
			TouchingState newTouchState;
			if(!touched)
			{
				newTouchState = TouchingState.stop;
			}
			else
			{
				if(touched && deltaY>0)
				{
					newTouchState = TouchingState.up;
				}
				else if(touched && deltaY<0)
				{
					newTouchState = TouchingState.down;
				}
				else 
				{
					newTouchState = touchingState;
				}
			}
			
			// Events fire only when the state changes, so holding a swipe direction produces one
			// press, not one per frame.
			if (newTouchState != touchingState)
			{
				switch(newTouchState)
				{
				case TouchingState.up:
					if(touchingState == TouchingState.down)
					{
						SlideButtonUp();
					}
					JumpButtonDown();
					break;
				case TouchingState.down:
					if(touchingState == TouchingState.up)
					{
						JumpButtonUp();
					}
					SlideButtonDown();
					break;
				case TouchingState.stop:
					if(touchingState == TouchingState.down)
					{
						SlideButtonUp();
					}
					if(touchingState == TouchingState.up)
					{
						JumpButtonUp();
					}
					break;
				}
				touchingState = newTouchState;
			}
			touchLastPosition = touchPos ;
		}
	}
	
	public void JumpButtonDown()
	{
		ActiveEvent_KeyDown(KEY_JUMP);
	}
	public void JumpButtonUp()
	{
		ActiveEvent_KeyUp(KEY_JUMP);
	}
	public void SlideButtonDown()
	{
		ActiveEvent_KeyDown(KEY_SLIDE);
	}
	public void SlideButtonUp()
	{
		ActiveEvent_KeyUp(KEY_SLIDE);
	}
	
	
	void ActiveEvent_KeyDown (int key) {
		if(Event_KeyDown != null && keyActiveds[key])
		{
			Event_KeyDown(key);
		}
	}

	void ActiveEvent_KeyUp (int key) {
		if(Event_KeyUp != null && keyActiveds[key])
		{
			Event_KeyUp(key);
		}
	}	
	
	void AitiveEvent_ScreenClick()
	{
		if(Event_ScreenClick!=null)
		{
			Event_ScreenClick();
		}
	}
	
	public  void SetKeyActived( int key,bool active)
	{
		keyActiveds[key] = active;
	}	
	
	/// <summary>
	/// Switching to touch also clears touched and sets the state to stop, so a stale up or down
	/// state cannot trigger a release.
	/// </summary>
	public  void SetInputMode(InputMode mode)
	{
		switch(mode)
		{
		case InputMode.Button:
			GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonActive(true,ControlButton.All);
			inputMode = InputMode.Button;
			break;
		case InputMode.Touch:
			GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonActive(false,ControlButton.All);
			inputMode = InputMode.Touch;
			touched = false;
			touchingState = TouchingState.stop;
			break;
		}
	}
	
	/// <summary>
	/// Unlike ActiveEvent_KeyUp, this ignores keyActiveds, so a release still reaches handlers for
	/// a disabled key.
	/// </summary>
	public void ReleaseKey(int key){
		if(Event_KeyUp != null)
		{
			Event_KeyUp(key);
		}
	}
	
	private void OnTORLANIXCtrlButtonClick (string key)
	{
		switch(key)
		{
		case "keya":
		SlideButtonDown();
			break;
		case "keyb":
		JumpButtonDown();
			break;
		case "start":
			
			break;
		}
	}
}

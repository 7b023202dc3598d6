/*
 * A virtual analogue stick. During the fight state, a touch, or a left mouse press in the editor,
 * anchors the stick where it lands. While it is held, the offset from that anchor, capped at
 * maxRadius, becomes hor and vert in the range -1 to 1. Update runs the touch or mouse pass and
 * copies its result into the public fields, or zeroes them when the stick is inactive. OnGUI draws
 * the base at the anchor and the knob at the capped position, plus a fire button texture during
 * the fight.
 */
using UnityEngine;
public class Joystick : MonoBehaviour {
	public float hor;
	public float vert;
	
	public Texture2D foregroundTexture;
	public Texture2D backgroundTexture;
	public Texture2D fireButtonTexture;
	
	/// <summary>
	/// Areas and sizes are computed once at Start and don't follow later resolution changes. Only
	/// touches starting in the left half activate the stick.
	/// </summary>
	private Rect joystickArea;
	private Rect fireButtonArea;
	
	private float maxRadius;
	private float joyBGSize;
	private float joyFGSize;
	
	private bool isActive = false;
	
	private Rect joyBGrct;
	private Rect joyFGrct;
	
	private JoysticInput stickInput;
	
	private Vector2 bgpos;
	private Vector2 fgpos;
	private Touch[] tchs;
	private Touch neededTouch;
	private Vector2 startPos;
	private Vector2 currPos;
	/// <summary>
	/// The finger id of the touch that anchored the stick. Later frames follow only this finger.
	/// </summary>
	private int tid;
	
	private float h, v;
	private float offset;
	private float offsetCoef;
	private float currAngle;
	
	public struct JoysticInput
	{
		public float vertical;
		public float horizontal;
		
		public JoysticInput(float vert, float hor ){
			vertical = vert;
			horizontal = hor;
		}
	}
	
	void Start () {
		joystickArea = new Rect(0f, 0f, Screen.width/2, Screen.height);
		// A square of side height/8 placed three quarters across and half-way down in GUI
		// coordinates. Integer maths on 1920x1080 gives x 1440, y 540 and side 135.
		fireButtonArea = new Rect( Screen.width*3/4, Screen.height/2, Screen.height/8, Screen.height/8);
		
		// Integer division happens before conversion to float. With a height of 1080 the knob
		// travels at most 67 pixels, the base is 270 and the knob 135.
		maxRadius = Screen.height/16;
		joyBGSize = Screen.height/4;
		joyFGSize = Screen.height/8;
	}
	
	void Update () {
		// In the editor only the mouse pass runs: the touch pass would release the stick, as it
		// finds no touch, since both share isActive.
		if(!Application.isEditor){
			stickInput = CheckJoysticInput();
		}
		// The touch pass has run by now, and its result is held in stickInput.
		if(isActive){
			hor = stickInput.horizontal;
			vert = stickInput.vertical;
		} else {
			hor = 0f;
			vert = 0f;
		} 
		if(Application.isEditor){
			stickInput = DemoMode();
			if(isActive){
				hor = stickInput.horizontal;
				vert = stickInput.vertical;
			} else {
				hor = 0f;
				vert = 0f;
			} 
		}
	}
	
	void OnGUI() {
		if(isActive){
			GUI.DrawTexture (joyBGrct, backgroundTexture);
			GUI.DrawTexture (joyFGrct, foregroundTexture);
		}
		if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Fight) {
			GUI.DrawTexture (fireButtonArea, fireButtonTexture);
		}
	}
	public JoysticInput CheckJoysticInput() {
		JoysticInput movement = new JoysticInput(0, 0); 
		// The anchoring frame returns zero movement, so output starts on the next frame.
		if(!isActive){
			// New touches anchor the stick only in the Fight state. A stick that is already active
			// keeps tracking in any state.
			if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Fight){
				if(Input.touchCount > 0){
					tchs = Input.touches;
					if(CheckNewTouch(tchs, out neededTouch)) {
						startPos = neededTouch.position;
						currPos = startPos;
						tid = neededTouch.fingerId;
						bgpos = startPos;
						fgpos = startPos;
						isActive = true;
					}
					return movement;
				} else {
					return movement;
				}
			} else {
				return movement;
			}
		} else {
			// If the anchoring finger is gone, the stick releases and returns zero.
			if(GetTouchByID(tid, out neededTouch)){
				currPos = neededTouch.position;
				bgpos = startPos;
				// The knob follows the drag, capped at maxRadius. With a radius of 67, a drag of
				// (100, 0) puts the knob at an offset of (67, 0).
				fgpos = startPos + ((currPos-startPos).magnitude <= maxRadius ? (currPos - startPos) : (currPos - startPos).normalized * maxRadius);
				
				offset = (fgpos-bgpos).magnitude;
				// Ranges from 0 to 1, because the offset is capped at maxRadius.
				offsetCoef = offset/maxRadius;
				
				// The cosine of the angle from the right axis is divided by sin 45 degrees (about
				// 0.707) and clamped to ±1, so directions within 45 degrees of an axis give it
				// full strength. At 60 degrees from right with full travel, horizontal is
				// 0.5/0.707 ≈ 0.71. Vertical is cos 30 / 0.707 ≈ 1.22, which clamps to 1.
				float horizontalCos = Mathf.Cos(Vector2.Angle(Vector2.right, (fgpos - bgpos)) * Mathf.Deg2Rad)/Mathf.Sin(45 * Mathf.Deg2Rad);
				movement.horizontal = offsetCoef * (Mathf.Abs(horizontalCos) > 1 ? Mathf.Sign(horizontalCos) : horizontalCos );
			
				// Vector2.Angle is unsigned, so the sign of the cosine alone makes downward drags
				// negative.
				float verticalCos = Mathf.Cos(Vector2.Angle(Vector2.up, (fgpos - bgpos)) * Mathf.Deg2Rad)/Mathf.Sin(45 * Mathf.Deg2Rad);
				movement.vertical = offsetCoef * (Mathf.Abs(verticalCos) > 1 ? Mathf.Sign(verticalCos) : verticalCos );
				
				// Input y counts up from the bottom and GUI y counts down from the top, hence
				// InvertY. Each rect is centred on its point.
				joyBGrct = new Rect(bgpos.x - joyBGSize / 2, InvertY(bgpos.y) - joyBGSize / 2, joyBGSize, joyBGSize);
				joyFGrct = new Rect(fgpos.x - joyFGSize / 2, InvertY(fgpos.y) - joyFGSize / 2, joyFGSize, joyFGSize);
				return movement;
			} else {
				isActive = false;
				return movement;
			}
		}
	}
	private JoysticInput DemoMode(){
		JoysticInput movement = new JoysticInput(0, 0);
		if(!isActive){
			if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Fight){
				if(Input.GetMouseButtonDown(0) && joystickArea.Contains(Input.mousePosition)) {
					startPos = Input.mousePosition;
					currPos = startPos;
					bgpos = startPos;
					fgpos = startPos;
					isActive = true;
				}
				return movement;
			} else {
				return movement;
			}
		} else {
			if(Input.GetMouseButton(0)) {
				currPos = Input.mousePosition;
				bgpos = startPos;
				fgpos = startPos + ((currPos-startPos).magnitude <= maxRadius ? (currPos - startPos) : (currPos - startPos).normalized * maxRadius);
				
				offset = (fgpos-bgpos).magnitude;
				offsetCoef = offset/maxRadius;
				
				float horizontalCos = Mathf.Cos(Vector2.Angle(Vector2.right, (fgpos - bgpos)) * Mathf.Deg2Rad)/Mathf.Sin(45 * Mathf.Deg2Rad);
				movement.horizontal = offsetCoef * (Mathf.Abs(horizontalCos) > 1 ? Mathf.Sign(horizontalCos) : horizontalCos );
								
				float verticalCos = Mathf.Cos(Vector2.Angle(Vector2.up, (fgpos - bgpos)) * Mathf.Deg2Rad)/Mathf.Sin(45 * Mathf.Deg2Rad);
				movement.vertical = offsetCoef * (Mathf.Abs(verticalCos) > 1 ? Mathf.Sign(verticalCos) : verticalCos );
				
				joyBGrct = new Rect(bgpos.x - joyBGSize / 2, InvertY(bgpos.y) - joyBGSize / 2, joyBGSize, joyBGSize);
				joyFGrct = new Rect(fgpos.x - joyFGSize / 2, InvertY(fgpos.y) - joyFGSize / 2, joyFGSize, joyFGSize);
				return movement;
			} else {
				isActive = false;
				return movement;
			}
		}
	}
	/// <summary>
	/// Returns the first touch that began this frame inside the left half. A touch that began
	/// elsewhere and moved in does not anchor the stick.
	/// </summary>
	public bool CheckNewTouch(Touch[] ts, out Touch tch1){
		if(Input.touchCount > 0){
			foreach(Touch touch in ts){
				if(touch.phase == TouchPhase.Began && joystickArea.Contains(touch.position)){
					tch1 = touch;
					return true;
				}
			}
			tch1 = new Touch();
			return false;
		} else {
			tch1 = new Touch();
			return false;
		}
	}
	/// <summary>
	/// Fills found with a default Touch when the finger is not present, so callers must check the
	/// return value.
	/// </summary>
	public bool GetTouchByID(int id, out Touch found){
		if(Input.touchCount > 0){
			Touch[] tchs = Input.touches;
			foreach(Touch touch in tchs){
				if(touch.fingerId == id){
					found = touch;
					return true;
				}
			}
			found = new Touch();
			return false;
		} else {
			found = new Touch();
			return false;
		}
	}
	
	/// <summary>
	/// Converts between bottom-up input y and top-down GUI y. With a height of 1080, a y of 100
	/// becomes 980.
	/// </summary>
	private float InvertY(float y){
		return Screen.height - y;
	}
	private Vector2 InvertY(Vector2 point){
		point.y = Screen.height - point.y;
		return point;
	}
	private Vector3 InvertY(Vector3 point){
		point.y = Screen.height - point.y;
		return point;
	}
}

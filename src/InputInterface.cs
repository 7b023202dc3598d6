/*
 * Turns on-screen buttons, arrow keys and a touch joystick into input for UFE's controllers. A
 * press only sets a flag in a per-player dictionary keyed by button name. FixedUpdate then turns
 * each set flag into a button press on the matching controller input, clears it, and writes the
 * stick and fake-input directions as full axis values. OnGameBegin must run first: it fetches both
 * controllers and fills the dictionaries from their button lists. Until then, FixedUpdate applies
 * nothing. Instance holds whichever copy woke last.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputInterface : MonoBehaviour {
	
	/// <summary>
	/// This is a class rather than a bool so UpdateButInput can clear the flag while enumerating
	/// the dictionary. Assigning a new value to an entry during foreach would throw.
	/// </summary>
	public class TrickBool
	{
		public	bool pressed;
		public TrickBool(bool b)
		{
			pressed = b;
		}
	}
	
	
	/// <summary>
	/// Each fixed step applies the sign of player 2's values and then zeroes them, so a direction
	/// lasts one step unless it is set again. The player-1 copy is created but not read in this
	/// class.
	/// </summary>
	public class FakeInput
	{
		public float horizontal;
		public float vertical;
	}
	public bool inapp = false;
	public UISprite inappButton1;
	public UISprite inappButton2;
	public Dictionary<string, TrickBool> p1AttackButtons = new Dictionary<string,TrickBool>();
	public Dictionary<string, TrickBool> p2AttackButtons = new Dictionary<string,TrickBool>();
	
	/// <summary>
	/// The stick must be deflected past this value, in either direction, before an axis is written.
	/// At 0, any nonzero deflection counts.
	/// </summary>
	[Range(0, 1f)]
	public float joystickThreshold = 0;
	
	
	
	public static InputInterface Instance;
	[HideInInspector]
	public Joystick jstck;
	private PhysicsScript p1PhysicsScript;
	private PhysicsScript p2PhysicsScript;
	private ControlsScript p1Controls;
	private ControlsScript p2Controls;
	private AbstractInputController p1InputController;
	private AbstractInputController p2InputController;
	public FakeInput p1FakeInput;
	public FakeInput p2FakeInput;
	bool notNull = true;
	
	void Awake () {
		Instance = this;
		
		jstck = this.gameObject.GetComponent<Joystick>();
		UFE.OnGameBegin	+= new UFE.GameBeginHandler(this.OnGameBegin);
	}
	
	void OnDestroy () {
		UFE.OnGameBegin	-= new UFE.GameBeginHandler(this.OnGameBegin);
	}
	
	void Start () {
		// SimpleAI may not have its physics script yet, so Update retries until one is found.
		p1PhysicsScript = SimpleAI.Instance.p1PhysicsScript;
	}
	
	void Update () {
		if(!p1PhysicsScript) {
			p1PhysicsScript = SimpleAI.Instance.p1PhysicsScript;
		}
		// Arrow keys map to player-1 buttons 1, 2, 4 and 5. The names must already be in the
		// dictionary from OnGameBegin, or the indexer throws KeyNotFoundException.
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			P1Button1Press ();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
			P1Button2Press ();
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			P1Button4Press ();
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			P1Button5Press ();
		}
	}
	
	void FixedUpdate () {
		// The controllers are set only in OnGameBegin, so nothing is applied before a game starts.
		if (p1InputController != null) {
			UpdateButInput();
		}
	}
	
	public void UpdateButInput()
	{
		foreach(KeyValuePair<string, TrickBool> kvp in p1AttackButtons)
		{
			// Each flag is used once: it is cleared here, and every controller input whose button
			// name matches gets button set to true for this step.
			if (kvp.Value.pressed == true)
			{
				kvp.Value.pressed = false;
				
				foreach(KeyValuePair<InputReferences,InputEvents> key in p1InputController.inputs)
				{
					
					if (key.Key.inputButtonName == kvp.Key)
					{
						key.Value.button = true;
					}
				}
			}
		}
		
		foreach(KeyValuePair<string, TrickBool> kvp in p2AttackButtons)
		{
			if (kvp.Value.pressed == true)
			{
				kvp.Value.pressed = false;
				
				foreach(KeyValuePair<InputReferences,InputEvents> key in p2InputController.inputs)
				{
					
					if (key.Key.inputButtonName == kvp.Key)
					{
						key.Value.button = true;
					}
				}
			}
		}
		
		// Only full values are written. With a threshold of 0.3, a vert of 0.5 sets the axis to 1,
		// while 0.2 leaves the axis as the controller already had it.
		if(jstck.vert != 0){
			if(jstck.vert > joystickThreshold){
				InputEvents up1 = null;
				p1InputController.inputs.TryGetValue(p1InputController.verticalAxis, out up1);
				up1.axis = 1;
				up1.axisRaw = 1;
			} 
			if(jstck.vert < -joystickThreshold){
				InputEvents down1 = null;
				p1InputController.inputs.TryGetValue(p1InputController.verticalAxis, out down1);
				down1.axis = -1;
				down1.axisRaw = -1;
			} 
		} 
		if(jstck.hor != 0){
			if(jstck.hor > joystickThreshold){
				InputEvents rght1 = null;
				p1InputController.inputs.TryGetValue(p1InputController.horizontalAxis, out rght1);
				rght1.axis = 1;
				rght1.axisRaw = 1;
			} 
			if(jstck.hor < -joystickThreshold){
				InputEvents lft1 = null;
				p1InputController.inputs.TryGetValue(p1InputController.horizontalAxis, out lft1);
				lft1.axis = -1;
				lft1.axisRaw = -1;
			} 
		} 
		
		// Player 2's fake input has no threshold, so any positive or negative value moves that
		// player fully.
		if(p2FakeInput.vertical != 0){
			if(p2FakeInput.vertical > 0){
				MoveUD(p2InputController, 1);
			} 
			if(p2FakeInput.vertical < 0){
				MoveUD(p2InputController, -1);
			} 
		} else { 
		}		
		if(p2FakeInput.horizontal != 0){
			if(p2FakeInput.horizontal > 0){
				MoveLR(p2InputController, 1);
			} 
			if(p2FakeInput.horizontal < 0){
				MoveLR(p2InputController, -1);
			} 
		}else {
		}
		
		// Zeroed here so each direction applies for only one fixed step.
		p2FakeInput.horizontal = 0f;
		p2FakeInput.vertical = 0f;
	}
	/// <summary>
	/// Sets the flag for the next FixedUpdate. Two calls before that step still give one press.
	/// </summary>
	public void P1Button1Press(){
		p1AttackButtons["P1Button1"].pressed = true;
	}
	public void P1Button2Press(){
		p1AttackButtons["P1Button2"].pressed = true;
		
	}
	
	public void P1Button3Press(){
		p1AttackButtons["P1Button3"].pressed = true;
		
	}
	
	public void P1Button4Press(){
		p1AttackButtons["P1Button4"].pressed = true;
		
	}
	
	public void P1Button5Press(){
		p1AttackButtons["P1Button5"].pressed = true;
	}
	
	public void P1Button6Press(){
		p1AttackButtons["P1Button6"].pressed = true;
	
	}
	
	
	/// <summary>
	/// Fake inputs are recreated for each game. The dictionaries keep their entries from earlier
	/// games, and ContainsKey stops duplicate names from throwing on Add.
	/// </summary>
	void OnGameBegin(CharacterInfoUFE player1, CharacterInfoUFE player2, StageOptions stage) {
		p1FakeInput = new FakeInput();
		p2FakeInput = new FakeInput();
		
		p1Controls = UFE.GetPlayer1ControlsScript();
		p2Controls = UFE.GetPlayer2ControlsScript();
		
		p1InputController = UFE.GetPlayer1Controller();
		p2InputController = UFE.GetPlayer2Controller();
		
		p1PhysicsScript = p1Controls.GetComponent<PhysicsScript>();
		p2PhysicsScript = p2Controls.GetComponent<PhysicsScript>();
		
		foreach (InputReferences key in p1InputController.buttons)
		{
			// Start buttons are left out, so the dictionaries cannot trigger them.
			if (key.inputButtonName != "P1Start")
			{
				if (!p1AttackButtons.ContainsKey(key.inputButtonName))
				{
					p1AttackButtons.Add (key.inputButtonName, new TrickBool(false));
				}
			}
		}
		
		foreach (InputReferences key in p2InputController.buttons)
		{
			if (key.inputButtonName != "P2Start")
			{
				if (!p2AttackButtons.ContainsKey(key.inputButtonName))
				{
					p2AttackButtons.Add (key.inputButtonName, new TrickBool(false));
				}
			}
		}
	}
	
	/// <summary>
	/// Writes dir straight into axis and axisRaw of the horizontal input, for example -1 for left.
	/// </summary>
	public void MoveLR(AbstractInputController ctrl, float dir){
		InputEvents right = null;
		ctrl.inputs.TryGetValue(ctrl.horizontalAxis, out right);
		right.axis = dir;
		right.axisRaw = dir;
	}
	public void MoveUD(AbstractInputController ctrl, float dir){
		InputEvents up = null;
		ctrl.inputs.TryGetValue(ctrl.verticalAxis, out up);
		up.axis = dir;
		up.axisRaw = dir;
	}
	
	/// <summary>
	/// Throws if buttName was not added in OnGameBegin.
	/// </summary>
	public void ButtonPress(Dictionary<string, TrickBool> dict, string buttName)
	{
		dict[buttName].pressed = true;
	}
	
	void UpdateInappButtons(){
	
	}
}

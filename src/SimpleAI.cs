/*
 * Plays one or both fighters automatically, as chosen by AIPlayers. It hooks UFE's game, round and
 * timer events in Start and unhooks them in OnDestroy. OnGameBegin fetches both fighters' control,
 * input and physics components and sets isRunning, so Update drives the logic only between game
 * start and game end. Each frame SimpleAILogic walks an AI fighter toward the other, counts down
 * jump and attack delays and raises a can-attack flag. The attacks themselves are pressed only
 * when GenerateRandomAttack or P1ButtonPress is called, and OnTimer gates movement on the round
 * clock.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleAI : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Set to whichever instance ran Awake last; other code reaches the AI through it.
    /// </summary>
    public static SimpleAI Instance;

    private ControlsScript p1Controls;
    private ControlsScript p2Controls;

    public PhysicsScript p1PhysicsScript;
    public PhysicsScript p2PhysicsScript;

    // Jump delay
    private float p1JumpDelay;
    private float p2JumpDelay;

    // Attack delay
    private float p1AttackDelay;
    private float p2AttackDelay;

    /// <summary>
    /// p2CanMove starts false and p1CanMove true; OnTimer sets both together from the round clock.
    /// </summary>
    private bool p2CanMove;
    private bool p2CanAttack;

    private bool isRunning;

    private AbstractInputController p1InputController;
    private AbstractInputController p2InputController;
    /// <summary>
    /// Which fighters the AI controls: Player1, Player2 or Both.
    /// </summary>
    public Players AIPlayers = Players.Player2;
    public float p1StartAttackDelay = 0.5f;
    public float p2StartAttackDelay = 0.5f;
    public float jumpDelay = 5;
    public float startFightDelay = 3;
    public float attackDistance = 4;

	/// <summary>
	/// Percent chance out of 100 that an attack roll is skipped; the roll is an integer 0 to 99, so
	/// 5 skips on rolls 0 to 4.
	/// </summary>
	public float blockChance = 5;
	
	/// <summary>
	/// The round timer's starting value, read in SimpleAIInit; OnTimer treats this value as the
	/// clock not yet counting.
	/// </summary>
	private float startRoundTimer;

    private int p1BlockRnd;
    private int p2BlockRnd;

    private bool p1CanMove = true;
    private bool p1CanAttack = true;
    private List<string> p1AttackButtonNames = new List<string>();
    private List<string> p2AttackButtonNames = new List<string>();

    #endregion

    #region Methods

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SimpleAIInit();
    }

    void OnDestroy()
    {
        UFE.OnRoundEnds -= OnRoundEnds;
        UFE.OnGameBegin -= OnGameBegin;
        UFE.OnGameEnds -= OnGameEnds;
		UFE.OnTimer -= OnTimer;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
            SimpleAILogic();
    }

    #region Start AI

    public void SimpleAIInit()
    {
        UFE.OnRoundEnds += OnRoundEnds;
        UFE.OnGameBegin += OnGameBegin;
        UFE.OnGameEnds += OnGameEnds;
		UFE.OnTimer += OnTimer;
        // The first jump comes after jumpDelay seconds; later jumps reset to a random 10 to 19.
        p1JumpDelay = p2JumpDelay = jumpDelay;
        p1AttackDelay = p1StartAttackDelay;
        p2AttackDelay = p2StartAttackDelay;
		startRoundTimer = UFE.config.roundOptions.timer;
    }

    #endregion

    /// <summary>
    /// Collects every button name of both controllers except each side's start button, as the pool
    /// random attacks are drawn from.
    /// </summary>
    private void FillMoves()
    {
        foreach (InputReferences button in p1InputController.buttons)
        {
            if(button.inputButtonName != "P1Start")
                p1AttackButtonNames.Add(button.inputButtonName);
        }
        foreach (InputReferences button in p2InputController.buttons)
        {
            if (button.inputButtonName != "P2Start")
                p2AttackButtonNames.Add(button.inputButtonName);
        }
    }

    private void SimpleAILogic()
    {
        if (AIPlayers == Players.Player1 || AIPlayers == Players.Both)
        {
            // Check if player is able to move
            if (p1Controls.currentState == PossibleStates.Down || p1Controls.currentState == PossibleStates.HitStun)
                p1CanMove = false;

            // A fighter that is Down or in HitStun stops here and stays stopped until OnTimer sets
            // the flag again.
            if (p1CanMove)
            {

                // Taking delay
                p1AttackDelay -= Time.deltaTime;
                p1JumpDelay -= Time.deltaTime;

                // Get closer
                if (PlayersDistance() > attackDistance)
                {
                    // Beyond attackDistance the fighter walks and may not attack. Within it,
                    // p1CanAttack turns true once each time the delay expires and stays true only
                    // until the next Update, so a GenerateRandomAttack call attacks only in that
                    // window.
                    Move(Players.Player1);
                    p1CanAttack = false;
                }
                else if (p1AttackDelay <= 0)
                {
                    p1CanAttack = true;
                    p1AttackDelay = p1StartAttackDelay;
                }
                else p1CanAttack = false;

                // Random jump
                if (p1JumpDelay <= 0)
                {
                    Jump(Players.Player1);
                    // Random.Range with ints excludes 20, so the next jump waits 10 to 19 seconds.
                    p1JumpDelay = Random.Range(10, 20);
                }

            }
        }

        // Same steps for player 2, using its own delays and flags.
        if (AIPlayers == Players.Player2 || AIPlayers == Players.Both)
        {
            // Check if player is able to move
			if (p2Controls.currentState == PossibleStates.Down || p2Controls.currentState == PossibleStates.HitStun)
                p2CanMove = false;

            if (p2CanMove)
            {

                // Taking delay
                p2AttackDelay -= Time.deltaTime;
                p2JumpDelay -= Time.deltaTime;

                // Get closer
                if (PlayersDistance() > attackDistance)
                {
                    Move(Players.Player2);
                    p2CanAttack = false;
                }
                else if (p2AttackDelay <= 0)
                {
                    p2CanAttack = true;
                    p2AttackDelay = p2StartAttackDelay;
                }
                else p2CanAttack = false;

                // Random jump
                if (p2JumpDelay <= 0)
                {
                    Jump(Players.Player2);
                    p2JumpDelay = Random.Range(10, 20);
                }

            }
        }
    }

    // Random attacks and moves
	// Used from UI Action button
    public void GenerateRandomAttack()
    {
        // Nothing is pressed while either fighter is Down; OnGameBegin must have set the controls
        // first.
        if (p1Controls.currentState != PossibleStates.Down && p2Controls.currentState != PossibleStates.Down)
        {
            if (AIPlayers == Players.Player1 || AIPlayers == Players.Both)
            {
                // Block chance
                p1BlockRnd = Random.Range(0, 100);
                if (p1CanAttack)
                {
                    p1Controls.isBlocking = false;
                    // Attacks unless the roll falls under blockChance, but always attacks while
                    // jumping; isBlocking is cleared first either way. Player 1's press sets the
                    // matching input's button flag directly.
                    if (p1BlockRnd >= blockChance || p1PhysicsScript.IsJumping())    // Block chance realization
                    {
                        string key = p1AttackButtonNames[Random.Range(0, p1AttackButtonNames.Count)];
                        foreach (KeyValuePair<InputReferences, InputEvents> input in p1InputController.inputs)
                        {
                            if (input.Key.inputButtonName == key)
                            {
                                input.Value.button = true;
                            }
                        }
                    }
                }
            }
            if (AIPlayers == Players.Player2 || AIPlayers == Players.Both)
            {
                // Block chance
                p2BlockRnd = Random.Range(0, 100);
                if (p2CanAttack)
                {
                    p2Controls.isBlocking = false;
                    // Player 2 also always attacks while player 1 is blocking, and presses through
                    // InputInterface's p2AttackButtons instead.
                    if (p2BlockRnd >= blockChance || p2PhysicsScript.IsJumping() || p1Controls.isBlocking)    // Block chance realization
                    {
                        string key = p2AttackButtonNames[Random.Range(0, p2AttackButtonNames.Count)];
                        InputInterface.Instance.ButtonPress(InputInterface.Instance.p2AttackButtons, key);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the fake horizontal input toward the opponent, or to 0 while that fighter is Down.
    /// </summary>
    private void Move(Players player)
    {
        if (player == Players.Player1)
        {
            if (p1Controls.currentState != PossibleStates.Down)
                InputInterface.Instance.p1FakeInput.horizontal = MoveDirection(Players.Player1);
            else InputInterface.Instance.p1FakeInput.horizontal = 0;
        }
        else
        {
            if (p2Controls.currentState != PossibleStates.Down)
                InputInterface.Instance.p2FakeInput.horizontal = MoveDirection(Players.Player2);
            else InputInterface.Instance.p2FakeInput.horizontal = 0;
        }
    }

    private void Jump(Players player)
    {
        if (player == Players.Player1 && p1Controls.currentState != PossibleStates.Down)
        {
            InputInterface.Instance.MoveUD(p1InputController, 1);
        }
        else if (p2Controls.currentState != PossibleStates.Down)
        {
            InputInterface.Instance.MoveUD(p2InputController, 1);
        }
    }

    /// <summary>
    /// The x of the unit vector toward the opponent, so -1 to 1: straight to the right gives 1, up
    /// and right at 45 degrees about 0.707.
    /// </summary>
    private float MoveDirection(Players player)
    {
        if (player == Players.Player1)
            return Vector3.Normalize(p2Controls.gameObject.transform.position - p1Controls.gameObject.transform.position).x;
        else
            return Vector3.Normalize(p1Controls.gameObject.transform.position - p2Controls.gameObject.transform.position).x;

    }

    /// <summary>
    /// Straight-line world distance between the two fighters, compared with attackDistance.
    /// </summary>
    private float PlayersDistance()
    {
        return Vector3.Distance(p1Controls.gameObject.transform.position, p2Controls.gameObject.transform.position);
    }

    #region UFE Handlers

    /// <summary>
    /// Must run before Update acts, since SimpleAILogic reads the controls fetched here and runs
    /// only once isRunning is set.
    /// </summary>
    private void OnGameBegin(CharacterInfoUFE player1, CharacterInfoUFE player2, StageOptions stage)
    {
        p1Controls = UFE.GetPlayer1ControlsScript();
        p2Controls = UFE.GetPlayer2ControlsScript();
        p1InputController = UFE.GetPlayer1Controller();
        p2InputController = UFE.GetPlayer2Controller();
        p1PhysicsScript = p1Controls.GetComponent<PhysicsScript>();
        p2PhysicsScript = p2Controls.GetComponent<PhysicsScript>();
        FillMoves();
        isRunning = true;
    }

    private void OnGameEnds(CharacterInfoUFE winner, CharacterInfoUFE loser)
    {
        isRunning = false;
    }

	/// <summary>
	/// Presses a random player 1 attack regardless of AIPlayers or the can-attack flag; the name
	/// list must be non-empty, since index 0 of an empty list throws.
	/// </summary>
	public void P1ButtonPress(){
		string key = p1AttackButtonNames[Random.Range(0, p1AttackButtonNames.Count)];
        foreach (KeyValuePair<InputReferences, InputEvents> input in p1InputController.inputs)
		{
			if (input.Key.inputButtonName == key)
			{
                Debug.Log("AI");
				input.Value.button = true;
			}
		}
	}

    private void OnRoundEnds(CharacterInfoUFE winner, CharacterInfoUFE loser)
    {
        // Nothing to do for now
    }

	/// <summary>
	/// Freezes both fighters while the clock still shows its starting value or has run out, and
	/// frees them on any other tick.
	/// </summary>
	private void OnTimer(float timer) {
		//don't let the AI move while the round timer is not counting
		if (timer == startRoundTimer || timer <= 0) {
			p1CanMove = p2CanMove = false;
		} else {
			p1CanMove = p2CanMove = true;
		}
	}

    #endregion
    #endregion
}

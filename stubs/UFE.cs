// Stand-in for the fight engine: only the types and members the scripts call. A host places the
// fighters (the controls, physics and controllers fields) and raises the events as the fight engine
// would; nothing is fought here.
using System.Collections.Generic;
using UnityEngine;

public static class UFE {
	public delegate void GameBeginHandler (CharacterInfoUFE player1, CharacterInfoUFE player2, StageOptions stage);
	public delegate void GameEndsHandler (CharacterInfoUFE winner, CharacterInfoUFE loser);
	public delegate void IntHandler (int newInt);
	public delegate void TimerHandler (float time);
	public delegate void MeterHandler (float newFloat, CharacterInfoUFE player);

	public static GlobalInfo config = new GlobalInfo();

	public static GameBeginHandler OnGameBegin;
	public static GameEndsHandler OnGameEnds;
	public static IntHandler OnRoundBegins;
	public static GameEndsHandler OnRoundEnds;
	public static TimerHandler OnTimer;
	public static MeterHandler OnLifePointsChange;

	public static ControlsScript p1ControlsScript;
	public static ControlsScript p2ControlsScript;
	public static AbstractInputController p1Controller;
	public static AbstractInputController p2Controller;

	public static ControlsScript GetPlayer1ControlsScript () { return p1ControlsScript; }
	public static ControlsScript GetPlayer2ControlsScript () { return p2ControlsScript; }
	public static AbstractInputController GetPlayer1Controller () { return p1Controller; }
	public static AbstractInputController GetPlayer2Controller () { return p2Controller; }
}

public class RoundOptions {
	public float timer;
}

public class GlobalInfo {
	public CharacterInfoUFE player1Character;
	public CharacterInfoUFE player2Character;
	public RoundOptions roundOptions = new RoundOptions();
	public CharacterInfoUFE[] characters;
	public StageOptions[] stages;
	public CharacterInfoUFE p1CharStorage;
	public CharacterInfoUFE p2CharStorage;
	public StageOptions selectedStage;
}

public class CharacterInfoUFE {
	public float lifePoints;
	public float currentLifePoints;
	public float currentGaugePoints;
	public float maxGaugePoints;
	public GameObject characterPrefab;
}

public class StageOptions {
	public GameObject prefab;
}

public enum PossibleStates { Stand, Down, HitStun }

public class ControlsScript : MonoBehaviour {
	public PossibleStates currentState;
	public bool isBlocking;
}

public class PhysicsScript : MonoBehaviour {
	public bool jumping;

	/// <summary>
	/// Whether the host has this fighter in the air.
	/// </summary>
	public bool IsJumping () {
		return jumping;
	}
}

public class HitBoxesScript : MonoBehaviour {
}

public class InputReferences {
	public string inputButtonName;
}

public class InputEvents {
	public float axis;
	public float axisRaw;
	public bool button;
}

public class AbstractInputController {
	public List<InputReferences> buttons = new List<InputReferences>();
	public Dictionary<InputReferences, InputEvents> inputs = new Dictionary<InputReferences, InputEvents>();
	public InputReferences horizontalAxis;
	public InputReferences verticalAxis;
}

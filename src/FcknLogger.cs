/*
 * Writes a fixed console line for each of five UFE match events: game begin and end, round begin
 * and end, and timer ticks.
 */
using UnityEngine;

public class FcknLogger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs each UFE match event to the console; the handlers ignore their arguments and are
		// unsubscribed when the logger is destroyed.
		UFE.OnGameBegin 	+= new UFE.GameBeginHandler(HandleOnGameBegin);
		UFE.OnGameEnds 	+= new UFE.GameEndsHandler(HandleOnGameEnds);
		UFE.OnRoundBegins	+= new UFE.IntHandler(HandleOnRoundBegins);
		UFE.OnRoundEnds	+= new UFE.GameEndsHandler(HandleOnRoundEnds);
		UFE.OnTimer 		+= new UFE.TimerHandler(HandleOnTimer);
	}
	
	/// <summary>
	/// Each removal builds a new delegate from the same method, and delegate equality compares
	/// target and method, so these remove the handlers added in Start. Without this, the static UFE
	/// events would keep calling a destroyed object.
	/// </summary>
	void OnDestroy () {
		UFE.OnGameBegin 	-= new UFE.GameBeginHandler(HandleOnGameBegin);
		UFE.OnGameEnds 	-= new UFE.GameEndsHandler(HandleOnGameEnds);
		UFE.OnRoundBegins	-= new UFE.IntHandler(HandleOnRoundBegins);
		UFE.OnRoundEnds	-= new UFE.GameEndsHandler(HandleOnRoundEnds);
		UFE.OnTimer 		-= new UFE.TimerHandler(HandleOnTimer);
	}
	
	/// <summary>
	/// Runs on every timer event UFE raises, so this line repeats for as long as the round clock
	/// runs.
	/// </summary>
	void HandleOnTimer (float time){
		Debug.Log("Timer Event");
	}
	
	void HandleOnRoundEnds (CharacterInfoUFE winner, CharacterInfoUFE loser){
		Debug.Log("Round End Event");
	}
	
	void HandleOnRoundBegins (int newInt){
		Debug.Log("Round Begin Event");
	}
	
	void HandleOnGameEnds (CharacterInfoUFE winner, CharacterInfoUFE loser){
		Debug.Log("Game End Event");
	}
	
	void HandleOnGameBegin (CharacterInfoUFE player1, CharacterInfoUFE player2, StageOptions stage){
		Debug.Log("Game Begin Event");
	}
}

/*
 * Drives the fight HUD from UFE events: health and gauge bars, the timer label, round-win sprites
 * and an optional guide overlay that freezes time. Start subscribes six handlers and caches each
 * player's starting life as the denominator for health ratios, and OnDestroy removes the same
 * handlers. A player-1 game win raises the stored best score and advances a win counter kept in
 * PlayerPrefs. Depending on that counter, it either reloads through the menu or shows the win
 * label and menu button. A player-2 win passes to NGameMenu.OnLost and clears the counter.
 */
using UnityEngine;

public class GUICtrl : MonoBehaviour {
	// health
	public UISlider p1HPBar;
	public UISlider p1GaugeBar;
	public UISprite p1win1Txtr;
	public UISprite p1win2Txtr;
	public GameObject buttons;
	
	//controls
	public UISprite guide;
	public bool showGuide = false;
	public GameObject boosterButton;
	public UISlider p2HPBar;
	public UISlider p2GaugeBar;
	public UISprite p2win1Txtr;
	public UISprite p2win2Txtr;
	public UILabel tmr;
	private int bestScore;

	// privates
	private CharacterInfoUFE player1;
	private float player1TotalLife;
	private CharacterInfoUFE player2;
	private float player2TotalLife;
	bool guideShowed = false;
	
	public GameObject WinLabel;
	public GameObject MenuButton;
	public GameObject PuaceCounteiner;
	void Start () {
		WinLabel.SetActive (false);
		UFE.OnGameBegin					+= new UFE.GameBeginHandler(this.OnGameBegin);
		UFE.OnRoundBegins				+= new UFE.IntHandler(this.OnRoundBegins);
		UFE.OnRoundEnds					+= new UFE.GameEndsHandler(this.OnRoundEnds);
		UFE.OnGameEnds					+= new UFE.GameEndsHandler(this.OnGameEnds);
		UFE.OnTimer						+= new UFE.TimerHandler(this.OnTimer);
		UFE.OnLifePointsChange			+= new UFE.MeterHandler(this.OnLifePointsChange);
		
		player1 = UFE.config.player1Character;
		player2 = UFE.config.player2Character;
		// Read once here. OnLifePointsChange divides current life by it, so 50 of 200 gives a bar
		// value of 0.25.
		player1TotalLife = player1.lifePoints;
		player2TotalLife = player2.lifePoints;
		
		if(PlayerPrefs.HasKey("Best Score")) {
			bestScore = PlayerPrefs.GetInt("Best Score");
		} else {
			bestScore = 0;
		}
		buttons.SetActive(true);
		if (showGuide) {
			ShowGuide();
		}
	}

	void OnDestroy () {
		UFE.OnGameBegin					-= new UFE.GameBeginHandler(this.OnGameBegin);
		UFE.OnRoundBegins				-= new UFE.IntHandler(this.OnRoundBegins);
		UFE.OnRoundEnds					-= new UFE.GameEndsHandler(this.OnRoundEnds);
		UFE.OnGameEnds					-= new UFE.GameEndsHandler(this.OnGameEnds);
		UFE.OnTimer						-= new UFE.TimerHandler(this.OnTimer);
		UFE.OnLifePointsChange			-= new UFE.MeterHandler(this.OnLifePointsChange);
	}

	void Update () {
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause) {
			PuaceCounteiner.SetActive(true);
		}
		// While Q is held, player 2's current life is forced to 10 on every frame.
		if (Input.GetKey (KeyCode.Q)) {
			UFE.config.player2Character.currentLifePoints = 10f;
			
		}
		// While E is held, the counter is set to 6. The next player-1 win then finds 6, which is
		// not above 6, and stores 7 and reloads. The win after that ends the run.
		if (Input.GetKey (KeyCode.E)) {
			PlayerPrefs.SetInt("Govno", 6);
			
		}
		
		UpdateGaugeBars();
		
		// Update keeps running while timeScale is 0, so any key press can still dismiss the guide
		// that ShowGuide froze.
		if(guideShowed && Input.anyKeyDown) {
			HideGuide();
		}
	}	
	
	void FixedUpdate(){}
		
	/// <summary>
	/// Shows the time rounded to a whole number, so 12.6 shows as 13. With no label assigned, it
	/// only logs.
	/// </summary>
	private void OnTimer(float timer){
		if(tmr){
			tmr.text = Mathf.RoundToInt(timer).ToString();
		} else {
			Debug.Log ("Timer Label is "+tmr);
		}
	}
	
	/// <summary>
	/// Only the first win sprite of the round winner is enabled. The second win sprites are never
	/// touched in this class, and a winner that matches neither character changes nothing.
	/// </summary>
	void OnRoundEnds(CharacterInfoUFE winner, CharacterInfoUFE loser) {
		if(winner == UFE.config.player1Character){    
			if(p1win1Txtr && p1win1Txtr.enabled == false) {
				p1win1Txtr.enabled = true;
			}
		}
		if(winner == UFE.config.player2Character){    
			if(p2win1Txtr && p2win1Txtr.enabled == false) {
				p2win1Txtr.enabled = true;
			}
		}
	}
	
	void OnGameEnds(CharacterInfoUFE winner, CharacterInfoUFE loser ){		
		
		// The winner is compared by reference against the configured character objects.
		if(winner == UFE.config.player1Character){
			bestScore = bestScore + 1;
			
			PlayerPrefs.SetInt("Best Score", bestScore++);
			// The key counts player-1 game wins in a row. Starting with no key, wins one to seven
			// store 1 to 7 and reload the menu. The eighth win finds 7, which is above 6, and
			// shows the win screen, hides the pause button and deletes the key.
			if(PlayerPrefs.HasKey("Govno")){
				if(PlayerPrefs.GetInt("Govno") > 6)
				{
					PlayerPrefs.SetInt("Govno", 0);
					this.MenuButton.SetActive(true);
					WinLabel.SetActive(true);
					NGameMenu.Instance.pauseButton.SetActive(false);
					PlayerPrefs.DeleteKey("Govno");
					PlayerPrefs.Save();
				}
				else
				{
					PlayerPrefs.SetInt("Govno", PlayerPrefs.GetInt("Govno") + 1);
					PlayerPrefs.SetInt("skipmenu", 1);
					CustomLevelLoader.LoadLevel(2);
					Application.LoadLevel("menu");
				}
			}
			else
			{
				PlayerPrefs.SetInt("Govno", 1);
				PlayerPrefs.SetInt("skipmenu", 1);
				CustomLevelLoader.LoadLevel(2);
				Application.LoadLevel("menu");
			}
			// The reload branches have not saved yet, so this flushes their counter and the best
			// score to disk.
			PlayerPrefs.Save();
			
			Debug.Log ("ololo you win"+ PlayerPrefs.GetInt("Govno"));
		}
		// A player-2 win deletes the counter, so the next player-1 win starts again at 1.
		if(winner == UFE.config.player2Character){
			NGameMenu.Instance.OnLost();
			
			PlayerPrefs.DeleteKey("Govno");
			PlayerPrefs.Save();
		}
	}
		
	/// <summary>
	/// A time scale of 0 halts everything scaled by time until HideGuide restores 1.
	/// </summary>
	void ShowGuide(){
		guideShowed = true;
		guide.gameObject.SetActive(true);
		Time.timeScale = 0f;
	}
	
	void HideGuide(){
		guideShowed = false;
		guide.gameObject.SetActive(false);
		Time.timeScale = 1f;
	}
		
	/// <summary>
	/// Ignores its arguments and recomputes both bars from current life. This is why InitGUI can
	/// call it with 0 and null.
	/// </summary>
	private void OnLifePointsChange(float newFloat, CharacterInfoUFE player){
		p1HPBar.value = UFE.config.player1Character.currentLifePoints/player1TotalLife;
		p2HPBar.value = UFE.config.player2Character.currentLifePoints/player2TotalLife;
	}
		
	/// <summary>
	/// Called every frame from Update. Each gauge uses that character's own maximum, so 30 of 100
	/// gives 0.3. A bar that is not assigned is skipped.
	/// </summary>
	private void UpdateGaugeBars(){
		if(p1GaugeBar) p1GaugeBar.value = UFE.config.player1Character.currentGaugePoints/UFE.config.player1Character.maxGaugePoints;
		if(p2GaugeBar) p2GaugeBar.value = UFE.config.player2Character.currentGaugePoints/UFE.config.player2Character.maxGaugePoints;
	}	
			
	void OnRoundBegins (int newInt){
		InitGUI();
	}
	
	void OnGameBegin(CharacterInfoUFE player1, CharacterInfoUFE player2, StageOptions stage) {
		InitGUI();
	}	

	/// <summary>
	/// Resets the HUD at game and round start to the configured round time and to the current life
	/// ratios.
	/// </summary>
	private void InitGUI(){
		OnTimer(UFE.config.roundOptions.timer);
		OnLifePointsChange(0, null);
	}
}

/*
 * Tests menu-scene scripts, each built on its own: the best-score label, the fighter and stage
 * selector from Scenes.BuildMenu(fighters, stages), the language list, the skip-menu flag, the
 * ad-driven fight pause and the disconnect notice. They share state only through the PlayerPrefs
 * keys "Best Score", "Govno" and "skipmenu", Application's level fields and the static ad events,
 * which SceneTest resets before every test. FightWithAds activates an NGameMenu together with a
 * PodpisVMenu and sets the level name before the first frame, so the scripts see that level when
 * they start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// A value of -1 leaves the key unset, and the label is then expected to show "0".
	/// </summary>
	[Theory]
	[InlineData(-1, "0")]
	[InlineData(7, "7")]
	public void BestScoreLabelShowsTheSavedScore (int saved, string shown) {
		if (saved >= 0) PlayerPrefs.SetInt("Best Score", saved);
		UILabel label = Script<UILabel>();
		label.gameObject.AddComponent<BScore>();
		label.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal(shown, label.text);
	}

	/// <summary>
	/// Passes only when the preview at index is active and it is the only active one.
	/// </summary>
	static void AssertShown (GameObject[] previews, int index) {
		Assert.True(previews[index].activeSelf);
		Assert.Single(previews, p => p.activeSelf);
	}

	/// <summary>
	/// After the first frame, fighter 0 and stage 0 are shown. Fighter previews carry no
	/// HitBoxesScript and use the selector's animator controller.
	/// </summary>
	[Fact]
	public void SelectorCyclesFightersAndStagesIntoTheConfig () {
		Scenes.Menu m = Scenes.BuildMenu(3, 2);
		Frames(1);
		GlobalInfo config = m.selector.globalInf;
		GameObject[] fighters = Field<GameObject[]>(m.selector, "charInsts");
		GameObject[] stages = Field<GameObject[]>(m.selector, "locInsts");
		AssertShown(fighters, 0);
		AssertShown(stages, 0);
		Assert.Null(fighters[0].GetComponent<HitBoxesScript>());
		Assert.Same(m.selector.anCtrlr, fighters[0].GetComponent<Animator>().runtimeAnimatorController);
		Assert.True(m.selector.allButtons.activeSelf);

		// After OnCharButton, NextBotton moves player 1 to fighter 1 and leaves player 2 on
		// fighter 0. After OnLocButton, the same call moves the stage and leaves the fighters
		// alone.
		m.selector.OnCharButton();
		Assert.True(m.selector.nextButton.gameObject.activeSelf);
		m.selector.NextBotton();
		AssertShown(fighters, 1);
		Assert.Same(config.characters[1], config.p1CharStorage);
		Assert.Same(config.characters[0], config.p2CharStorage);
		Assert.Same(config.stages[0], config.selectedStage);

		m.selector.OnLocButton();
		m.selector.NextBotton();
		AssertShown(stages, 1);
		Assert.Same(config.stages[1], config.selectedStage);
		AssertShown(fighters, 1);
		// Four sounds are expected for the four selector calls above.
		Assert.Equal(4, m.audio.played.Count);
	}

	/// <summary>
	/// With 3 fighters, one PreviousBotton from 0 wraps to 2, and three NextBotton calls come back
	/// round to 0. Negative clicks run only the second loop and positive ones only the first.
	/// </summary>
	[Theory]
	[InlineData(-1, 2)]
	[InlineData(3, 0)]
	public void SelectorWrapsAround (int clicks, int shown) {
		Scenes.Menu m = Scenes.BuildMenu(3, 2);
		m.selector.OnCharButton();
		for (int i = 0; i < clicks; i++) m.selector.NextBotton();
		for (int i = 0; i > clicks; i--) m.selector.PreviousBotton();
		AssertShown(Field<GameObject[]>(m.selector, "charInsts"), shown);
		Assert.Same(m.selector.globalInf.characters[shown], m.selector.globalInf.p1CharStorage);
	}

	/// <summary>
	/// With 2 fighters and no streak, player 2 gets fighter 1. With 3 fighters, streaks of 2 and 4
	/// give fighters 2 and 1, which both match streak mod 3.
	/// </summary>
	[Theory]
	[InlineData(2, -1, 1)]
	[InlineData(3, 2, 2)]
	[InlineData(3, 4, 1)]
	public void PlayerTwoIsTheOtherFighterOrTheStreaksOne (int fighters, int streak, int opponent) {
		if (streak >= 0) PlayerPrefs.SetInt("Govno", streak);
		Scenes.Menu m = Scenes.BuildMenu(fighters, 2);
		Assert.Same(m.selector.globalInf.characters[opponent], m.selector.globalInf.p2CharStorage);
	}

	/// <summary>
	/// A button is hidden when its list has one entry: one fighter hides the character button, and
	/// one stage hides the stage button.
	/// </summary>
	[Theory]
	[InlineData(1, 2, false, true)]
	[InlineData(2, 1, true, false)]
	public void ButtonWithASingleOptionIsHidden (int fighters, int stages, bool charShown, bool locShown) {
		Scenes.Menu m = Scenes.BuildMenu(fighters, stages);
		Assert.Equal(charShown, m.selector.charButton.gameObject.activeSelf);
		Assert.Equal(locShown, m.selector.locButton.gameObject.activeSelf);
	}

	[Fact]
	public void SelectorButtonsHideOutsideTheMainMenu () {
		Scenes.Menu m = Scenes.BuildMenu();
		Frames(1);
		// Setting the state to value 1 and running a frame hides every selector button.
		NMenu.Instance.State = (NMenu.MenuState)1;
		Frames(1);
		Assert.False(m.selector.allButtons.activeSelf);
	}

	/// <summary>
	/// The list is filled with the known languages and shows the current one, and choosing an item
	/// writes it back to Localization.language.
	/// </summary>
	[Fact]
	public void LanguageListPicksTheLanguage () {
		Localization.language = "English";
		UIPopupList list = Script<LanguageSelection>().GetComponent<UIPopupList>();
		list.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal(new[] { "English", "Russian" }, list.items);
		Assert.Equal("English", list.value);
		list.value = "Russian";
		Assert.Equal("Russian", Localization.language);
	}

	/// <summary>
	/// With knownLanguages null, the list keeps its own item and has no value, and the finally puts
	/// the static array back for later tests.
	/// </summary>
	[Fact]
	public void LanguageListIsLeftAsItIsWithNoKnownLanguages () {
		string[] known = Localization.knownLanguages;
		Localization.knownLanguages = null;
		try {
			UIPopupList list = Script<LanguageSelection>().GetComponent<UIPopupList>();
			list.items.Add("Klingon");
			list.gameObject.SetActive(true);
			Assert.Equal(new[] { "Klingon" }, list.items);
			Assert.Null(list.value);
		} finally {
			Localization.knownLanguages = known;
		}
	}

	SkipMenu Skip () {
		SkipMenu skip = Script<SkipMenu>();
		// The plane is assigned before activation so the script already has it when it wakes.
		skip.plane = Scenes.Inactive();
		skip.gameObject.SetActive(true);
		Frames(1);
		return skip;
	}

	[Fact]
	public void SkipFlagLoadsTheLevelsOnce () {
		// A flag of 1 hides the plane, loads Levels and resets the flag to 0, so the load happens
		// once.
		PlayerPrefs.SetInt("skipmenu", 1);
		SkipMenu skip = Skip();
		Assert.False(skip.plane.activeSelf);
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("skipmenu"));
	}

	/// <summary>
	/// An unset key leaves the plane shown and a stored 0 leaves it inactive, and neither case
	/// loads a level.
	/// </summary>
	[Theory]
	[InlineData(-1, true)]
	[InlineData(0, false)]
	public void WithoutTheFlagNoLevelIsLoaded (int flag, bool planeShown) {
		if (flag >= 0) PlayerPrefs.SetInt("skipmenu", flag);
		Assert.Equal(planeShown, Skip().plane.activeSelf);
		Assert.Null(Application.loadedLevelName);
	}

	NGameMenu FightWithAds (string level) {
		NGameMenu menu = Script<NGameMenu>();
		Scenes.Activate(menu.gameObject, Script<PodpisVMenu>().gameObject);
		Application.loadedLevelName = level;
		Frames(1);
		return menu;
	}

	/// <summary>
	/// An interstitial impression pauses the fight menu and sets Glob's paused flag, and Finished
	/// clears that flag. After a pause-button click, a cross click leaves the menu in Pause.
	/// </summary>
	[Fact]
	public void AdsPauseTheFight () {
		NGameMenu menu = FightWithAds("FNgame");
		AMEvents.Ad.Interstitial.Impression();
		Assert.Equal(NGameMenu.NGameMenuState.Pause, menu.State);
		Assert.True(Glob.instanse.paused);
		AMEvents.Ad.Interstitial.Finished();
		Assert.False(Glob.instanse.paused);
		menu.OnPauseButton_Click();
		AMEvents.Ad.CrossClicked();
		Assert.Equal(NGameMenu.NGameMenuState.Pause, menu.State);
	}

	/// <summary>
	/// Calling Plus again after activation still leaves exactly one handler on each ad event.
	/// </summary>
	[Fact]
	public void SecondPlusSubscribesNothingMore () {
		FightWithAds("FNgame");
		Glob.instanse.Plus();
		Assert.Single(AMEvents.Ad.CrossClicked.GetInvocationList());
		Assert.Single(AMEvents.Ad.Interstitial.Impression.GetInvocationList());
		Assert.Single(AMEvents.Ad.Interstitial.Finished.GetInvocationList());
	}

	/// <summary>
	/// Ad events do not pause the fight in the menu level, or when timeScale is already 0.
	/// </summary>
	[Theory]
	[InlineData("menu", 1f)]
	[InlineData("FNgame", 0f)]
	public void NoPauseOutsideTheFightOrWhenStopped (string level, float timeScale) {
		NGameMenu menu = FightWithAds(level);
		Time.timeScale = timeScale;
		AMEvents.Ad.Interstitial.Impression();
		AMEvents.Ad.CrossClicked();
		Assert.Equal(NGameMenu.NGameMenuState.Fight, menu.State);
	}

	/// <summary>
	/// Close is expected to raise the interstitial impression once and deactivate the notice, and
	/// the handler set here records each call.
	/// </summary>
	[Fact]
	public void ClosingTheDisconnectNoticeAsksForAnAd () {
		Disconnect notice = Script<Disconnect>();
		notice.gameObject.SetActive(true);
		List<string> ads = new List<string>();
		AMEvents.Ad.Interstitial.Impression = () => ads.Add("shown");
		notice.Close();
		Assert.Single(ads);
		Assert.False(notice.gameObject.activeSelf);
	}
}

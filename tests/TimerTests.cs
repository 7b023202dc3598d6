/*
 * Tests the delayed level loads: with 0.1 s frames, TimeR loads FNgame between frames 23 and 25,
 * and LoadKOS loads level 2 between frames 9 and 11.
 */
using UnityEngine;
using Xunit;

public class TimerTests : SceneTest {
	[Fact]
	public void TimeRLoadsTheFightAfterTwoAndAHalfSeconds () {
		Script<TimeR>().gameObject.SetActive(true);
		Frames(23);
		Assert.Null(Application.loadedLevelName);
		Frames(2);
		Assert.Equal("FNgame", Application.loadedLevelName);
	}

	[Fact]
	public void LoadKOSLoadsLevelTwoAfterOneSecond () {
		Script<LoadKOS>().gameObject.SetActive(true);
		Frames(9);
		Assert.Equal(0, Application.loadedLevel);
		Frames(2);
		Assert.Equal(2, Application.loadedLevel);
	}
}

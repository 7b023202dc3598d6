/*
 * Tests single scripts built with Script<T> or Scenes.Widget: fighter stat getters, the
 * CustomReflection lookups, the level strip's drag and scaling, the tutorial arrows and joystick,
 * the tutorial-end switch, and the sprite cooldown overlay. Each test sets the public fields a
 * script reads before activating it, then steps frames. It checks transforms, animator triggers,
 * active flags or the pixels of the texture GUI drew. Strip and QuarterLeft build shared setups: a
 * three-item strip with the mouse held at x 500, and a cooldown that has run for four
 * quarter-second frames.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest {

	[Fact]
	public void FighterStatsArePointsTimesTheirStep () {
		// Default points give health and power of 1 and speed of 0.5, and power 10 gives 2.
		CharacterScript stats = Script<CharacterScript>();
		Assert.Equal(1f, stats.GetHealth(), 5);
		Assert.Equal(1f, stats.GetPower(), 5);
		Assert.Equal(0.5f, stats.GetSpeed(), 5);
		stats.Power = 10f;
		Assert.Equal(2f, stats.GetPower(), 5);
	}

	[Fact]
	public void ReflectionFindsClassesAndMembersInAnyAssembly () {
		Type found;
		// Names resolve without an assembly being given: a type of this program, a UnityEngine
		// type by full name, and a nested type using .NET's '+' separator.
		Assert.True(CustomReflection.IsClassExist("GUICtrl", out found));
		Assert.Same(typeof(GUICtrl), found);
		Assert.True(CustomReflection.IsClassExist("UnityEngine.Vector3"));
		Assert.Same(typeof(InputInterface.TrickBool), CustomReflection.SearchClass("InputInterface+TrickBool"));
		Assert.NotNull(CustomReflection.GetMethodLikeJesus(typeof(Selector), "NextBotton", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null));
		Assert.NotNull(CustomReflection.GetPropertyLikeJesus(typeof(Selector), "ActiveSelection"));
		Assert.NotNull(CustomReflection.GetFieldLikeJesus(typeof(GUICtrl), "showGuide"));
	}

	[Fact]
	public void ReflectionGivesFalseAndNullForUnknownNames () {
		Type found;
		// An unknown class gives false with a null out value, and the search and field lookups
		// give null.
		Assert.False(CustomReflection.IsClassExist("NoSuchClass", out found));
		Assert.Null(found);
		Assert.False(CustomReflection.IsClassExist("NoSuchClass"));
		Assert.Null(CustomReflection.SearchClass("NoSuchClass"));
		Assert.Null(CustomReflection.GetFieldLikeJesus(typeof(GUICtrl), "noSuchField"));
	}

	// The strip sits under a root scaled to 0.002, as NGUI's root is.
	LevelsScrolBar Strip (float min) {
		LevelsScrolBar strip = Script<LevelsScrolBar>();
		strip.transform.localScale = Vector3.one * 0.002f;
		strip.sense = 5f;
		strip.min = min;
		strip.current = new List<UITexture>();
		for (int i = 0; i < 3; i++) {
			UITexture item = Scenes.Widget<UITexture>();
			item.transform.parent = strip.transform;
			strip.current.Add(item);
		}
		strip.gameObject.SetActive(true);
		// The press at x 500 in this frame sets the start point that later mouse positions are
		// measured from.
		Input.mousePosition = new Vector3(500f, 0f, 0f);
		Input.PressMouse(0);
		Frames(1);
		return strip;
	}

	[Fact]
	public void StripScrollsWithTheMouseAndEnlargesTheCentreItem () {
		LevelsScrolBar strip = Strip(0f);
		// Items sit 600 apart around the centre one. The centre item has scale 1 and its
		// neighbours 0.75.
		Assert.Equal(-600f, strip.current[0].cachedTransform.localPosition.x);
		Assert.Equal(0f, strip.current[1].cachedTransform.localPosition.x);
		Assert.Equal(0.75f, strip.current[0].transform.localScale.x);
		Assert.Equal(1f, strip.current[1].transform.localScale.x);
		Input.mousePosition = new Vector3(260f, 0f, 0f);
		Frames(1);
		// A 240 px drag left moves the strip by -240 * sense / 720 world units, about -1.667, and
		// the enlarged item moves on to item 2.
		Assert.Equal(-240f * 5f / 720f, strip.transform.position.x, 4);
		Assert.Equal(0.75f, strip.current[1].transform.localScale.x);
		Assert.Equal(1f, strip.current[2].transform.localScale.x);
	}

	/// <summary>
	/// Huge drags are clamped: a left drag stops at -5 with min 0 and at -2 with min -2, and a
	/// right drag stops at 0.
	/// </summary>
	[Theory]
	[InlineData(0f, -100000f, -5f)]
	[InlineData(-2f, -100000f, -2f)]
	[InlineData(0f, 100000f, 0f)]
	public void StripStaysWithinItsBounds (float min, float drag, float x) {
		LevelsScrolBar strip = Strip(min);
		Input.mousePosition = new Vector3(500f + drag, 0f, 0f);
		Frames(1);
		Assert.Equal(x, strip.transform.position.x);
	}

	[Fact]
	public void TutorialArrowsAndJoystickFollowTheSteps () {
		Jousteck joystick = Script<Jousteck>();
		joystick.gameObject.AddComponent<Animator>();
		joystick.particles = new GameObject();
		joystick.firststrelkaaninamator = Scenes.Widget<Animator>();
		joystick.gameObject.SetActive(true);
		Frames(5);
		// After five frames some object other than particles sits at (-5, 0.5). The animator gets
		// its "go" trigger only after three more frames.
		Assert.Contains(Engine.scene, o => o != joystick.particles && o.transform.position.x == -5f && o.transform.position.y == 0.5f);
		List<string> triggers = joystick.GetComponent<Animator>().triggers;
		Assert.Empty(triggers);
		Frames(3);
		Assert.Contains("go", triggers);
		// NextButton on Jousteck triggers "gonext" on the first arrow's animator.
		joystick.NextButton();
		Assert.Equal(new[] { "gonext" }, joystick.firststrelkaaninamator.triggers);

		NextStrelka next = Scenes.Widget<NextStrelka>();
		next.buttonAnimator = Scenes.Widget<Animator>();
		next.Joysticklol = new GameObject();
		next.curButton = 3;
		// At step 3 NextStrelka triggers "gonext". At step 4 it destroys Joysticklol, which
		// Unity's bool conversion then reports as false, and adds no trigger.
		next.NextButton();
		Assert.Equal(new[] { "gonext" }, next.buttonAnimator.triggers);
		next.curButton = 4;
		next.NextButton();
		Assert.False(next.Joysticklol);
		Assert.Single(next.buttonAnimator.triggers);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void ArrowShowsThreeSecondsInTheFirstLevelOnly (int level, bool shown) {
		Application.loadedLevel = level;
		Strelka arrow = Script<Strelka>();
		Light light = Scenes.Widget<Light>();
		light.transform.parent = arrow.transform;
		arrow.gameObject.SetActive(true);
		// With 0.1 s frames, 29 frames are 2.9 s: the arrow is still on in level 1 and already off
		// in level 2. By 3.2 s it is off in both levels.
		Frames(29);
		Assert.Equal(shown, arrow.gameObject.activeSelf);
		Frames(3);
		Assert.False(arrow.gameObject.activeSelf);
		// OffLight and OnLight switch the child light off and on.
		arrow.OffLight();
		Assert.False(light.enabled);
		arrow.OnLight();
		Assert.True(light.enabled);
	}

	[Fact]
	public void TutorialEndEnablesTheAbilitiesAndJoystick () {
		Mac2000 end = Script<Mac2000>();
		end.abilitys = new[] { Scenes.Inactive(), Scenes.Inactive() };
		end.js = Scenes.Widget<Joystick>();
		end.js.enabled = false;
		end.gameObject.SetActive(true);
		// Its first frame activates every ability, enables the joystick, and destroys its own
		// object.
		Frames(1);
		Assert.All(end.abilitys, a => Assert.True(a.activeSelf));
		Assert.True(end.js.enabled);
		Assert.False(end.gameObject);
	}

	// Frames of a quarter second over the first, one-second cooldown, until a quarter is left.
	SpriteCooldown QuarterLeft () {
		SpriteCooldown cooldown = Script<SpriteCooldown>();
		cooldown.cooldownColor = new Color(1f, 0f, 0f, 1f);
		cooldown.gameObject.SetActive(true);
		Frames(4, 0.25f);
		return cooldown;
	}

	[Fact]
	public void CooldownErasesTheOverlayInAngleOrderThenRestarts () {
		SpriteCooldown cooldown = QuarterLeft();
		// The single drawn texture is the 51-pixel overlay. GetPixels starts at the bottom row, so
		// 25*51+50 is the middle of the right edge, 0*51+25 the middle of the bottom edge, and
		// 25*51+0 the middle of the left edge.
		Texture2D overlay = (Texture2D)Assert.Single(GUI.drawn);
		Assert.Equal(51, overlay.width);
		Assert.Equal(0.25f, cooldown.cooldownPercentLeft);
		Color[] pixels = overlay.GetPixels();
		// With a quarter left, the right and bottom points are cleared, the left point stays
		// opaque, and kept pixels carry the red cooldownColor.
		Assert.Equal(0f, pixels[25 * 51 + 50].a);
		Assert.Equal(0f, pixels[0 * 51 + 25].a);
		Assert.Equal(1f, pixels[25 * 51 + 0].a);
		Assert.Equal(1f, pixels[40 * 51 + 0].r);

		// Two more quarter-second frames restart the cooldown with 3 s left, and the cleared pixel
		// is opaque again.
		Frames(2, 0.25f);
		Assert.Equal(3f, cooldown.cooldownTimeLeft);
		Assert.Equal(1f, overlay.GetPixels()[25 * 51 + 50].a);
	}

	[Fact]
	public void CooldownIgnoresAZeroTimeAndStartsANewOneAfresh () {
		SpriteCooldown cooldown = QuarterLeft();
		// StartCooldown(0) changes nothing: a quarter and 0.25 s remain, and the overlay is
		// unchanged.
		cooldown.StartCooldown(0f);
		Assert.Equal(0.25f, cooldown.cooldownPercentLeft);
		Assert.Equal(0.25f, cooldown.cooldownTimeLeft);
		Assert.Equal(0f, ((Texture2D)GUI.drawn[0]).GetPixels()[25 * 51 + 50].a);
		// StartCooldown(2) starts again from full, so after one frame the percent is 1 and the
		// right-edge pixel is opaque.
		cooldown.StartCooldown(2f);
		Frames(1, 0.25f);
		Assert.Equal(1f, cooldown.cooldownPercentLeft);
		Assert.Equal(1f, ((Texture2D)GUI.drawn[0]).GetPixels()[25 * 51 + 50].a);
	}
}

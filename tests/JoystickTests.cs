/*
 * Tests the touch joystick by setting touches or the mouse, running a frame, and then reading hor,
 * vert and the textures GUI drew in that frame. The constructor activates an NGameMenu beside the
 * joystick so a paused menu can be tested, and each texture is its own 1x1 object that GUI.drawn
 * can be searched for. DragAt30Degrees begins a single touch at (x, 100) and then moves it
 * distance along a 30-degree line.
 */
using UnityEngine;
using Xunit;

// The screen is 1280 x 720, so the knob's radius is 45.
public class JoystickTests : SceneTest {
	NGameMenu menu;
	Joystick stick;

	public JoystickTests () {
		menu = Script<NGameMenu>();
		stick = Script<Joystick>();
		stick.backgroundTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		stick.foregroundTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		stick.fireButtonTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		Scenes.Activate(menu.gameObject, stick.gameObject);
	}

	void Touch (float x, float y, TouchPhase phase) {
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(x, y), phase = phase } };
		Frames(1);
	}

	void DragAt30Degrees (float x, float distance) {
		Touch(x, 100f, TouchPhase.Began);
		// For a distance of 45 the finger ends at (x + 38.97, 122.5).
		Touch(x + distance * Mathf.Cos(30f * Mathf.Deg2Rad), 100f + distance * Mathf.Sin(30f * Mathf.Deg2Rad), TouchPhase.Moved);
	}

	/// <summary>
	/// Distances of 45 and 135 give the same hor and vert, so a drag past the radius moves the
	/// stick no further.
	/// </summary>
	[Theory]
	[InlineData(45f)]
	[InlineData(135f)]
	public void DragInTheLeftHalfMovesTheStickUpToItsRadius (float distance) {
		DragAt30Degrees(100f, distance);
		Assert.Equal(1f, stick.hor, 3);
		Assert.Equal(0.71f, stick.vert, 2);
		Assert.Contains(stick.backgroundTexture, GUI.drawn);
		Assert.Contains(stick.foregroundTexture, GUI.drawn);
		Assert.Contains(stick.fireButtonTexture, GUI.drawn);
		Rect fire = Field<Rect>(stick, "fireButtonArea");
		// The fire area starts at 960 (3/4 of 1280) and 360 (half of 720), and it is 90 wide,
		// twice the radius.
		Assert.Equal(new[] { 960f, 360f, 90f, 90f }, new[] { fire.x, fire.y, fire.width, fire.height });

		Input.touches = new Touch[0];
		Frames(1);
		Assert.Equal(0f, stick.hor);
		Assert.Equal(0f, stick.vert);
		Assert.DoesNotContain(stick.backgroundTexture, GUI.drawn);
	}

	/// <summary>
	/// x 1000 lies right of 640, the middle of the screen, and is ignored. x 100 is in the left
	/// half but is ignored while paused, and the fire button is not drawn then.
	/// </summary>
	[Theory]
	[InlineData(1000f, false)]
	[InlineData(100f, true)]
	public void TouchInTheRightHalfOrOutsideTheFightIsIgnored (float x, bool paused) {
		if (paused) menu.OnPauseButton_Click();
		DragAt30Degrees(x, 45f);
		Assert.Equal(0f, stick.hor);
		Assert.Equal(0f, stick.vert);
		Assert.Equal(!paused, GUI.drawn.Contains(stick.fireButtonTexture));
	}

	/// <summary>
	/// In the editor, holding the left mouse button acts as a touch: a 45 px drag right gives hor
	/// 1, and releasing the button returns it to 0.
	/// </summary>
	[Fact]
	public void MouseDragMovesTheStickInTheEditor () {
		Application.isEditor = true;
		Input.mousePosition = new Vector3(100f, 100f, 0f);
		Input.PressMouse(0);
		Frames(1);
		Input.mousePosition = new Vector3(145f, 100f, 0f);
		Frames(1);
		Assert.Equal(1f, stick.hor, 3);
		Input.mouseButtons.Clear();
		Frames(1);
		Assert.Equal(0f, stick.hor);
	}
}

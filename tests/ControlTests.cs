/*
 * Builds single objects by hand in an empty scene, then checks the control scripts through the
 * test Input and Engine frames: the whale's gravity and key movement, a body that moves and turns
 * toward the pressed mouse, and the joysticks' pointer handling. The joysticks get pointer events
 * directly, with no scene or GameManager involved. Keys, axes and the mouse are released by
 * Game.StartEmpty, so one test's held input does not leak into the next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ControlTests
{
    static Camera NewCamera() => new GameObject("Camera").AddComponent<Camera>();

    /// <summary>
    /// The background is 200 square and centred at (200, 200), so its edge lies 100 from the
    /// centre: a press at (300, 200) is full right. One frame runs so that the joystick's setup
    /// happens before the test touches it; the floating one is hidden by then.
    /// </summary>
    static T NewJoystick<T>(JoystickMode mode = JoystickMode.AllAxis) where T : Joystick
    {
        var background = new GameObject("Background", typeof(RectTransform));
        background.transform.position = new Vector3(200, 200);
        ((RectTransform)background.transform).sizeDelta = new Vector2(200, 200);
        var handle = new GameObject("Handle", typeof(RectTransform));
        handle.transform.parent = background.transform;
        var joystick = background.AddComponent<T>();
        joystick.background = (RectTransform)background.transform;
        joystick.handle = (RectTransform)handle.transform;
        joystick.joystickMode = mode;
        Engine.Frame(1f / 60);
        return joystick;
    }

    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void WhaleControlRunsByTouchAndMouseInAutoModeAndByKeysWithinLimitsInManualMode()
    {
        Game.StartEmpty();
        var whale = new GameObject("Whale");
        var body = whale.AddComponent<Rigidbody2D>();
        whale.AddComponent<Animator>();
        var control = whale.AddComponent<WhaleControl>();
        control.speed = 0.1f;
        control.autoMode = true;
        control.mainCamera = NewCamera();
        Engine.Frame(1f / 60);

        // In auto mode a held mouse gives gravity -3, a release gives 3, and a touch that has just
        // begun gives 0.
        Input.SetMouseButton(0, true);
        Engine.Frame(1f / 60);
        Assert.Equal(-3, body.gravityScale);
        Input.SetMouseButton(0, false);
        Engine.Frame(1f / 60);
        Assert.Equal(3, body.gravityScale);
        Input.SetTouches(new Touch(), new Touch { phase = TouchPhase.Began });
        Engine.Frame(1f / 60);
        Assert.Equal(0, body.gravityScale);
        Input.SetTouches();
        // Four frames have run since speed was set to 0.1, so x is 0.4, or 0.1 a frame.
        Assert.Equal(0.4f, whale.transform.position.x, 3);

        control.autoMode = false;
        // A static body takes no gravity, so in manual mode only the keys move the whale.
        body.bodyType = RigidbodyType2D.Static;
        whale.transform.position = Vector3.zero;
        Input.SetKey(KeyCode.D, true);
        Input.SetKey(KeyCode.W, true);
        Engine.Run(2);
        // Two seconds of D give x = 12, or 6 a second, while W leaves y near 5.25 and three
        // seconds of S bring it to about -4.65.
        Assert.Equal(12f, whale.transform.position.x, 3);
        Assert.InRange(whale.transform.position.y, 5.2f, 5.3f);
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.S, true);
        Engine.Run(3);
        Assert.InRange(whale.transform.position.y, -4.7f, -4.6f);
        Input.SetKey(KeyCode.D, false);
        Input.SetKey(KeyCode.S, false);
    }

    [Fact]
    public void MoveTowardsTouchAndFaceTouchPosFollowThePressedMouse()
    {
        Game.StartEmpty();
        var camera = NewCamera();
        var shark = new GameObject("Shark");
        var body = shark.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        var animator = shark.AddComponent<Animator>();
        shark.AddComponent<MoveTowardsTouch>().mainCamera = camera;
        var face = shark.AddComponent<FaceTouchPos>();
        face.mainCamera = camera;
        // com becomes the body's centre of mass by the first frame.
        face.com = new Vector2(1, 0);
        face.turnSpeed = 5;
        Engine.Frame(1f / 60);
        Assert.Equal(new Vector2(1, 0), body.centerOfMass);

        // The mouse at the top centre of the screen sends the body straight up, with no sideways
        // speed, and turns it to between 45 and 90 degrees.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height);
        Input.SetMouseButton(0, true);
        Engine.Run(0.5f);
        Assert.True(body.velocity.y > 0);
        Assert.Equal(0, body.velocity.x, 3);
        Assert.InRange(shark.transform.rotation.eulerAngles.z, 45, 90);
        Input.SetMouseButton(0, false);
        Game.Step();
        // One step after release, the animator slows to 0.2.
        Assert.Equal(0.2f, animator.speed);
    }

    [Fact]
    public void Player2DExampleTurnsAndMovesAlongTheJoystick()
    {
        Game.StartEmpty();
        var player = new GameObject("Player").AddComponent<Player2DExample>();
        player.joystick = NewJoystick<FixedJoystick>();

        // A press 100 to the right of the centre is full right, so in 1 s the player moves 8 along
        // x and turns to 270 degrees.
        player.joystick.OnPointerDown(At(300, 200));
        Engine.Run(1);
        Assert.Equal(8, player.transform.position.x, 1);
        Assert.Equal(270, player.transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void TheJoysticksFollowTheFingerFallBackToTheKeyboardAxesAndSnapInSingleAxisModes()
    {
        Game.StartEmpty();
        var floating = NewJoystick<FloatingJoystick>();
        Assert.False(floating.background.gameObject.activeSelf);

        // The floating joystick appears only on a press, and moves its background to the finger.
        floating.OnPointerDown(At(500, 500));
        Assert.True(floating.background.gameObject.activeSelf);
        Assert.Equal(new Vector3(500, 500), floating.background.position);
        // 50 right of the new centre is half of the radius of 100, so Horizontal is 0.5.
        floating.OnDrag(At(550, 500));
        Assert.Equal(0.5f, floating.Horizontal, 3);
        // 300 up is clamped to the radius: the direction is (0, 1) and the handle sits 100 up.
        floating.OnDrag(At(500, 800));
        Assert.Equal(new Vector2(0, 1), floating.Direction);
        Assert.Equal(new Vector2(0, 100), floating.handle.anchoredPosition);
        floating.OnPointerUp(At(500, 800));
        Assert.False(floating.background.gameObject.activeSelf);
        // With no finger held, Horizontal reads the keyboard axis.
        Input.SetAxis("Horizontal", -0.3f);
        Assert.Equal(-0.3f, floating.Horizontal);
        Input.SetAxis("Horizontal", 0);

        var horizontal = NewJoystick<FixedJoystick>(JoystickMode.Horizontal);
        // An offset of (70, 60) snaps to full right in horizontal mode; a drag to the offset (30,
        // 100) gives no direction at all.
        horizontal.OnPointerDown(At(270, 260));
        Assert.Equal(new Vector2(1, 0), horizontal.Direction);
        Assert.Equal(1, horizontal.HorizontalSinglePress);
        horizontal.OnDrag(At(230, 300));
        Assert.Equal(Vector2.zero, horizontal.Direction);
        var vertical = NewJoystick<FixedJoystick>(JoystickMode.Vertical);
        // An offset of (60, -70) snaps to full down in vertical mode.
        vertical.OnPointerDown(At(260, 130));
        Assert.Equal(new Vector2(0, -1), vertical.Direction);
        Assert.Equal(-1, vertical.VerticalSinglePress);
    }
}

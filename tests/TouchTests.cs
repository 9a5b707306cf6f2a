// Scene 0's touch and camera scripts, driven through touches on the stand-in.
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads scene 0 and keeps the orbit script and the main camera's transform.
/// </summary>
public class TouchTests : Play
{
    LeanOrbitCamera orbit;
    Transform camera;

    public TouchTests()
    {
        Load(0);
        orbit = Script<LeanOrbitCamera>();
        camera = Obj("Main Camera").transform;
    }

    static void Drag(float dx, float dy, params int[] ids)
    {
        // Finger id starts at x = 400 + 100 × id, y = 300, so several fingers never coincide. All
        // of them move by dx, dy in the second frame.
        foreach (int id in ids) Touch(id, 400 + 100 * id, 300);
        Frame();
        foreach (int id in ids) Touch(id, 400 + 100 * id + dx, 300 + dy);
        Frame();
    }

    /// <summary>Two fingers around the screen centre, from one gap between them to another.</summary>
    static void Pinch(float fromGap, float toGap)
    {
        // Both fingers sit on the line y = 360, placed symmetrically about x = 640, with one frame
        // for each gap.
        foreach (float gap in new[] { fromGap, toGap })
        {
            Touch(1, 640 - gap / 2, 360);
            Touch(2, 640 + gap / 2, 360);
            Frame();
        }
    }

    [Fact]
    public void OneFingerDragOrbitsTheCameraAtItsDistance()
    {
        Drag(40, -10, 1);
        // A drag of 40 pixels sideways gives a yaw of 10, and a drag of -10 on y gives a pitch of
        // 4.5.
        Assert.Equal(10f, orbit.Yaw, 3);
        Assert.Equal(4.5f, orbit.Pitch, 3);
        Lift(1);
        // The 120 frames let the smoothing settle before the position is checked.
        Frame(120);
        // The camera sits at Distance along z, turned by the negated pitch and by the yaw.
        var expected = Quaternion.Euler(-4.5f, 10f, 0) * new Vector3(0, 0, orbit.Distance);
        Assert.True(Vector3.Distance(expected, camera.position) < 0.1f);
        // The camera faces back toward the centre: 10 plus 180 gives 190.
        Assert.Equal(190f, camera.eulerAngles.y, 1);
    }

    [Fact]
    public void PitchIsHeldBetweenMinus25And90()
    {
        Drag(0, 600, 1);
        // A drag of 600 pixels down stops the pitch at -25, and a drag of 600 up stops it at 90.
        Assert.Equal(-25f, orbit.Pitch);
        Drag(0, -600, 1);
        Assert.Equal(90f, orbit.Pitch);
    }

    [Fact]
    public void ThreeFingerDragPansHidesTheUiOnceAndTheTimerGivesRotationBack()
    {
        Drag(0, 40, 1, 2, 3);
        // Panning up by 40 pixels raises the camera from -10 by 40 times sin 2°, which is about
        // 1.40.
        Assert.Equal(-10f + 40 * (float)System.Math.Sin(2 * Mathf.Deg2Rad), camera.position.y, 2);
        Assert.False(Shown("uiContainer"));
        Drag(0, 40, 1, 2, 3);
        // A second pan leaves the UI hidden rather than showing it again.
        Assert.False(Shown("uiContainer"));
        Lift(1, 2, 3);

        // The timer counts a frame's time from 5 and ends at 0.5: rotation waits 270 frames.
        Frame(250);
        Drag(40, 0, 1);
        Lift(1);
        // After 253 frames the timer has not run out, so the drag does not turn the camera.
        Assert.Equal(0f, orbit.Yaw);
        Frame(20);
        Drag(40, 0, 1);
        // With 20 more frames, 273 in all have passed the 270, so rotation and its 0.3 smoothTime
        // are back.
        Assert.Equal(10f, orbit.Yaw);
        Assert.Equal(0.3f, orbit.smoothTime);
    }

    [Fact]
    public void ThreeFingerDragPansSidewaysFacingTheBackRange()
    {
        orbit.Yaw = 170;
        Frame(120);
        // A yaw of 170 leaves the camera facing 350.
        Assert.Equal(350f, camera.eulerAngles.y, 1);
        float before = camera.position.x;
        Drag(40, 0, 1, 2, 3);
        // Facing that way, a pan to the right moves the camera toward negative x.
        Assert.True(camera.position.x < before - 1);
    }

    [Fact]
    public void WhileAFingerOnTheUiIsDownTheCameraStays()
    {
        Touch(1, 1240, 680);
        Frame();
        // A finger at (1240, 680) is over the UI.
        Assert.True(LeanTouch.GuiInUse);
        var before = camera.position;
        Touch(1, 1200, 680);
        Frame(30);
        Assert.Equal(before, camera.position);
        Lift(1);
        // Once the finger lifts, the camera moves again.
        Assert.NotEqual(before, camera.position);
    }

    [Fact]
    public void PinchAndScrollChangeTheFieldOfViewAndTheOrbitSensitivity()
    {
        var view = Obj("Main Camera").GetComponent<Camera>();
        Pinch(280, 240);
        // Pinching from a gap of 280 to 240 adds 240/280 to the field of view.
        Assert.Equal(60f + 120f / 140f, view.fieldOfView, 3);
        Pinch(240, 280);
        // Widening from 240 to 280 takes off 280/240, and the sensitivity ends at 0.24.
        Assert.Equal(60f + 120f / 140f - 140f / 120f, view.fieldOfView, 3);
        Assert.Equal(0.24f, orbit.Sensitivity, 4);
        Lift(1, 2);

        StandInEngine.SetAxis("Mouse ScrollWheel", -0.1f);
        float start = view.fieldOfView;
        Frame();
        // Scrolling by -0.1 widens the view by 0.5 and raises the sensitivity to 0.25. Scrolling
        // by 0.1 then restores the view.
        Assert.Equal(start + 0.5f, view.fieldOfView, 3);
        Assert.Equal(0.25f, orbit.Sensitivity, 4);
        StandInEngine.SetAxis("Mouse ScrollWheel", 0.1f);
        Frame();
        Assert.Equal(start, view.fieldOfView, 3);
    }

    [Fact]
    public void ZoomAndSensitivityStayWithinTheirBounds()
    {
        var view = Obj("Main Camera").GetComponent<Camera>();
        view.fieldOfView = 80;
        orbit.Sensitivity = 0.3f;
        StandInEngine.SetAxis("Mouse ScrollWheel", -0.1f);
        Frame();
        // At 80 and 0.3 both values are at their upper bounds, so neither scrolling out nor
        // pinching in changes them.
        Assert.Equal((80f, 0.3f), (view.fieldOfView, orbit.Sensitivity));
        StandInEngine.SetAxis("Mouse ScrollWheel", 0);
        Pinch(280, 240);
        Assert.Equal((80f, 0.3f), (view.fieldOfView, orbit.Sensitivity));
        Lift(1, 2);

        orbit.Sensitivity = 0.005f;
        StandInEngine.SetAxis("Mouse ScrollWheel", 0.1f);
        Frame();
        // The sensitivity's lower bound is 0.005, and the field of view's lower bound is 20.
        Assert.Equal(0.005f, orbit.Sensitivity);
        view.fieldOfView = 20;
        Frame();
        StandInEngine.SetAxis("Mouse ScrollWheel", 0);
        Pinch(240, 280);
        Assert.Equal(20f, view.fieldOfView);
    }

    [Fact]
    public void SimpleDragPrintsTheMovementOfAFingerPressedOnItsCollider()
    {
        Touch(1, 640, 360);
        string log = Log(() => { Frame(); Touch(1, 650, 362); Frame(); });
        // The collider at the screen centre prints the finger's movement: zero on the press frame,
        // then (10, 2).
        Assert.Contains("(0.00, 0.00)", log);
        Assert.Contains("(10.00, 2.00)", log);
        Lift(1);
        Touch(1, 100, 600);
        // A finger pressed away from the collider prints nothing.
        Assert.Equal("", Log(() => { Frame(); Touch(1, 110, 600); Frame(); }));
    }

    [Fact]
    public void SpriteOutlineIsOnWhileEnabled()
    {
        var block = new MaterialPropertyBlock();
        var renderer = Obj("Logo").GetComponent<SpriteRenderer>();
        Script<SpriteOutline>().color = new Color(1, 0, 0);
        Frame();
        renderer.GetPropertyBlock(block);
        // While enabled, the outline script sets _Outline to 1 and its colour in the renderer's
        // property block.
        Assert.Equal((1f, new Color(1, 0, 0)), (block.GetFloat("_Outline"), block.GetColor("_OutlineColor")));
        Obj("Logo").SetActive(false);
        renderer.GetPropertyBlock(block);
        // Deactivating the logo sets _Outline back to 0.
        Assert.Equal(0f, block.GetFloat("_Outline"));
    }

    [Fact]
    public void APickedColourTintsTheControllersImage()
    {
        // The picker starts hidden, yet picking still tints the preview image.
        Assert.False(Shown("Picker"));
        Script<ColorPicker>().PickColor(new Color(0, 0.5f, 1));
        Assert.Equal(new Color(0, 0.5f, 1), Obj("ColorPreview").GetComponent<Image>().color);
    }
}

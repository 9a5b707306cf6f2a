// Scene 1, the drive scene: wheel, throttle, coins and islands.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the constructor reloads scene 1 and every test starts from
/// that scene's initial state.
/// </summary>
public class DriveTests : Play
{
    Transform wheel;

    public DriveTests()
    {
        // Load runs one frame after loading, so the scene's objects can be found by name straight
        // afterwards.
        Load(1);
        wheel = Obj("Wheel").transform;
    }

    /// <summary>
    /// Finger 1 is pressed at (200, 200) and then moved dx to the right over two frames. It stays
    /// down until the caller lifts it.
    /// </summary>
    static void DragWheel(float dx)
    {
        Touch(1, 200, 200);
        Frame();
        Touch(1, 200 + dx, 200);
        Frame();
    }

    [Fact]
    public void AFingerOnTheCentreTurnsTheWheelWhichTurnsBackWhenReleased()
    {
        DragWheel(30);
        // The wheel turns one degree for every three pixels, so a 30-pixel drag gives 10 degrees.
        Assert.Equal(10f, wheel.eulerAngles.z, 2);
        // The reported movement is the rotation quaternion's z component, not the angle in
        // degrees.
        Assert.Equal(wheel.rotation.z, Steering.getHorizontalMovement());
        Lift(1);
        // Movement reads zero as soon as the finger is up, even though the wheel itself is still
        // turned.
        Assert.Equal(0f, Steering.getHorizontalMovement());
        // Turning back at one degree a frame, the 10 degrees take 10 frames, counting the lift's
        // frame. The 12 frames leave room, and the snap stops the wheel at zero.
        Frame(12);
        Assert.Equal(0f, wheel.eulerAngles.z);
    }

    [Fact]
    public void TheWheelTurnsBackAt60DegreesASecondAndSnapsAtZero()
    {
        DragWheel(-30);
        // A 30-pixel drag to the left gives minus 10 degrees, which eulerAngles reports as 350.
        Assert.Equal(350f, wheel.eulerAngles.z, 2);
        Lift(1);
        // Lift runs one frame, which brings the wheel back by one degree.
        Assert.Equal(351f, wheel.eulerAngles.z, 2);
        Frame(8);
        Assert.Equal(359f, wheel.eulerAngles.z, 2);
        Frame(2);
        // From 359 the next frame reaches zero, and the frame after that leaves it at the identity
        // rotation rather than carrying it past.
        Assert.Equal(Quaternion.identity, wheel.rotation);

        // A finger pressed off the centre does not turn it.
        Touch(1, 900, 500);
        Frame();
        Touch(1, 960, 500);
        Frame();
        Assert.Equal(0f, wheel.eulerAngles.z);
    }

    [Fact]
    public void ActivateSteeringTakesAFingerOverTheUiOnTheLeftHalfOnly()
    {
        var steering = Script<Steering>();
        Touch(2, 1120, 300);
        Touch(4, 500, 600);
        Frame();
        // The wheel is set by hand so that the movement shows whether activcateSteering took a
        // finger. A reading of zero means neither finger above counted.
        wheel.rotation = Quaternion.Euler(0, 0, 20);
        steering.activcateSteering();
        Assert.Equal(0f, Steering.getHorizontalMovement());

        // The throttle's rect is moved to cover 300 to 350 on both axes, so finger 3 at (320, 320)
        // lies over it.
        Obj("Throttle").GetComponent<Slider>().rect = new Rect(300, 300, 50, 50);
        Touch(3, 320, 320);
        Frame();
        wheel.rotation = Quaternion.Euler(0, 0, 20);
        steering.activcateSteering();
        Assert.Equal(wheel.rotation.z, Steering.getHorizontalMovement());
    }

    [Fact]
    public void AfterEndDragTheThrottleGoesBackToZero()
    {
        var slider = Obj("Throttle").GetComponent<Slider>();
        slider.value = 0.5f;
        // The throttle movement reads the slider's value as it stands.
        Assert.Equal(0.5f, Steering.getSliderMovment());
        Script<Steering>().endDrag();
        Frame();
        // After endDrag the value falls by 2/60 each frame, so 0.5 reaches zero in 15 frames. The
        // extra frame shows that it then stays at zero.
        Assert.Equal(0.5f - 2f / 60f, Steering.getSliderMovment(), 4);
        Frame(15);
        Assert.Equal(0f, slider.value);
    }

    [Fact]
    public void TheThrottleNeverCrossesZero()
    {
        var slider = Obj("Throttle").GetComponent<Slider>();
        slider.value = 0.3f;
        Frame(5);
        // Without endDrag, the value stays where it was set.
        Assert.Equal(0.3f, slider.value);
        foreach (float value in new[] { 0.05f, -0.05f })
        {
            slider.value = value;
            Script<Steering>().endDrag();
            // The first frame moves 0.05 toward zero by 2/60, leaving about 0.017. The second
            // frame would pass zero, so the value stops at exactly 0, whether it started above or
            // below.
            Frame(2);
            Assert.Equal(0f, slider.value);
        }
    }

    // Moves the boat onto a coin (the scene's own one by default) and gives the score it logs.
    static int TakeCoin(Vector3? at = null)
    {
        // Generated coins land at random: those on the scene coin's spot are put out of the way.
        foreach (var clone in StandInEngine.Objects.Where(g => at == null && g.name == "Coin(Clone)"
            && Vector3.Distance(g.transform.position, new Vector3(0, 0, 20)) < 5))
        {
            clone.SetActive(false);
        }
        // With no position given, the boat goes to (0, 0, 20), the spot of the scene's own coin.
        Obj("BoatContaner").transform.position = at ?? new Vector3(0, 0, 20);
        // Three frames give the collision time to register, and only the output written during
        // them is kept.
        string log = Log(() => Frame(3));
        // Exactly one score line shows that the coin was counted once.
        Assert.Single(Regex.Matches(log, "Score: "));
        return int.Parse(Regex.Match(log, @"Score: (\d+)").Groups[1].Value);
    }

    [Fact]
    public void CoinsAreSpreadTurnAndAreTakenOnceForAPoint()
    {
        var coins = StandInEngine.Objects.Where(g => g.name == "Coin(Clone)").ToList();
        // There is one clone for each coin the generator is set to make.
        Assert.Equal(Script<CoinGenerator>().NumberOfCoins, coins.Count);
        Assert.All(coins, c => Assert.True(c.transform.position.x >= -200 && c.transform.position.x <= 500
            && c.transform.position.z >= -200 && c.transform.position.z <= 600));
        // A generated coin that the boat reaches alone: no other collider within 20.
        var coin = coins.First(c => StandInEngine.Objects.All(o => o == c || o.name == "BoatContaner"
            || o.GetComponent<Collider>() == null || Vector3.Distance(o.transform.position, c.transform.position) > 20));
        float turn = coin.transform.eulerAngles.z;
        Frame();
        // Each frame the coin turns about z by its roationSpeed times the frame time.
        Assert.Equal(turn + coin.GetComponent<RotateCoin>().roationSpeed * Time.deltaTime, coin.transform.eulerAngles.z, 3);

        int score = TakeCoin();
        // The scene coin's score serves as the baseline, so the lone generated coin must add
        // exactly one.
        Assert.Equal(score + 1, TakeCoin(coin.transform.position));
        Assert.False(coin.activeInHierarchy);
        var boat = Obj("BoatContaner").transform;
        // The boat leaves and comes back to the now inactive coin, which logs no score a second
        // time.
        boat.position += new Vector3(0, 0, 10);
        Frame();
        boat.position = coin.transform.position;
        Assert.DoesNotContain("Score: ", Log(() => Frame()));
    }

    [Fact]
    public void MouseOrbitsTheCamerasAroundTheBoatWithPitchHeld()
    {
        StandInEngine.SetAxis("Mouse X", 9);
        StandInEngine.SetAxis("Mouse Y", 100);
        Frame();
        // The mouse axes alone do nothing; the camera moves only while the button is down.
        Assert.Equal(Vector3.zero, Obj("Camera").transform.position);
        StandInEngine.SetMouseButton(true);
        Frame();
        foreach (var camera in new[] { Obj("Camera").transform, Obj("TouchCamera").transform })
        {
            Assert.Equal(550f, Vector3.Distance(camera.position, Obj("BoatContaner").transform.position), 2);
            // A Mouse X of 9 gives a yaw of 90, and a Mouse Y of 100 stops at a pitch of 50. Both
            // cameras agree.
            Assert.Equal(new Vector3(50, 90, 0), camera.eulerAngles);
        }
        StandInEngine.SetAxis("Mouse Y", -100);
        Frame();
        // A Mouse Y of -100 stops at -20, which is reported as 340, so pitch is held between -20
        // and 50.
        Assert.Equal(340f, Obj("Camera").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void HittingTheIslandsLosesTheGameAndStartsAgainAtZero()
    {
        // A coin is taken first so that the score is above zero before the loss.
        TakeCoin();
        var boat = Obj("BoatContaner");
        // At (0, 0, 100) the boat meets the islands.
        boat.transform.position = new Vector3(0, 0, 100);
        Assert.Contains("Game lost", Log(() => Frame()));
        // The scene is reloaded and the old boat destroyed, which Unity's == reports as null.
        Assert.True(boat == null);
        Assert.Equal(Vector3.zero, Obj("BoatContaner").transform.position);
        // The new scene spreads its coins in its first frame: the boat waits beyond their reach.
        Obj("BoatContaner").transform.position = new Vector3(0, 0, 1000);
        Frame();
        // The score has started again: the first coin after the loss gives 1.
        Assert.Equal(1, TakeCoin());
    }
}

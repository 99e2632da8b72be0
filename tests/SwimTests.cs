/*
 * Tests swimming, boosting, leaving the water, the jump meter and flying. Input is simulated by
 * pressing and releasing named controls at screen points. Results are read from the player's
 * Rigidbody2D, its transform and the UI texts. The tests treat y above 16.5 as out of the water
 * and y below 15.5 as back in. Most tests tap NoSharkButton first so that the shark cannot end the
 * run.
 */
using UnityEngine;
using Xunit;

public class SwimTests
{
    static JoystickControl Control => Game.Player.GetComponent<JoystickControl>();
    static Rigidbody2D Body => Game.Player.GetComponent<Rigidbody2D>();
    static float Y => Game.Player.transform.position.y;

    [Fact]
    public void TheJoystickSwimsAndTurnsTheFishAndTheBoostDashesAhead()
    {
        Game.Start();
        Game.Play();

        Game.Press("Joystick", 300, 200);
        Game.Run(0.5f);
        // Pressing right of the joystick's centre drives the fish right at more than 15 units per
        // second.
        Assert.True(Body.velocity.x > 15);
        Game.Press("Joystick", 200, 100);
        Game.Run(0.3f);
        Assert.True(Body.velocity.y < -5);
        // A z angle of 270 to 350 degrees means the fish is turned 10 to 90 degrees clockwise from
        // rest.
        Assert.InRange(Game.Player.transform.rotation.eulerAngles.z, 270, 350);

        Game.Press("Joystick", 300, 200);
        Game.Run(0.5f);
        float x = Game.Player.transform.position.x;
        Game.Press("BoostButton", 1700, 200);
        Game.Run(0.05f);
        // Moving more than 10 units in 0.05 seconds means over 200 units per second during the
        // dash.
        Assert.True(Game.Player.transform.position.x - x > 10);
        Assert.NotNull(Game.Find("bubble-dash(Clone)"));
        Game.Run(2);
        Assert.Null(Game.Find("bubble-dash(Clone)"));
        // Holding the boost for two seconds drains the meter to between one third and two thirds.
        Assert.InRange(GameManager.Instance.boostPower, 0.33f, 0.66f);
        // At this level the bar's green channel is expected to be 200 out of 255, checked to three
        // decimals.
        Assert.Equal(200 / 255f, Game.Find("BoostBar").GetComponent<UnityEngine.UI.Image>().color.g, 3);

        Game.Release("BoostButton");
        float spent = GameManager.Instance.boostPower;
        Game.Run(1);
        // With the button released, the meter refills by 0.05 in one second, checked to two
        // decimals.
        Assert.Equal(spent + 0.05f, GameManager.Instance.boostPower, 2);
    }

    [Fact]
    public void LeavingTheWaterHandsTheFishToGravityUntilItFallsBackIn()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();

        Game.Press("Joystick", 200, 300);
        Game.RunUntil(() => Y > 16.5f);
        Assert.False(GameManager.Instance.playerInWater);
        // Out of the water, the joystick no longer steers.
        Assert.False(Control.moveEnabled);
        Assert.NotNull(Game.Find("water-puff(Clone)"));

        Game.Release("Joystick");
        Game.Step();
        // While the fish rises, the body uses the character's jump gravity.
        Assert.Equal(PlayerMorphUtil.Instance.characterJumpGravity, Body.gravityScale);
        Game.RunUntil(() => Body.velocity.y < 0);
        Game.Step();
        // One step after the fish starts to fall, gravity changes to 1.2.
        Assert.Equal(1.2f, Body.gravityScale);
        Game.RunUntil(() => Y < 15.5f);
        Assert.True(GameManager.Instance.playerInWater);
        // Back in the water, steering returns.
        Assert.True(Control.moveEnabled);
    }

    // The fish points up just under the surface and dashes; returns its speed up after the dash.
    static float JumpSpeed(int thunderbolts)
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.Press("Joystick", 300, 200);
        // Each pass waits up to 10 seconds for a bolt and then picks it up.
        for (int i = 0; i < thunderbolts; i++)
        {
            // Bolts far from the fish go, so it is held below them instead of sinking.
            Game.RunUntil(() =>
            {
                Game.Player.transform.position = new Vector3(Game.Player.transform.position.x, 5);
                return Game.Find("Thunderbolt(Clone)") != null;
            }, 10);
            Game.Meet(Game.Find("Thunderbolt(Clone)"));
        }
        // The meter caps at five: 2 bolts show "2 / 5", and 8 bolts show "5 / 5".
        Assert.Equal(System.Math.Min(thunderbolts, 5) + " / 5", Game.Text("JumpMeter"));
        Game.Press("Joystick", 300, 300);
        // The fish is placed just below the out-of-water height, tilted 45 degrees up and moving
        // at (5, 5), so the dash carries it out of the water.
        Game.Player.transform.position = new Vector3(Game.Player.transform.position.x, 14.5f);
        Game.Player.transform.rotation = Quaternion.AngleAxis(45, Vector3.forward);
        Body.velocity = new Vector2(5, 5);
        Game.Press("BoostButton", 1700, 200);
        Game.Step();
        Game.Release("BoostButton");
        // A dash spends the whole meter.
        Assert.Equal("0 / 5", Game.Text("JumpMeter"));
        return Body.velocity.y;
    }

    [Fact]
    public void ADashUnderTheSurfaceJumpsHigherWithThunderboltsInTheMeter()
    {
        float plain = JumpSpeed(0);
        Assert.True(plain > 10);
        Assert.True(Game.Player.transform.position.y > 20);
        // Two bolts must give more than 2.5 times the plain speed: if the plain jump is 12, this
        // one must exceed 30.
        Assert.True(JumpSpeed(2) > plain * 2.5f);
        // Bolts keep coming after more pickups than the spawner holds at once.
        JumpSpeed(8);
    }

    [Fact]
    public void AFullJumpMeterPlaysTheShock()
    {
        Game.Start();
        var shock = GameManager.Instance.shock;
        Assert.False(shock.isPlaying);
        // Four is one short of full, so the shock does not play.
        GameManager.Instance.IncreaseJumpMeter(4);
        Assert.False(shock.isPlaying);
        // Adding 9 to 4 clamps at 5, the full meter.
        GameManager.Instance.IncreaseJumpMeter(9);
        Assert.Equal("5 / 5", Game.Text("JumpMeter"));
        Assert.True(shock.isPlaying);
        // Taking 9 away clamps at 0 and stops the shock.
        GameManager.Instance.DecreaseJumpMeter(9);
        Assert.Equal("0 / 5", Game.Text("JumpMeter"));
        Assert.False(shock.isPlaying);
    }

    [Fact]
    public void WingsOutOfTheWaterMakeTheFishFlyWithACountdownUntilItFallsBackIn()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.RunUntil(() => Game.Find("WingsPickup(Clone)") != null, 12);
        var wings = Game.Find("WingsPickup(Clone)");

        Game.Press("Joystick", 200, 300);
        Game.RunUntil(() => Y > 17);
        // Picking up wings in the air turns the fish into the flying goldfish with a 10-second
        // countdown.
        Game.Meet(wings);
        Assert.Equal(PlayerType.FLYING_GOLDFISH, PlayerMorphUtil.Instance.playerType);
        Assert.True(PlayerMorphUtil.Instance.flyGoldfish.activeSelf);
        Assert.Equal("10", Game.Text("TimerCount"));
        Assert.True(Control.moveEnabled);
        Game.Run(2);
        Assert.Equal("8", Game.Text("TimerCount"));
        // After two seconds the fish is still above 16, so it is flying rather than falling.
        Assert.True(Y > 16);

        Game.Press("Joystick", 200, 100);
        // Diving below 16 ends the flight before the countdown runs out.
        Game.RunUntil(() => Y < 16);
        Game.Run(1);
        Assert.Equal(PlayerType.GOLDFISH, PlayerMorphUtil.Instance.playerType);
        Assert.Equal("", Game.Text("TimerCount"));
        Assert.NotNull(Game.Find("wings(Clone)"));
        Assert.True(Control.moveEnabled);
    }

    [Fact]
    public void FlyingEndsWhenTheCountdownReachesZero()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.Press("Joystick", 200, 300);
        Game.RunUntil(() => Y > 17);
        // Fly is called directly to start a three-second countdown.
        PlayerMorphUtil.Instance.Fly(3);

        Game.Run(2.9f);
        Assert.Equal(PlayerType.FLYING_GOLDFISH, PlayerMorphUtil.Instance.playerType);
        // The flight ends between 2.9 and 3.1 seconds.
        Game.Run(0.2f);
        Assert.Equal(PlayerType.GOLDFISH, PlayerMorphUtil.Instance.playerType);
        Assert.NotNull(Game.Find("wings(Clone)"));
        // When the flight ends in the air instead of in the water, steering stays off.
        Assert.False(Control.moveEnabled);
    }
}

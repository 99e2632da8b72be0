/*
 * Tests eating, damage, the shark's chase, game over and continuing after an ad. Each test starts
 * a fresh game and plays it. Time is driven with Run, RunUntil and Step, and objects are checked
 * by name. Removal is checked with Unity's overloaded == null, which is true for a destroyed
 * object while the C# reference itself is kept.
 */
using UnityEngine;
using Xunit;

public class SharkTests
{
    static float SharkDistance => Vector2.Distance(Game.Shark.transform.position, Game.Player.transform.position);

    [Fact]
    public void TheBiteEatsEdibleFishWhileOthersHurtAndTheSharkEatsThem()
    {
        Game.Start();
        Game.Play();
        Game.Press("Joystick", 300, 200);
        Game.Press("BoostButton", 1700, 200);
        Game.Run(1);
        Game.Release("BoostButton");
        // The boost is read after the button is released, so the shrimp's gain is measured from a
        // settled value.
        float boost = GameManager.Instance.boostPower;

        Game.RunUntil(() => Game.Find("Shrimp(Clone)") != null);
        var shrimp = Game.Find("Shrimp(Clone)");
        Game.Meet(shrimp, 1);
        // Expected: the value before, plus 0.1, plus 0.001, compared to three decimals; 0.5 would
        // become 0.601.
        Assert.Equal(boost + 0.1f + 0.001f, GameManager.Instance.boostPower, 3);
        Assert.True(AudioManager.Instance.eatAudioSource.isPlaying);
        Assert.Equal("goldfish-eat", AudioManager.Instance.eatAudioSource.clip.name);
        Assert.NotNull(Game.Find("bubble-pop(Clone)"));
        Game.Run(0.5f);
        // Assert.Null would fail here, because the reference is not null; only Unity's == sees
        // that the shrimp was destroyed.
        Assert.True(shrimp == null);

        Game.RunUntil(() => Game.Find("Pike(Clone)") != null, 10);
        var pike = Game.Find("Pike(Clone)");
        Assert.Equal("NotEdibleEnemy", pike.tag);
        Game.Meet(pike, -2);
        Assert.True(AudioManager.Instance.ouchAudioSource.isPlaying);
        Game.Run(0.5f);
        // The pike only hurts the fish and is still there half a second later.
        Assert.True(pike != null);
        // Putting the pike on the shark's position lets the shark eat it.
        pike.transform.position = Game.Shark.transform.position;
        Game.Run(0.5f);
        Assert.True(pike == null);
    }

    [Fact]
    public void TheSharkCatchesAnIdleFishAndTheGameIsOver()
    {
        Game.Start();
        Game.Play();
        Game.RunUntil(() => SharkDistance < 50, 10);
        // The shark turns its nose to the fish and keeps it there.
        for (int step = 0; step < 5; step++, Game.Step())
        {
            var toFish = (Game.Player.transform.position - Game.Shark.transform.position).normalized;
            // This subtracts the angle of the shark's right axis from the angle of the
            // shark-to-fish direction. Atan2 gives radians, so ±0.2 is about ±11.5 degrees.
            Assert.InRange(Mathf.Atan2(toFish.y, toFish.x) - Mathf.Atan2(Game.Shark.transform.right.y, Game.Shark.transform.right.x), -0.2f, 0.2f);
        }
        float sharkOnLine = Game.Find("line-shark").transform.position.x;
        // The line-shark marker must sit 400 to 500 units to the left of the line-whale marker.
        Assert.InRange(sharkOnLine, Game.Find("line-whale").transform.position.x - 500, Game.Find("line-whale").transform.position.x - 400);
        Game.RunUntil(() => !Game.Player.activeSelf, 10);
        // When the fish vanishes, the shark is within 5 units of it.
        Assert.True(SharkDistance < 5);
        Assert.False(GameManager.playing);
        Assert.NotNull(Game.Find("GameOverGoldfish"));
        Assert.Null(Game.Find("GameOverPike"));
        // After 2.1 seconds both overlays have faded fully in.
        Game.Run(2.1f);
        Assert.True(Game.Find("GameOver").GetComponent<CanvasGroup>().alpha >= 1);
        Assert.True(Game.Find("JustBlack").GetComponent<CanvasGroup>().alpha >= 1);
    }

    [Fact]
    public void ContinueAfterAnAdResumesTheRunWithTheSharkFarBehind()
    {
        Game.Start();
        Game.Play();
        Game.RunUntil(() => !Game.Player.activeSelf, 15);
        Game.Run(2.1f);

        Game.Tap("ContinueButton");
        Assert.True(Game.Player.activeSelf);
        Assert.True(GameManager.playing);
        // Continuing puts the shark 100 units to the left of the fish, checked to one decimal.
        Assert.Equal(-100, Game.Shark.transform.position.x - Game.Player.transform.position.x, 1);
        Assert.Equal("Normal", AudioManager.Instance.mixer.current.name);
        Game.Run(1);
        // The game-over screen fades out: after one second its alpha is between 0.4 and 0.6, and
        // by 2.1 seconds it is gone.
        Assert.InRange(Game.Find("GameOver").GetComponent<CanvasGroup>().alpha, 0.4f, 0.6f);
        Game.Run(1.1f);
        Assert.Null(Game.Find("GameOver"));
        Assert.True(SharkDistance > 90);
    }

    [Fact]
    public void ContinueWithNoAdReadySaysTheVideoCouldNotBeLoaded()
    {
        // Turning testMode off in the start hook means no ad is ready.
        Game.Start(null, () => Object.FindObjectOfType<AdsController>().testMode = false);
        Game.Play();
        Game.RunUntil(() => !Game.Player.activeSelf, 15);
        Game.Run(2.1f);

        Game.Tap("ContinueButton");
        // The fish stays inactive; only the error message appears.
        Assert.False(Game.Player.activeSelf);
        Assert.Equal("Video could not be loaded. Check your Internet connection", Game.Text("GeneralErrorText"));
        Game.Tap("ErrorOkButton");
        Assert.Null(Game.Find("GeneralError"));
    }
}

using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartsAtTheMainMenuWithTheFishSwimmingAheadOfTheShark()
    {
        Game.Start();

        Assert.Equal("0 / 500", Game.Text("CoinCount"));
        Assert.Equal("0 / 5", Game.Text("JumpMeter"));
        Assert.NotNull(Game.Find("MainMenu"));
        Assert.True(Game.Find("GoldfishButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Assert.False(Game.Find("PikeButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Assert.Equal(1.3f, Game.Find("GoldfishButton").transform.localScale.x, 3);
        Assert.True(PlayerMorphUtil.Instance.goldfish.activeSelf);

        Game.Run(2);

        Assert.Equal(36.4f, Game.Player.transform.position.x, 0);
        Assert.Equal(-100, Game.Shark.transform.position.x - Game.Player.transform.position.x, 0);
        Assert.Equal(Game.Player.transform.position.x, Camera.main.transform.position.x, 1);
    }

    [Fact]
    public void TheFirstStartRunsTheTutorialAndLaterStartsSkipIt()
    {
        Game.Start();
        Game.Tap("StartButton");

        Assert.NotNull(Game.Find("Tutorial"));
        Game.Tap("TutorialPanel1");
        Game.Tap("TutorialPanel2");
        Game.Run(1.1f);
        Assert.Null(Game.Find("TutorialPanel1"));
        Assert.False(GameManager.playing);
        Game.Tap("TutorialPanel3");
        Game.Run(1.1f);
        Assert.Null(Game.Find("Tutorial"));
        Assert.True(GameManager.playing);

        var folder = Application.persistentDataPath;
        Game.Start(folder);
        Game.Tap("StartButton");
        Assert.Null(Game.Find("Tutorial"));
        Assert.True(GameManager.playing);
    }

    [Fact]
    public void StartingAGameFadesTheMenuAndHandsOverTheJoystickAfterThreeSeconds()
    {
        Game.Start();
        Game.Play();
        var control = Game.Player.GetComponent<JoystickControl>();

        Assert.Null(Game.Find("MainMenu"));
        Assert.Null(Game.Find("PlayerSelectors"));
        Assert.Equal(1, GameManager.Instance.GeneralCounter);
        Assert.False(control.autoMove);

        Game.Start(Application.persistentDataPath);
        Game.Tap("StartButton");
        Game.Run(1);
        Assert.InRange(Game.Find("MainMenu").GetComponent<CanvasGroup>().alpha, 0.4f, 0.6f);
        Assert.Equal(2, GameManager.Instance.GeneralCounter);
        Game.Run(1.9f);
        Assert.True(Game.Player.GetComponent<JoystickControl>().autoMove);
        Game.Run(0.2f);
        Assert.False(Game.Player.GetComponent<JoystickControl>().autoMove);
    }
}

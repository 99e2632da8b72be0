/*
 * Checks the main menu and the menu buttons through a freshly started scene: the starting counts
 * and selectors, the first-run tutorial, handing over control, unlocking selectors by coin level,
 * pause, quit and restart, no-shark mode, and the boost bar. Game.Start with the same folder
 * restarts on the same save, which the tests use to show what is remembered between runs.
 * GameManager.Instance is replaced on each load, and a destroyed one compares equal to null.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartsAtTheMainMenuWithTheFishSwimmingAheadOfTheShark()
    {
        Game.Start();

        // A new save starts at 0 of 500 coins, with a jump meter of 0 of 5 and only the goldfish
        // unlocked; its selector is shown as selected at scale 1.3.
        Assert.Equal("0 / 500", Game.Text("CoinCount"));
        Assert.Equal("0 / 5", Game.Text("JumpMeter"));
        Assert.NotNull(Game.Find("MainMenu"));
        Assert.True(Game.Find("GoldfishButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Assert.False(Game.Find("PikeButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Assert.Equal(1.3f, Game.Find("GoldfishButton").transform.localScale.x, 3);
        Assert.True(PlayerMorphUtil.Instance.goldfish.activeSelf);

        Game.Run(2);

        // While the menu shows, the fish swims about 36.4 in 2 s, with the shark 100 behind it and
        // the camera on its x.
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
        // Panel 3 is still needed: 1.1 s after the first two, the game has not started.
        Game.Run(1.1f);
        Assert.Null(Game.Find("TutorialPanel1"));
        Assert.False(GameManager.playing);
        Game.Tap("TutorialPanel3");
        Game.Run(1.1f);
        Assert.Null(Game.Find("Tutorial"));
        Assert.True(GameManager.playing);

        var folder = Application.persistentDataPath;
        // The same save folder marks the tutorial as seen, so Start begins play at once.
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
        // The counter goes to 1 on the first game and to 2 on the second start from the same save.
        Assert.Equal(1, GameManager.Instance.GeneralCounter);
        Assert.False(control.autoMove);

        Game.Start(Application.persistentDataPath);
        Game.Tap("StartButton");
        Game.Run(1);
        // The menu is about half faded after 1 s; the fish moves by itself until just before 3 s,
        // then the joystick takes over.
        Assert.InRange(Game.Find("MainMenu").GetComponent<CanvasGroup>().alpha, 0.4f, 0.6f);
        Assert.Equal(2, GameManager.Instance.GeneralCounter);
        Game.Run(1.9f);
        Assert.True(Game.Player.GetComponent<JoystickControl>().autoMove);
        Game.Run(0.2f);
        Assert.False(Game.Player.GetComponent<JoystickControl>().autoMove);
    }

    static PlayerSelectBtn Selector(string name) => Game.Find(name).GetComponent<PlayerSelectBtn>();

    [Fact]
    public void AnUnlockedSelectorMorphsAndGrowsWhileALockedOneOpensThePrompt()
    {
        Game.Start();
        // A locked selector opens the purchase prompt and leaves the goldfish in place.
        Game.Tap("PikeButton");
        Assert.NotNull(Game.Find("IapPrompt"));
        Assert.Equal(PlayerType.GOLDFISH, PlayerMorphUtil.Instance.playerType);
        Game.Tap("CancelButton");

        // The fourth coin level unlocks the orca but not the whale.
        SampleScene.Wire(GameManager.Instance, "coinLevel", CoinLevel.Fourth);
        GameManager.Instance.EnablePlayerSelectors();
        Assert.True(Selector("OrcaButton").playerEnabled);
        Assert.False(Selector("WhaleButton").playerEnabled);
        Game.Tap("OrcaButton");
        Assert.Equal(PlayerType.ORCA, PlayerMorphUtil.Instance.playerType);
        Assert.True(PlayerMorphUtil.Instance.orca.activeSelf);
        Assert.False(PlayerMorphUtil.Instance.goldfish.activeSelf);
        // The orca morph gives the body a mass of 10 and moves the 1.3 scale from the goldfish
        // selector to the orca one.
        Assert.Equal(10, Game.Player.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(1.3f, Selector("OrcaButton").transform.localScale.x, 3);
        Assert.Equal(1f, Selector("GoldfishButton").transform.localScale.x, 3);

        // An enabled selector still checks the coin level before it morphs.
        Selector("WhaleButton").EnableSelect();
        Game.Tap("WhaleButton");
        Assert.Equal(PlayerType.ORCA, PlayerMorphUtil.Instance.playerType);
        Assert.Equal(1f, Selector("WhaleButton").transform.localScale.x, 3);
    }

    [Fact]
    public void PauseStopsTheGameAndQuitAndRestartReloadTheScene()
    {
        Game.Start();
        Game.Play();
        Game.Tap("PauseButton");
        var position = Game.Player.transform.position;
        Game.Run(1);
        // While paused, the fish does not move in 1 s; the second tap resumes play.
        Assert.Equal(position, Game.Player.transform.position);
        Game.Tap("PauseButton");
        Game.Run(0.1f);
        Assert.NotEqual(position, Game.Player.transform.position);

        var manager = GameManager.Instance;
        Game.Tap("PauseButton");
        Game.Tap("QuitButton");
        // Quit destroys the manager, resets the time scale to 1 and returns to the main menu,
        // where 20 s of swimming add no coins.
        Assert.True(manager == null);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Game.Find("MainMenu"));
        Game.Run(20);
        Assert.Equal("0 / 500", Game.Text("CoinCount"));

        Game.Play();
        // Left unsteered, the fish goes inactive within 15 s, after which the restart reloads the
        // scene and the counter reaches 2.
        Game.RunUntil(() => !Game.Player.activeSelf, 15);
        manager = GameManager.Instance;
        Game.Tap("RestartButton");
        Game.Step();
        Assert.True(manager == null);
        Assert.NotNull(Game.Find("MainMenu"));
        Assert.Equal(2, GameManager.Instance.GeneralCounter);
    }

    [Fact]
    public void NoSharkModeHidesTheSharkLineAndCoinsAndIsRemembered()
    {
        Game.Start();
        Game.Tap("NoSharkButton");

        // No-shark mode hides the shark, the line and the coin count, and is still on after a
        // restart from the same save.
        Assert.Equal("ON", Game.Text("NoSharkModeText"));
        Assert.False(Game.Shark.activeSelf);
        Assert.Null(Game.Find("Line"));
        Assert.Null(Game.Find("CoinCount"));

        Game.Start(Application.persistentDataPath);
        Assert.Equal("ON", Game.Text("NoSharkModeText"));
        Assert.False(Game.Shark.activeSelf);
        Game.Tap("NoSharkButton");
        Assert.Equal("OFF", Game.Text("NoSharkModeText"));
        Assert.True(Game.Shark.activeSelf);
        Assert.NotNull(Game.Find("Line"));
    }

    [Fact]
    public void TheBoostStaysBetweenEmptyAndFullAndItsBarColourFollowsIt()
    {
        Game.Start();
        Game.Play();
        var game = GameManager.Instance;
        var bar = Game.Find("BoostBar").GetComponent<UnityEngine.UI.Image>();

        // The boost is capped at 1; taking 0.8 leaves 0.2, where the bar's green is 70/255.
        game.IncreaseBoost(0.5f);
        Assert.Equal(1f, game.boostPower);
        Assert.Equal(1f, bar.fillAmount);
        game.DecreaseBoost(0.8f);
        Assert.Equal(0.2f, game.boostPower, 4);
        Assert.Equal(70 / 255f, bar.color.g, 3);
        // A negative amount still takes 0.005, so 0.2 becomes 0.195; the next 0.5 stops at 0.
        game.DecreaseBoost(-1);
        Assert.Equal(0.195f, game.boostPower, 4);
        game.DecreaseBoost(0.5f);
        Assert.Equal(0f, game.boostPower);
        // With no argument, the boost rises by 0.001; adding 0.7 more gives a green above 1.
        game.IncreaseBoost();
        Assert.Equal(0.001f, game.boostPower, 4);
        game.IncreaseBoost(0.7f);
        Assert.True(bar.color.g > 1);

        GameManager.playing = false;
        // Once playing is false, a decrease of 0.1 from 0.701 gives 0 and an increase of 0.1 gives
        // 1.
        game.DecreaseBoost(0.1f);
        Assert.Equal(0f, game.boostPower);
        game.IncreaseBoost(0.1f);
        Assert.Equal(1f, game.boostPower);
    }
}

/*
 * Checks how the coin count grows and what happens when it reaches the level's target, by driving
 * the game through the Game helpers and reading the "n / target" text of the CoinCount object.
 * Every test begins with Game.Start, which loads a fresh scene and save folder, so
 * GameManager.Instance and the objects found by name belong to that run only. Collect moves a
 * pooled pickup onto the fish, then steps once so that the next Find returns another active one.
 * The level theory sets the manager's fields directly and calls CheckCoinLevel, with no play at
 * all.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
    // Meets the first active one, then runs a step with it gone, so that the next can meet again.
    static void Collect(string name)
    {
        Game.Meet(Game.Find(name));
        Game.Step();
    }

    /// <summary>
    /// Takes the number before the first space, so "12 / 500" gives 12; this fails if CoinCount is
    /// missing.
    /// </summary>
    static int Coins => int.Parse(Game.Text("CoinCount").Split(' ')[0]);

    [Fact]
    public void CoinsCountFromSwimmingThroughThemTappingBubblesTheSkyAndMoneyPacks()
    {
        Game.Start();
        // The oldest coin stays while it is far ahead of the fish.
        Game.RunUntil(() => Game.Find("Coin(Clone)") != null);
        var ahead = Game.Find("Coin(Clone)");
        // 95 units ahead and 8 up is out of reach, so after 1.5 s of the menu run the coin must
        // still be active.
        ahead.transform.position = Game.Player.transform.position + new Vector3(95, 8);
        Game.Run(1.5f);
        Assert.True(ahead.activeSelf);
        Game.Play();
        // The joystick stays pressed for the rest of the test, so the fish keeps swimming onward.
        Game.Press("Joystick", 300, 200);
        var coin = Game.Find("Coin(Clone)");

        Game.Meet(coin);
        // One plain coin adds one against the first level's target of 500.
        Assert.Equal("1 / 500", Game.Text("CoinCount"));
        // The collected coin goes back to its pool once it is far behind, and is handed out again.
        Game.RunUntil(() => !coin.activeSelf);
        Game.RunUntil(() => coin.activeSelf);
        // The same object, reused, is now placed ahead of the fish again.
        Assert.True(coin.transform.position.x > Game.Player.transform.position.x);

        int coins = Coins;
        // A tapped bubble adds one coin, a sky coin one more, and a money pack ten.
        Game.Tap("Bubble(Clone)");
        Assert.Equal(coins + 1, Coins);
        Collect("SkyCoin(Clone)");
        Assert.Equal(coins + 2, Coins);
        // Money packs come while the fish is high in the sky.
        Game.RunUntil(() =>
        {
            // The height is forced back to 40 on every frame, because the fish would otherwise
            // sink before a pack appears; RunUntil fails the test if none comes within its default
            // 5 s.
            Game.Player.transform.position = new Vector3(Game.Player.transform.position.x, 40);
            return Game.Find("MoneyPack(Clone)") != null;
        });
        coins = Coins;
        Collect("MoneyPack(Clone)");
        Assert.Equal(coins + 10, Coins);

    }

    [Fact]
    public void ReachingTheLevelsCountMorphsTheFishShowsTheLevelScreenAndRestartsTheRun()
    {
        Game.Start();
        Game.Play();
        Game.Press("Joystick", 300, 200);
        while (Game.Text("CoinCount") != "499 / 500") Collect("Coin(Clone)");
        Assert.Equal("499 / 500", Game.Text("CoinCount"));

        // Coin 500 ends the first level: the count restarts at 0 against 1000, the level screen
        // and goldfish cut scene appear, and the shark stops.
        Collect("Coin(Clone)");
        Assert.Equal("0 / 1000", Game.Text("CoinCount"));
        Assert.NotNull(Game.Find("LevelFinished"));
        Assert.NotNull(Game.Find("CutSceneGoldfish"));
        Assert.False(Game.Shark.GetComponent<SharkControl>().moveEnabled);
        // The times add up: the pike morph is in place by 3.1 s, its price shows by 14.1 s, the
        // fish moves by itself near height 7.22 by 22.1 s, and the level screen is gone by 24.6 s.
        Game.Run(3.1f);
        Assert.Equal(PlayerType.PIKE, PlayerMorphUtil.Instance.playerType);
        Assert.True(PlayerMorphUtil.Instance.pike.activeSelf);
        Game.Run(11);
        Assert.NotNull(Game.Find("PikePrice"));
        Game.Run(8);
        Assert.True(Game.Player.GetComponent<JoystickControl>().autoMove);
        Assert.Equal(7.22f, Game.Player.transform.position.y, 1);
        Game.Run(2.5f);
        Assert.Null(Game.Find("LevelFinished"));

        // Restarting on the same save folder keeps the new level, the pike and its unlocked
        // selector.
        Game.Start(Application.persistentDataPath);
        Assert.Equal("0 / 1000", Game.Text("CoinCount"));
        Assert.Equal(PlayerType.PIKE, PlayerMorphUtil.Instance.playerType);
        Assert.True(Game.Find("PikeButton").GetComponent<PlayerSelectBtn>().playerEnabled);

        // Ending the scene while the level screen shows still clears all of it.
        Game.Play();
        // 1000 coins at the second level reach its target at once, so the pike's cut scene is
        // showing when the scene ends.
        GameManager.Instance.CollectCoin(1000);
        var cutScene = Game.Find("CutScenePike");
        Game.StartEmpty();
        Assert.False(cutScene.activeSelf);
    }

    /// <summary>
    /// Each level ends at its own count: First at 500, Second at 1000, Third at 2000, Fourth at
    /// 5000, Fifth at 20000, and Impossible never does. 1500 from First gives Third, so one call
    /// can pass two levels.
    /// </summary>
    [Theory]
    [InlineData(CoinLevel.First, 499, CoinLevel.First)]
    [InlineData(CoinLevel.First, 500, CoinLevel.Second)]
    [InlineData(CoinLevel.First, 1500, CoinLevel.Third)]
    [InlineData(CoinLevel.Second, 999, CoinLevel.Second)]
    [InlineData(CoinLevel.Second, 1000, CoinLevel.Third)]
    [InlineData(CoinLevel.Third, 2000, CoinLevel.Fourth)]
    [InlineData(CoinLevel.Fourth, 5000, CoinLevel.Fifth)]
    [InlineData(CoinLevel.Fifth, 20000, CoinLevel.Impossible)]
    [InlineData(CoinLevel.Impossible, 999999, CoinLevel.Impossible)]
    public void EachLevelEndsAtItsOwnCount(CoinLevel level, int coins, CoinLevel expected)
    {
        Game.Start();
        var game = GameManager.Instance;
        SampleScene.Wire(game, "coinLevel", level);
        // The count is passed as a long, not an int.
        SampleScene.Wire(game, "coinCount", (long)coins);

        Assert.Equal(expected, game.CheckCoinLevel());
    }

    [Fact]
    public void RewardButtonsShowAfterTheirTimesOfPlayAndGiveDoubleCoinsOrWings()
    {
        Game.Start();
        Game.Play();
        Game.Press("Joystick", 300, 200);
        // After Play, the 2x button is still absent at 55 s but can be tapped by 58 s.
        Game.Run(55);
        Assert.Null(Game.Find("Reward2xButton"));
        Game.Run(3);
        Game.Tap("Reward2xButton");
        Assert.Null(Game.Find("Reward2xButton"));
        Assert.Equal("2x coins!", Game.Text("InfoText"));
        int coins = Coins;
        Collect("Coin(Clone)");
        // While doubled, a coin adds two; 30 s later one adds one again.
        Assert.Equal(coins + 2, Coins);
        Game.Run(30);
        coins = Coins;
        Collect("Coin(Clone)");
        Assert.Equal(coins + 1, Coins);

        Game.Run(10);
        Game.Tap("RewardWingsButton");
        Assert.Equal("Jump to fly!", Game.Text("InfoText"));
        // With wings, the fish is raised to 15 and steered upward until it leaves the water, which
        // turns it into the flying goldfish with a 10-second timer and clears the hint.
        Game.Player.transform.position = new Vector3(Game.Player.transform.position.x, 15);
        Game.Press("Joystick", 200, 300);
        Game.RunUntil(() => !GameManager.Instance.playerInWater);
        Game.Run(0.1f);
        Assert.Equal(PlayerType.FLYING_GOLDFISH, PlayerMorphUtil.Instance.playerType);
        Assert.Equal("10", Game.Text("TimerCount"));
        Assert.Null(Game.Find("InfoText"));
    }
}

using UnityEngine;
using Xunit;

public class WorldTests
{
    static float PlayerX => Game.Player.transform.position.x;

    [Fact]
    public void PipesFreezeFarAwayAndExplodeWhenAHeavyFishOrTheSharkRamsThem()
    {
        Game.Start();
        Game.Play();
        Game.Press("Joystick", 300, 200);
        Game.RunUntil(() => GameObject.FindGameObjectsWithTag("Pipe").Length >= 2);
        Game.Run(0.1f);
        foreach (var far in GameObject.FindGameObjectsWithTag("Pipe"))
        {
            bool near = Vector3.Distance(far.transform.position, Game.Player.transform.position) < 50;
            Assert.Equal(near ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static, far.GetComponent<Rigidbody2D>().bodyType);
        }
        var pipe = GameObject.FindGameObjectsWithTag("Pipe")[0];
        var other = GameObject.FindGameObjectsWithTag("Pipe")[1];

        Game.Meet(pipe);
        Assert.Equal("impact", AudioManager.Instance.gameFxAudioSource.clip.name);
        pipe.transform.position += Vector3.right * 30;
        Game.Step();
        Assert.True(pipe != null);

        PlayerMorphUtil.Instance.ToWhale();
        Game.Meet(pipe);
        Assert.Equal("explosion", AudioManager.Instance.gameFxAudioSource.clip.name);
        Assert.NotNull(Game.Find("tube_bottom(Clone) piece"));
        Assert.NotNull(Game.Find("toonExplosion(Clone)"));
        Game.Step();
        Assert.True(pipe == null);
        Game.Run(0.5f);
        Assert.Null(Game.Find("toonExplosion(Clone)"));
        Game.Run(3);
        Assert.Null(Game.Find("tube_bottom(Clone) piece"));

        other.transform.position = Game.Shark.transform.position;
        Game.Run(0.1f);
        Assert.True(other == null);
    }

    [Fact]
    public void ShipsPlanesSubmarinesDiversAndPropsAppearAroundTheFishAndGoWhenFar()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.Press("Joystick", 300, 200);
        // Planes fly in the sky, so they stay only while the fish is near the surface.
        Game.RunUntil(() =>
        {
            Game.Player.transform.position = new Vector3(PlayerX, 14);
            return Game.Find("Plane(Clone)") != null;
        }, 40);
        var submarine = Game.Find("Submarine(Clone)");
        var ship = Game.Find("Ship(Clone)");

        Assert.InRange(Game.Find("Seaweed").transform.position.x - Camera.main.transform.position.x, 25, 40);
        Assert.True(Game.Find("DiverSpawner").transform.position.x > 30);
        Assert.InRange(Game.Find("Plane(Clone)").transform.position.y, 20, 47);
        Assert.Equal(17, ship.transform.position.y);
        Assert.InRange(Mathf.Abs(ship.transform.position.x - PlayerX), 10, 200);

        Game.Player.transform.position += Vector3.right * 400;
        Game.Run(0.1f);
        Assert.True(submarine == null);
        Assert.True(ship == null);
    }

    [Fact]
    public void TheCameraFollowsTheFishAndTheSceneryScrollsAndWraps()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.Press("Joystick", 300, 200);
        var camera = Camera.main.transform;
        var layers = new[] { Game.Find("Background1").transform, Game.Find("Background2").transform, Game.Find("Background3").transform };

        Game.RunUntil(() => Game.Find("SpecialBackground") != null, 20);
        Assert.Equal(6, Game.Find("Background").GetComponent<ParallaxBg>().count);
        Assert.Equal(PlayerX, camera.position.x, 1);
        Assert.Equal(2.5f, camera.position.y);
        Assert.Contains(layers, layer => layer.position.x > camera.position.x);
        Assert.Contains(layers, layer => layer.position.x < camera.position.x);
        Assert.Equal(camera.position.x, Game.Find("Planet").transform.position.x, 1);
        Assert.Equal(camera.position.x, Game.Find("Depths").transform.position.x, 1);
        Assert.Equal(PlayerX - 2, Game.Find("Bubbles").transform.position.x, 1);
        Assert.Equal(Game.Find("player-trail").transform.position.x - 0.5f, Game.Find("Stream").transform.position.x, 1);
        Assert.InRange(Game.Find("Cloud1").transform.localPosition.x, -30, 30);

        Game.Player.transform.position = new Vector3(PlayerX, 10);
        Game.Step();
        Assert.Equal(Game.Player.transform.position.y + 2.5f, camera.position.y, 3);
    }

    [Fact]
    public void SoundsPlayThroughTheAudioManagerAndGameSoundsAreMutedAtGameOver()
    {
        Game.Start();
        var audio = AudioManager.Instance;
        Game.Play();
        Assert.Equal("Normal", audio.mixer.current.name);

        Game.Meet(Game.Find("Coin(Clone)"));
        Assert.True(audio.coinAudioSource.isPlaying);
        Game.RunUntil(() => Game.Find("Thunderbolt(Clone)") != null, 5);
        Game.Meet(Game.Find("Thunderbolt(Clone)"));
        Assert.Equal("thunder", audio.gameFxAudioSource.clip.name);
        Assert.True(audio.gameFxAudioSource.isPlaying);

        Game.RunUntil(() => !Game.Player.activeSelf, 15);
        Assert.Equal("omnom", audio.uiFxAudioSource.clip.name);
        Assert.Equal("MutedGameFx", audio.mixer.current.name);
    }
}

/*
 * Tests the world around the fish: pipes that freeze and explode, the ships, planes, submarines,
 * diver and seaweed that appear around it, the camera, the scrolling backgrounds and sound
 * routing. Each test starts a fresh game. It moves the fish or other objects by setting their
 * transforms and advances time before checking names, tags and positions. Pipe fragments all share
 * one name, so CountFragments renames them to count them and then restores the names.
 */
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
        // The test waits until two pipes exist, then runs 0.1 seconds more so that freezing has
        // been applied.
        Game.RunUntil(() => GameObject.FindGameObjectsWithTag("Pipe").Length >= 2);
        Game.Run(0.1f);
        foreach (var far in GameObject.FindGameObjectsWithTag("Pipe"))
        {
            // A pipe within 50 units of the fish is Dynamic; any pipe farther away is Static.
            bool near = Vector3.Distance(far.transform.position, Game.Player.transform.position) < 50;
            Assert.Equal(near ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static, far.GetComponent<Rigidbody2D>().bodyType);
        }
        var pipe = GameObject.FindGameObjectsWithTag("Pipe")[0];
        var other = GameObject.FindGameObjectsWithTag("Pipe")[1];

        Game.Meet(pipe);
        // When the goldfish bumps the pipe, only the impact sound plays. The pipe survives after
        // being moved 30 units right, away from the fish.
        Assert.Equal("impact", AudioManager.Instance.gameFxAudioSource.clip.name);
        pipe.transform.position += Vector3.right * 30;
        Game.Step();
        Assert.True(pipe != null);

        // As the whale, the same contact explodes the pipe.
        PlayerMorphUtil.Instance.ToWhale();
        Game.Meet(pipe);
        Assert.Equal("explosion", AudioManager.Instance.gameFxAudioSource.clip.name);
        Assert.NotNull(Game.Find("tube_bottom(Clone) piece"));
        Assert.NotNull(Game.Find("toonExplosion(Clone)"));
        Game.Step();
        Assert.True(pipe == null);
        // A step later the pipe is destroyed and four fragments remain.
        Assert.Equal(4, CountFragments());
        Game.Run(0.5f);
        // The explosion effect is gone within 0.5 seconds, and the fragments are gone by 3.5
        // seconds.
        Assert.Null(Game.Find("toonExplosion(Clone)"));
        Game.Run(3);
        Assert.Null(Game.Find("tube_bottom(Clone) piece"));

        // FindGameObjectsWithTag no longer returns the exploded pipe, so this picks a live pipe
        // other than `other`.
        var dashed = System.Array.Find(GameObject.FindGameObjectsWithTag("Pipe"), one => one != other);
        // An identity rotation points the dash along +x, at the pipe placed 5 units ahead.
        Game.Player.transform.rotation = Quaternion.identity;
        dashed.transform.position = Game.Player.transform.position + Vector3.right * 5;
        Game.Press("BoostButton", 1700, 200);
        Game.Step();
        Game.Release("BoostButton");
        Game.Step();
        Assert.True(dashed == null);
        // The count is four again, because the earlier fragments have already been removed.
        Assert.Equal(4, CountFragments());

        // A blast 70 away from the fish leaves a pipe frozen beside it where it was, after it thaws too.
        var frozen = System.Array.Find(GameObject.FindGameObjectsWithTag("Pipe"), one => one != other);
        Game.Shark.transform.position = Game.Player.transform.position + Vector3.right * -70;
        // The frozen pipe ends up 74.9 units from the fish, beyond 50, so it is Static.
        frozen.transform.position = Game.Shark.transform.position + Vector3.right * -4.9f;
        frozen.transform.rotation = Quaternion.identity;
        Game.Step();
        // Putting `other` on the shark's position lets the shark ram it, and the blast happens 4.9
        // units from the frozen pipe.
        other.transform.position = frozen.transform.position + Vector3.right * 4.9f;
        Game.Run(0.1f);
        Assert.True(other == null);
        var where = frozen.transform.position;
        Game.Player.transform.position = where + Vector3.right * 40;
        Game.Run(0.2f);
        // Moving the fish to 40 units from the frozen pipe thaws it to Dynamic, and it is still
        // within 0.5 units of where it stood.
        Assert.Equal(RigidbodyType2D.Dynamic, frozen.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(Vector3.Distance(where, frozen.transform.position) < 0.5f);
    }

    // Counts the fragments in the world, renaming each for a moment so that the next can be found.
    static int CountFragments()
    {
        var pieces = new System.Collections.Generic.List<GameObject>();
        for (GameObject piece; (piece = Game.Find("tube_bottom(Clone) piece")) != null; piece.name = "counted") pieces.Add(piece);
        // The names are restored so that later Find calls by name still match these fragments.
        pieces.ForEach(piece => piece.name = "tube_bottom(Clone) piece");
        return pieces.Count;
    }

    [Fact]
    public void ShipsPlanesSubmarinesDiversAndPropsAppearAroundTheFishAndGoWhenFar()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        Game.Press("Joystick", 300, 200);
        // The test waits up to 40 seconds for a plane, and the submarine and ship are looked up at
        // the same moment.
        Game.RunUntil(() => Game.Find("Plane(Clone)") != null, 40);
        var plane = Game.Find("Plane(Clone)");
        var submarine = Game.Find("Submarine(Clone)");
        var ship = Game.Find("Ship(Clone)");

        Assert.InRange(Game.Find("Plane(Clone)").transform.position.y, 20, 47);
        Assert.Equal(17, ship.transform.position.y);
        // The ship sits at y 17 and 10 to 200 units from the fish.
        Assert.InRange(Mathf.Abs(ship.transform.position.x - PlayerX), 10, 200);

        // Once the fish is 400 units further on, the submarine and ship are removed within 0.1
        // seconds.
        Game.Player.transform.position += Vector3.right * 400;
        Game.Run(0.1f);
        Assert.True(submarine == null);
        Assert.True(ship == null);
        // A plane far ahead stays until the fish has passed it.
        Game.Player.transform.position = new Vector3(plane.transform.position.x - 400, 7);
        Game.Run(10.1f);
        Assert.True(plane != null);

        // Each time the fish is far ahead of the diver, the diver is put 20 to 30 ahead of it again.
        var diver = Object.FindObjectOfType<DiverAway>().transform;
        for (int i = 0; i < 2; i++)
        {
            Game.Player.transform.position += Vector3.right * 400;
            Game.RunUntil(() => diver.position.x > PlayerX, 25);
            // The diver reappears 20 to 30 units ahead of the fish.
            Assert.InRange(diver.position.x - PlayerX, 20, 30);
        }

        // The seaweed moves ahead again every 2 or 3 seconds.
        var seaweed = Game.Find("Seaweed").transform;
        // Within 3 seconds the seaweed moves more than 25 units ahead of the camera, and it stays
        // at most 40 ahead.
        Game.RunUntil(() => seaweed.position.x - Camera.main.transform.position.x > 25, 3);
        Assert.InRange(seaweed.position.x - Camera.main.transform.position.x, 25, 40);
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
        // ParallaxBg's count is 6 by the time SpecialBackground appears.
        Assert.Equal(6, Game.Find("Background").GetComponent<ParallaxBg>().count);
        Assert.Equal(PlayerX, camera.position.x, 1);
        // The camera's y is exactly 2.5 here, and once the fish is raised to 10 the camera tracks
        // 2.5 above it.
        Assert.Equal(2.5f, camera.position.y);
        // There are layers on both sides of the camera, so the backgrounds wrap around it.
        Assert.Contains(layers, layer => layer.position.x > camera.position.x);
        Assert.Contains(layers, layer => layer.position.x < camera.position.x);
        Assert.Equal(camera.position.x, Game.Find("Planet").transform.position.x, 1);
        Assert.Equal(camera.position.x, Game.Find("Depths").transform.position.x, 1);
        // Bubbles trail the fish by 2 units, and Stream trails player-trail by 0.5.
        Assert.Equal(PlayerX - 2, Game.Find("Bubbles").transform.position.x, 1);
        Assert.Equal(Game.Find("player-trail").transform.position.x - 0.5f, Game.Find("Stream").transform.position.x, 1);
        // Cloud1 stays within ±30 of its parent.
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
        // During play the mixer's current snapshot is Normal.
        Assert.Equal("Normal", audio.mixer.current.name);

        Game.Meet(Game.Find("Coin(Clone)"));
        Assert.True(audio.coinAudioSource.isPlaying);
        Game.RunUntil(() => Game.Find("Thunderbolt(Clone)") != null, 5);
        Game.Meet(Game.Find("Thunderbolt(Clone)"));
        Assert.Equal("thunder", audio.gameFxAudioSource.clip.name);
        Assert.True(audio.gameFxAudioSource.isPlaying);

        Game.RunUntil(() => !Game.Player.activeSelf, 15);
        // At game over the UI source plays omnom and the mixer switches to MutedGameFx.
        Assert.Equal("omnom", audio.uiFxAudioSource.clip.name);
        Assert.Equal("MutedGameFx", audio.mixer.current.name);
    }
}

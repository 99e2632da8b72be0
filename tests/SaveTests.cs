/*
 * Checks that progress survives a restart and that bad save files are ignored. Each restart passes
 * a folder to Game.Start, and the game reads its save from that folder. The first test collects a
 * coin, turns on no-shark mode and picks the sailfish, then expects all three back after
 * restarting. The second test plants two bad files in its own temp folder and expects a fresh game
 * each time.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressIsSavedEncryptedWhenTheSceneEndsAndLoadedAtTheNextStart()
    {
        Game.Start();
        Game.Play();
        Game.Meet(Game.Find("Coin(Clone)"));
        // Restarting here, within the same test, already shows the collected coin against a target
        // of 500.
        Game.Start(Application.persistentDataPath);
        Assert.Equal("1 / 500", Game.Text("CoinCount"));
        Game.Tap("NoSharkButton");
        PlayerMorphUtil.Instance.ToSailfish();

        Game.Start(Application.persistentDataPath);
        // Read as text, the save must not contain the field name, so the data is not stored as
        // readable fields.
        Assert.DoesNotContain("noSharkMode", File.ReadAllText(Game.SavePath));
        Assert.Equal(1, GameManager.Instance.GeneralCounter);
        Assert.True(GameManager.Instance.NoSharkMode);
        Assert.Equal(PlayerType.SAILFISH, PlayerMorphUtil.Instance.playerType);
        Game.Tap("StartButton");
        Assert.Null(Game.Find("Tutorial"));
    }

    [Fact]
    public void ASaveFileOfAnotherTypeOrATruncatedOneIsRefusedAndTheGameStartsAfresh()
    {
        var folder = Directory.CreateTempSubdirectory("fish-game-").FullName;
        using (var file = File.Create(folder + "/loveyouwhaleymuch.dat"))
        {
            // This file has the expected name but is only a plain BinaryFormatter object, and
            // loading must still leave the counter at 0 and no-shark mode off.
            new BinaryFormatter().Serialize(file, new PersistedData { generalCounter = 5, noSharkMode = true });
        }

        Game.Start(folder);
        Assert.Equal(0, GameManager.Instance.GeneralCounter);
        Assert.False(GameManager.Instance.NoSharkMode);
        Assert.True(Game.Find("GoldfishButton").GetComponent<PlayerSelectBtn>().playerEnabled);

        Game.Play();
        // Ending the scene writes a real save, which is then cut in half: a 200-byte file keeps
        // bytes 0 to 99.
        Game.StartEmpty();
        var saved = File.ReadAllBytes(Game.SavePath);
        File.WriteAllBytes(Game.SavePath, saved[..(saved.Length / 2)]);
        Game.Start(folder);
        Assert.Equal(0, GameManager.Instance.GeneralCounter);
        Assert.True(Game.Find("GoldfishButton").GetComponent<PlayerSelectBtn>().playerEnabled);
    }
}

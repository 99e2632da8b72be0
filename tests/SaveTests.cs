using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressIsSavedEncryptedWhenTheSceneEndsAndLoadedAtTheNextStart()
    {
        Game.Start();
        Game.Tap("NoSharkButton");
        Game.Play();
        PlayerMorphUtil.Instance.ToSailfish();

        Game.Start(Application.persistentDataPath);
        Assert.DoesNotContain("noSharkMode", File.ReadAllText(Game.SavePath));
        Assert.Equal(1, GameManager.Instance.GeneralCounter);
        Assert.True(GameManager.Instance.NoSharkMode);
        Assert.Equal(PlayerType.SAILFISH, PlayerMorphUtil.Instance.playerType);
        Game.Tap("StartButton");
        Assert.Null(Game.Find("Tutorial"));
    }

    [Fact]
    public void ASaveFileOfAnotherTypeIsRefused()
    {
        var folder = Directory.CreateTempSubdirectory("fish-game-").FullName;
        using (var file = File.Create(folder + "/loveyouwhaleymuch.dat"))
        {
            new BinaryFormatter().Serialize(file, new PersistedData { generalCounter = 5, noSharkMode = true });
        }

        Game.Start(folder);
        Assert.Equal(0, GameManager.Instance.GeneralCounter);
        Assert.False(GameManager.Instance.NoSharkMode);
        var refused = Assert.Throws<SerializationException>(() => GameManager.Instance.LoadData());
        Assert.Contains(typeof(PersistedData).FullName, refused.Message);
    }
}

// Starts the game as a player would, through the example's SampleScene builder, with a fresh save
// folder, and acts through the example's taps and finger presses.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

static class Game
{
    public static GameObject Player => SampleScene.Player;
    public static GameObject Shark => SampleScene.Shark;

    /// <summary>A new start of the program: the last scene ends and saves, then SampleScene loads and its first frame runs.</summary>
    public static void Start(string saveFolder = null, System.Action beforeFirstFrame = null)
    {
        StartEmpty();
        Application.persistentDataPath = saveFolder ?? Directory.CreateTempSubdirectory("fish-game-").FullName;
        GameManager.playing = false;
        GameManager.isPauseMenu = false;
        Time.timeScale = 1;
        Random.InitState(7);
        SampleScene.Register();
        SceneManager.LoadScene(SampleScene.Name);
        beforeFirstFrame?.Invoke();
        Engine.Frame(1f / 60);
    }

    /// <summary>Ends the last scene and loads one with no objects; no key, button, axis or touch is held.</summary>
    public static void StartEmpty()
    {
        Engine.RegisterScene("Empty", () => { });
        SceneManager.LoadScene("Empty");
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.SetMouseButton(0, false);
        Input.SetTouches();
        foreach (var key in new[] { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Space }) Input.SetKey(key, false);
    }

    /// <summary>Starts a game from the main menu, through the tutorial on the first one, and waits for the controls.</summary>
    public static void Play()
    {
        Tap("StartButton");
        if (Engine.Find("Tutorial") != null)
        {
            Tap("TutorialPanel1");
            Tap("TutorialPanel2");
            Tap("TutorialPanel3");
            Run(1.1f);
        }
        Run(3.1f);
    }

    public static void Run(float seconds) => Engine.Run(seconds);

    public static void RunUntil(System.Func<bool> condition, float seconds = 5)
    {
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++) Engine.Frame(1f / 60);
        Assert.True(condition());
    }

    public static void Step() => Engine.Frame(Time.fixedDeltaTime);
    public static GameObject Find(string name) => Engine.Find(name);
    public static string Text(string name) => Find(name)?.GetComponent<Text>().text;
    public static void Tap(string name) => Assert.True(Commands.Tap(name), name);
    public static void Press(string name, float x, float y) => Assert.True(Commands.Press(name, x, y), name);
    public static void Release(string name) => Assert.True(Commands.Release(name), name);

    /// <summary>Moves an object onto the fish and runs a physics step, so that they meet.</summary>
    public static void Meet(GameObject thing, float offsetX = 0)
    {
        thing.transform.position = Player.transform.position + new Vector3(offsetX, 0);
        Step();
    }

    public static string SavePath => Application.persistentDataPath + "/loveyouwhaleymuch.dat";
}

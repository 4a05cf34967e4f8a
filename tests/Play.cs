using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the app, driven by the start's own commands; no command may raise an error.
/// </summary>
public class Play
{
    readonly Game game = new Game();
    public string said;

    public string Do(params string[] commands)
    {
        said = string.Concat(commands.Select(game.Run));
        Assert.DoesNotContain("error:", said);
        return said;
    }

    /// <summary>The app opened again, as after a restart: the menu is built anew.</summary>
    public Play Relaunch()
    {
        Application.LoadLevel(0);
        Do("wait 0.05");
        return this;
    }

    /// <summary>The menu of a player who has finished the first-run tutorial.</summary>
    public static Play Menu()
    {
        Play play = new Play();
        PlayerPrefs.SetInt("firstTime", 0);
        return play.Relaunch();
    }

    /// <summary>A fight with the given fighter, started from the menu's Play button.</summary>
    public static Play Fight(int fighter)
    {
        Play play = Menu();
        PlayerPrefs.SetInt(fighter + "", 1);
        DataScript.Instance.SetCurrentId(fighter);
        play.Relaunch().Do("click PlayButton");
        Assert.Equal(1, Application.loadedLevel);
        return play;
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static bool Pressable(string name)
    {
        return Find(name).GetComponent<Selectable>().interactable;
    }

    public static AbstractEnemyScript Enemy(string name)
    {
        GameObject enemy = Find(name);
        return enemy == null ? null : enemy.GetComponent<AbstractEnemyScript>();
    }

    public static PlayerController Fighter
    {
        get { return PlayerController.Instance; }
    }
}

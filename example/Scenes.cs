/*
 * Registers one build action per scene index with the engine: BuildMenu for 0, and BuildGame for 1
 * and 2. The helpers here make objects for those builders: named objects under an optional parent,
 * text labels, buttons with an optional listener and caption, numbered sprites and named audio
 * clips. Common adds a DataScript, an AdmobManager given its package name and reward value, and a
 * SoundManager whose clip fields are all filled.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built in code as the scene files they stand for: 0 the menu, 1 the game and
/// 2 the tutorial (the game with buttons for the tutorial moves).
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, BuildMenu);
        Engine.RegisterScene(1, () => BuildGame(false));
        Engine.RegisterScene(2, () => BuildGame(true));
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Press(string name, GameObject parent, UnityAction onClick, string text = null)
    {
        GameObject go = Make(name, parent);
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        if (text != null)
        {
            // The caption sits on the button's own object, so GetComponent<Text> on the button
            // finds it.
            go.AddComponent<Text>().text = text;
        }
        return button;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        // Names run from prefix plus 0 upward, so Sprites("run", 3) gives run0, run1 and run2.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>Saved data, ads and sounds, in every scene; the first two outlive scene loads.</summary>
    static void Common()
    {
        Make("DataScript").AddComponent<DataScript>();
        AdmobManager ads = Make("AdmobManager").AddComponent<AdmobManager>();
        ads.appPackage = "com.example.game";
        ads.rewardValue = 300;
        GameObject sound = Make("SoundManager");
        // Added first so the AudioSource exists whenever SoundManager's Awake fetches it, even if
        // that Awake runs inside AddComponent.
        sound.AddComponent<AudioSource>();
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.hitSounds = new[] { Clip("hit 1"), Clip("hit 2"), Clip("hit 3") };
        // A clip separate from hitSounds[0], though both carry the name hit 1.
        sounds.hit1Sound = Clip("hit 1");
        sounds.missSound = Clip("miss");
        sounds.clickSound = Clip("click");
        sounds.switchSound = Clip("switch");
        sounds.unlockSound = Clip("unlock");
        sounds.healSound = Clip("heal");
        sounds.swordSound = Clip("sword");
        sounds.explosionSound = Clip("explosion");
        sounds.blastSound = Clip("blast");
        sounds.smallBlastSound = Clip("small blast");
        sounds.skillSound = Clip("skill");
    }
}

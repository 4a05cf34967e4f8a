/*
 * Builds the fight scene in code. It creates shared effects and the game controller, a HUD whose
 * buttons call the controller and the skill instances, hidden pause and game-over panels, three
 * projectile prefabs, the inactive fighters and six enemies. Most of the work is in Fighter, which
 * adds each fighter's components and then registers animator events. Each event gives a state
 * name, a time and a method name, so a skill runs as a timed series of calls. Fighters differ by
 * index: i % 4 picks skill 1, i % 3 picks the centre skill, and i % 2 picks the skill-3
 * projectile.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 1: the fight. Scene 2, the tutorial, adds buttons for the tutorial moves.</summary>
    static void BuildGame(bool tutorial)
    {
        Common();
        SpecialEffectsHelper effects = Make("Effects").AddComponent<SpecialEffectsHelper>();
        // Two hit effects and one skill-hit effect; the sword and dust effects are single objects.
        effects.hitEffects = new[] { Effect("HitEffect1"), Effect("HitEffect2") };
        effects.skillEffects = new[] { Effect("SkillHitEffect") };
        effects.swordSkillEffect = Effect("SwordHitEffect");
        effects.dustEffect = Effect("Dust");
        Make("Blink").AddComponent<BlinkScript>();
        GameController game = Make("GameController").AddComponent<GameController>();
        // The controller starts the fight with 50 coins.
        game.currentCoin = 50;

        GameObject canvas = Make("Canvas");
        GameObject hud = Make("HUD", canvas);
        // This score label goes both to ScorePanel and to every fighter, where the flying centre
        // skill keeps it as txtScore.
        Text score = Label("ScoreText", hud, "");
        score.gameObject.AddComponent<ScorePanel>().text = score;
        UI_Coin coin = Make("CoinText", hud).AddComponent<UI_Coin>();
        coin.text = coin.gameObject.AddComponent<Text>();
        UI_Item item = Make("ItemText", hud).AddComponent<UI_Item>();
        item.text = item.gameObject.AddComponent<Text>();
        // A single health bar object is handed to every fighter.
        GameObject healthBar = Make("HealthBar", hud);
        Press("PauseButton", hud, game.Pause, "Pause");
        Press("ThrowButton", hud, () => PlayerController.Instance.Throw(), "Throw");
        // The four skill button objects are kept so the mana item below can be given them.
        GameObject[] skillButtons =
        {
            SkillButton<Skill1ButtonsControl>("Skill1Button", hud, () => AbstractSkill1.instance.UseSkill()),
            SkillButton<Skill2ButtonsControl>("Skill2Button", hud, () => AbstractSkill2.instance.UseSkill()),
            SkillButton<Skill3ButtonsControl>("Skill3Button", hud, () => AbstractSkill3.instance.UseSkill()),
            SkillButton<SkillCenterButton>("SkillCenterButton", hud, () => AbstractSkillCenter.instance.UseSkill()),
        };
        // Turning is passed to skills 1 to 3 only; the centre skill is not turned.
        Press("TurnLeftButton", hud, () => { AbstractSkill1.instance.TurnLeft(); AbstractSkill2.instance.TurnLeft(); AbstractSkill3.instance.TurnLeft(); }, "Turn left");
        Press("TurnRightButton", hud, () => { AbstractSkill1.instance.TurnRight(); AbstractSkill2.instance.TurnRight(); AbstractSkill3.instance.TurnRight(); }, "Turn right");
        // The button is built with no action because its listener is the Btn_HealthItem added to
        // the same object; the mana button follows the same pattern.
        Button health = Press("HealthButton", hud, null, "");
        health.tag = "HealthButton";
        health.onClick.AddListener(health.gameObject.AddComponent<Btn_HealthItem>().Use);
        Button mana = Press("ManaButton", hud, null, "");
        mana.tag = "ManaButton";
        Btn_ManaItem manaItem = mana.gameObject.AddComponent<Btn_ManaItem>();
        manaItem.buttons = skillButtons;
        mana.onClick.AddListener(manaItem.Use);
        // Only the tutorial scene gets the two step buttons.
        if (tutorial)
        {
            Press("TutorialLeftButton", hud, () => PlayerController.Instance.MoveLeftInTutorial(), "Left");
            Press("TutorialRightButton", hud, () => PlayerController.Instance.MoveRightInTutorial(), "Right");
        }

        // Both panels start inactive; the controller holds references to them so it can show them
        // later.
        PausePanel pause = Make("PausePanel", canvas, false).AddComponent<PausePanel>();
        game.pausePanel = pause.gameObject;
        Press("ResumeButton", game.pausePanel, pause.Resume, "Resume");
        Press("QuitButton", game.pausePanel, pause.Quit, "Quit");
        GameOverPanel over = Make("GameOverPanel", canvas, false).AddComponent<GameOverPanel>();
        game.gameOverPanel = over.gameObject;
        over.txtScore = Label("GameOverScore", game.gameOverPanel, "");
        over.txtHiScore = Label("GameOverHighScore", game.gameOverPanel, "");
        Press("ReplayButton", game.gameOverPanel, over.Replay, "Replay");
        Press("ShareButton", game.gameOverPanel, over.Share, "Share");
        Press("GameOverRateButton", game.gameOverPanel, over.Rate, "Rate");
        Press("BackButton", game.gameOverPanel, over.Back, "Back");

        // The speeds are 8, 10 and 14. The shell is also every fighter's thrown item, and it is
        // the odd-numbered fighters' skill-3 effect.
        GameObject bigbang = Projectile<TienBigbangBall>("Bigbang", 8);
        GameObject shell = Projectile<OcXoay>("Shell", 10);
        shell.AddComponent<ThrowScript>();
        GameObject smallBlast = Projectile<TienBigbangBall>("SmallBlast", 14);
        // Fighter i gets bigbang as its skill-3 effect when i is even and shell when it is odd.
        // Its floatSpeed is 0 in the tutorial and 0.2 otherwise.
        game.players = Enumerable.Range(0, Fighters)
            .Select(i => Fighter(i, healthBar, score, i % 2 == 0 ? bigbang : shell, shell, smallBlast, tutorial ? 0 : 0.2f)).ToArray();

        string[] enemies = { "EnemyL1", "EnemyL2", "EnemyL3", "EnemyR1", "EnemyR2", "EnemyR3" };
        for (int i = 0; i < enemies.Length; i++)
        {
            GameObject enemy = Make(enemies[i]);
            enemy.tag = "Enemy";
            // The first three enemies stand on the left and the last three on the right, at x =
            // -7, -11, -15 and 7, 11, 15.
            enemy.transform.position = new Vector3((i < 3 ? -1 : 1) * (7 + 4 * (i % 3)), 0, 0);
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            // Health is 1, 2, 3 on each side, so the farthest enemy on each side takes the most
            // hits.
            enemy.AddComponent<AbstractEnemyScript>().health = 1 + i % 3;
        }
    }

    static GameObject Effect(string name)
    {
        // Each effect is a prefab given a SpriteRenderer so it can be drawn when spawned.
        GameObject effect = Engine.Prefab(name);
        effect.AddComponent<SpriteRenderer>();
        return effect;
    }

    static GameObject SkillButton<T>(string name, GameObject parent, UnityAction use) where T : AbstractButtonSkill, new()
    {
        // The label is the name without "Button", so "SkillCenterButton" reads "SkillCenter"; the
        // skill-button script of type T sits on the same object.
        Button button = Press(name, parent, use, name.Replace("Button", ""));
        button.gameObject.AddComponent<T>();
        return button.gameObject;
    }

    /// <summary>A flying blast: it explodes on the first enemy it meets, and its clip removes it.</summary>
    static GameObject Projectile<T>(string name, float speed) where T : MonoBehaviour, new()
    {
        GameObject projectile = Engine.Prefab(name);
        projectile.AddComponent<SpriteRenderer>();
        // A trigger collider, so the projectile detects contacts without being pushed by them.
        projectile.AddComponent<BoxCollider2D>().isTrigger = true;
        Animator animator = projectile.AddComponent<Animator>();
        // In the Explosion state, Dissapear is called at 0.3 and RemoveObject at 0.5.
        animator.AddEvent("Explosion", 0.3f, "Dissapear");
        animator.AddEvent("Explosion", 0.5f, "RemoveObject");
        T script = projectile.AddComponent<T>();
        // Only these two script types receive the speed and the 0.1 explosion delay; any other T
        // gets neither.
        if (script is TienBigbangBall ball)
        {
            ball.moveSpeed = speed;
            ball.delayExplosionTime = 0.1f;
        }
        if (script is OcXoay spiral)
        {
            spiral.moveSpeed = speed;
            spiral.delayExplosionTime = 0.1f;
        }
        return projectile;
    }

    static GameObject Child(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject child = Make(name, parent, active);
        // The position is local, so the child moves with its parent.
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>An effect that shows for a moment when a script turns it on.</summary>
    static GameObject Flash(string name, GameObject parent, float time)
    {
        // The flash starts inactive at its parent's origin; BuuCenterObject is given how long it
        // lasts.
        GameObject flash = Child(name, parent, 0, 0, false);
        flash.AddComponent<SpriteRenderer>();
        flash.AddComponent<BuuCenterObject>().time = time;
        return flash;
    }

    /// <summary>
    /// Fighter i, inactive until GameController brings it into play. Every fighter has the four
    /// skills; skill 1 and the centre skill differ from fighter to fighter. The tutorial's dashes do not
    /// set isUsingSkill, so its fighters are built not floating, or a dash would never reach its target.
    /// </summary>
    static GameObject Fighter(int i, GameObject healthBar, Text score, GameObject skill3Effect, GameObject shell, GameObject smallBlast, float floatSpeed)
    {
        // Created inactive and with no parent; tagged Player.
        GameObject f = Make("Fighter" + i, null, false);
        f.tag = "Player";
        f.AddComponent<SpriteRenderer>();
        Animator a = f.AddComponent<Animator>();
        // Kinematic, so the body is moved only by scripts and not by physics forces.
        f.AddComponent<Rigidbody2D>().isKinematic = true;
        f.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        f.AddComponent<DetectorCollision>();
        // The throw point sits at (0.8, 0.2) and the skill point at (1, 0), both in front of the
        // fighter.
        GameObject throwPoint = Child("ThrowPoint", f, 0.8f, 0.2f);
        GameObject skillPoint = Child("SkillPoint", f, 1, 0);

        PlayerController p = f.AddComponent<PlayerController>();
        // Normal and super stats pair up: speed 12 and 18, attack length 1.6 and 2.2, distance 3
        // and 4.
        p.moveSpeed = 12;
        p.attackLength = 1.6f;
        p.distanceMove = 3;
        p.deltaXMoveAfterAtk = 0.5f;
        p.superMoveSpeed = 18;
        p.superAtkLength = 2.2f;
        p.superDistanceMove = 4;
        p.superAtkDamage = 3;
        p.canGetHit = true;
        p.healthBar = healthBar;
        p.missAnimation = Flash("Miss", f, 0.4f);
        p.throwItem = shell;
        p.throwPosition = throwPoint.transform;
        p.floatSpeed = floatSpeed;
        // The chained assignment sets both FLOAT_COOLDOWN and floatCooldown to 1.
        p.FLOAT_COOLDOWN = p.floatCooldown = 1;
        p.timeFloat = 0.5f;
        // The attack and throw events fire at the same time in the normal and super versions of
        // each clip.
        a.AddEvent("Attack", 0.1f, "CastAttack");
        a.AddEvent("AttackSuper", 0.1f, "CastAttack");
        a.AddEvent("Throw", 0.15f, "ThrowItem");
        a.AddEvent("ThrowSuper", 0.15f, "ThrowItem");
        a.AddEvent("Idle", 0, "PreventIsUsingSkillTrueWhenIdle");
        // An idle fighter calls NormalAttack 6 into Idle; a super fighter calls FinishSuperState 8
        // into IdleSuper, and both idle states first call PreventIsUsingSkillTrueWhenIdle.
        a.AddEvent("Idle", 6, "NormalAttack");
        a.AddEvent("IdleSuper", 0, "PreventIsUsingSkillTrueWhenIdle");
        a.AddEvent("IdleSuper", 8, "FinishSuperState");
        f.AddComponent<HealthItem>().effect = Flash("HealEffect", f, 0.5f);
        f.AddComponent<ManaItem>().effect = Flash("ManaEffect", f, 0.5f);
        f.AddComponent<SkillObjectSoundHelper>();

        // Skill 1 plays the state named as the fighter: a beam, a summoned blast, a buff or a transformation.
        GameObject beam = Child("Beam", f, 0, 0, false);
        beam.AddComponent<SpriteRenderer>();
        BoxCollider2D beamBox = beam.AddComponent<BoxCollider2D>();
        beamBox.isTrigger = true;
        beamBox.size = new Vector2(6, 1);
        // A 6 by 1 box centred 3 ahead spans from x = 0 to x = 6 in front of the beam's origin.
        beamBox.offset = new Vector2(3, 0);
        Animator beamClip = beam.AddComponent<Animator>();
        beamClip.defaultState = "Beam";
        // The beam hides itself 0.5 into its Beam clip.
        beamClip.AddEvent("Beam", 0.5f, "Hide");
        beam.AddComponent<PartOfKame>();
        SkillHelper helper = f.AddComponent<SkillHelper>();
        // The two arrays are parallel: position 0 is the beam and position 1 is the skill-3
        // effect, and both use the skill point.
        helper.objects = new[] { beam, skill3Effect };
        helper.transforms = new[] { skillPoint.transform, skillPoint.transform };
        f.AddComponent<AbstractSkill1>().delayToReturnIdle = 0.2f;
        // Skill 1's state takes the fighter's own name, for example "Fighter5".
        string skill1 = f.name;
        // For example, fighter 5 gets case 1 here, since 5 % 4 = 1.
        switch (i % 4)
        {
            case 0:
                a.AddEvent(skill1, 0, "SlowdownWhenUseSkill");
                a.AddEvent(skill1, 0.3f, "NormalWhenUseSkill");
                // Argument 0 is the beam's position in helper.objects.
                a.AddEvent(skill1, 0.3f, "SumonObject", 0);
                a.AddEvent(skill1, 0.9f, "AutoReturnIdleAfterSkill1");
                break;
            case 1:
                // Argument 1 is the skill-3 effect's position in helper.objects.
                a.AddEvent(skill1, 0.2f, "SumonDestroyableObject", 1);
                a.AddEvent(skill1, 0.5f, "AutoReturnIdleAfterSkill1");
                break;
            case 2:
                a.AddEvent(skill1, 0.2f, "BuffAttack");
                a.AddEvent(skill1, 0.2f, "UseItemBonus");
                a.AddEvent(skill1, 0.5f, "AutoReturnIdleAfterSkill1");
                break;
            default:
                // Time is slowed from 0 to 0.4, and the super transformation happens at 0.3,
                // inside that window.
                a.AddEvent(skill1, 0, "SetBatTu");
                a.AddEvent(skill1, 0, "SlowTimeScale");
                a.AddEvent(skill1, 0.3f, "TransformToSuperState");
                a.AddEvent(skill1, 0.4f, "NormalTimeScale");
                a.AddEvent(skill1, 0.5f, "SetBinhThuong");
                a.AddEvent(skill1, 0.5f, "AutoReturnIdleAfterSkill1");
                break;
        }

        // Skill 2: a sword dash.
        ZoroSkill2 dash = f.AddComponent<ZoroSkill2>();
        dash.name = "Skill2";
        dash.skillMoveSpeed = 10;
        dash.skillAttackLength = 1.5f;
        dash.dustTransform = Child("DustPoint", f, -0.5f, -1).transform;
        dash.effect = Flash("Skill2Effect", f, 0.8f);
        dash.delayToReturnIdle = 0.2f;
        // Time is slowed until 0.3, then the dash moves from 0.3 to 0.7 and returns to idle at
        // 0.8.
        a.AddEvent("Skill2", 0, "SlowTimeScale");
        a.AddEvent("Skill2", 0.3f, "NormalTimeScale");
        a.AddEvent("Skill2", 0.3f, "StartMove");
        a.AddEvent("Skill2", 0.3f, "GenDust");
        a.AddEvent("Skill2", 0.3f, "MakeSwordSound1");
        a.AddEvent("Skill2", 0.7f, "FinishMove");
        a.AddEvent("Skill2", 0.8f, "AutoReturnIdleAfterSkill2");

        // Skill 3: a blast thrown ahead.
        BuKhe blast = f.AddComponent<BuKhe>();
        blast.name = "Skill3";
        blast.skillEffect = skill3Effect;
        blast.skillTransform = skillPoint.transform;
        blast.delayToReturnIdle = 0.2f;
        // The effect is spawned 0.2 into the clip, and the fighter returns to idle at 0.5.
        a.AddEvent("Skill3", 0.2f, "GenBuKheSkillEffect");
        a.AddEvent("Skill3", 0.5f, "AutoReturnIdleAfterSkill3");

        // The centre skill: fly and fire while turning, a combo of small blasts, or a jump.
        switch (i % 3)
        {
            // Fighters 0, 3, 6 and so on. Fighter 5 lands in the default case, so it jumps. The
            // pair (i % 4, i % 3) differs for fighters 0 to 11, and fighters 12 to 21 repeat the
            // skills of fighters 0 to 9.
            case 0:
                TienSkillCenter fly = f.AddComponent<TienSkillCenter>();
                fly.deltaYFly = 1;
                fly.skillTime = 2;
                fly.txtScore = score;
                a.AddEvent("SkillCenter", 0, "HideText");
                a.AddEvent("SkillCenter", 0.2f, "Fly");
                a.AddEvent("SkillCenter", 0.3f, "SetIsLooping");
                a.AddEvent("SkillCenter", 0.3f, "ChangeToLoop");
                // The loop adds four summons, at 0, 0.5, 1 and 1.5, because 2 is excluded.
                for (float t = 0; t < 2; t += 0.5f)
                {
                    a.AddEvent("Skill3_Loop", t, "SumonDestroyableObject", 1);
                }
                a.AddEvent("Skill3End", 0.2f, "FlyBack");
                a.AddEvent("Skill3End", 0.3f, "AutoReturnIdleAfterSkillCenter");
                break;
            case 1:
                VegetaComboBlast combo = f.AddComponent<VegetaComboBlast>();
                combo.smallBlast = smallBlast;
                combo.skillTransform = skillPoint.transform;
                combo.skillTime = 1.6f;
                a.AddEvent("SkillCenter", 0.1f, "StartMutiBlast");
                // The loop adds five small blasts, at 0.3, 0.6, 0.9, 1.2 and 1.5, all before the
                // skill time of 1.6.
                for (float t = 0.3f; t < 1.6f; t += 0.3f)
                {
                    a.AddEvent("SkillCenter", t, "GenSmallBlast");
                }
                a.AddEvent("FinishCombo", 0.2f, "AutoReturnIdleAfterSkillCenter");
                break;
            default:
                // The jump's upward force is 300; FallDown and Jump are both called at the start
                // of the clip.
                f.AddComponent<ZoroSkillCenter>().yForce = 300;
                a.AddEvent("SkillCenter", 0, "FallDown");
                a.AddEvent("SkillCenter", 0, "Jump");
                a.AddEvent("SkillCenter", 1.1f, "SumonDestroyableObject", 1);
                a.AddEvent("SkillCenter", 1.2f, "StopInAir");
                a.AddEvent("SkillCenter", 1.3f, "AutoReturnIdleAfterSkillCenter");
                break;
        }
        return f;
    }
}

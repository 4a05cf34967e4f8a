/*
 * Plays whole fights end to end. Play.Fight unlocks and selects a fighter and presses Play on a
 * rebuilt menu. Play.Do then feeds it taps, arrow keys, clicks and waits, and the test checks the
 * fighter, the enemies, the UI texts and the saved coins and items. An enemy is looked up by
 * object name, and null from Enemy counts as killed. Waits such as the 4 seconds before a strike
 * give an enemy time to come within reach.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void ATapDashesAndStrikesAnEnemyInReachAndAMissShowsTheMissEffect()
    {
        Play play = Fight(0);
        // A tap at screen x 500 reads as left. Nothing is in reach yet, so the fighter dashes to x
        // -3 with the miss sound and effect.
        play.Do("tap 500 600", "wait 0.5");
        Assert.Contains("sound: miss", play.said);
        Assert.NotNull(Find("Miss"));
        Assert.Equal(-3, Fighter.transform.position.x, 1);
        // Four seconds later the right enemy is in reach. One strike removes it, the score reads 1
        // and coins go from 3000 to 3010.
        play.Do("wait 4", "tap 1500 600", "wait 0.5");
        Assert.Null(Enemy("EnemyR1"));
        Assert.Equal("1", Text("ScoreText"));
        Assert.Equal(3010, DataScript.coin);
        float x = Fighter.transform.position.x;
        // A tap at screen height 100 must leave the fighter's x unchanged.
        play.Do("tap 1500 100", "wait 0.5");
        Assert.Equal(x, Fighter.transform.position.x);
    }

    [Fact]
    public void AnArrowKeyDashesAndAStrikeTakesOneHealthFromAStrongerEnemy()
    {
        Play play = Fight(0);
        // The first left enemy falls to one strike, but the second keeps 1 health after one.
        play.Do("wait 4", "key LeftArrow", "wait 0.5");
        Assert.Null(Enemy("EnemyL1"));
        play.Do("wait 2", "key LeftArrow", "wait 0.5");
        Assert.Equal(1, Enemy("EnemyL2").health);
        Assert.Equal("left", Fighter.currentDirection);
        // Facing left is a 180 degree turn about y.
        Assert.Equal(180, Fighter.transform.eulerAngles.y);
    }

    [Fact]
    public void HitsTakeHealthWhileBlinkingProtectsAndDeathShowsTheGameOverPanel()
    {
        Play play = Fight(0);
        // By 6.2 seconds one hit has landed, so health 3 of 4 gives a bar scale of 0.75.
        play.Do("wait 6.2");
        Assert.Equal(3, Fighter.currentHealth);
        Assert.Equal(0.75f, Find("HealthBar").transform.localScale.x);
        Assert.False(Fighter.canGetHit);
        // While blinking after a hit the fighter cannot be hit, so calling Die directly leaves
        // health at 3.
        Fighter.Die("left");
        Assert.Equal(3, Fighter.currentHealth);
        play.Do("wait 20");
        Assert.True(Fighter.isDie);
        Assert.Equal(0, Fighter.currentHealth);
        Assert.NotNull(Find("GameOverPanel"));
    }

    [Fact]
    public void TheGameOverPanelShowsTheScoreAndKeepsTheHighScore()
    {
        Play play = Fight(0);
        // A kill at 2.5 seconds and then death give score and high score 1. A replay with no kill
        // shows 0, but the high score stays 1.
        play.Do("wait 2.5", "tap 1500 600", "wait 20");
        Assert.Equal("1", Text("GameOverScore"));
        Assert.Equal("1", Text("GameOverHighScore"));
        play.Do("click ReplayButton", "wait 25");
        Assert.Equal("0", Text("GameOverScore"));
        Assert.Equal("1", Text("GameOverHighScore"));
    }

    [Fact]
    public void AHealthPotionHealsOnlyBelowFullHealthAndIsSpent()
    {
        Play play = Fight(0);
        // At full health the potion is refused and the count stays 1. After one hit it heals to 4
        // and shows the heal effect.
        play.Do("click HealthButton");
        Assert.Equal("1", Text("HealthButton"));
        play.Do("wait 6.2", "click HealthButton");
        Assert.Equal(4, Fighter.currentHealth);
        Assert.Equal("0", Text("HealthButton"));
        Assert.Equal(0, DataScript.Instance.GetNumItemHealth());
        Assert.NotNull(Find("HealEffect"));
    }

    [Fact]
    public void AManaPotionMakesEverySkillButtonUsableAtOnce()
    {
        Play play = Fight(1);
        // Fighter 1's third skill puts its button on cooldown, and one mana potion clears it. A
        // second click with no potion left keeps the count at 0.
        play.Do("click Skill3Button", "wait 1");
        Assert.False(Pressable("Skill3Button"));
        play.Do("click ManaButton");
        Assert.True(Pressable("Skill3Button"));
        Assert.Equal("0", Text("ManaButton"));
        play.Do("click ManaButton");
        Assert.Equal(0, DataScript.Instance.GetNumItemMana());
    }

    [Fact]
    public void ThrowingSpendsAnItemAndTheShellKillsTheEnemyItMeets()
    {
        Play play = Fight(0);
        // A throw takes items from 5 to 4 at once. The shell reaches the right enemy and explodes,
        // and the skill state ends.
        play.Do("click ThrowButton", "wait 0.3");
        Assert.Equal("4", Text("ItemText"));
        Assert.Equal(4, DataScript.item);
        play.Do("wait 1.5");
        Assert.Null(Enemy("EnemyR1"));
        Assert.Contains("sound: explosion", play.said);
        Assert.False(Fighter.isUsingSkill);
    }

    [Fact]
    public void SkillOneFiresABeamAndItsButtonCoolsDownAfterTheSkillEnds()
    {
        Play play = Fight(0);
        // The beam goes the way the fighter faces, right at the start, so only the right enemy
        // dies.
        play.Do("wait 3", "click Skill1Button", "wait 0.6");
        Assert.Null(Enemy("EnemyR1"));
        Assert.NotNull(Enemy("EnemyL1"));
        // After the skill ends the button is not pressable, and it comes back 5 seconds later.
        play.Do("wait 1");
        Assert.False(Pressable("Skill1Button"));
        Assert.False(Fighter.isUsingSkill);
        play.Do("wait 5");
        Assert.True(Pressable("Skill1Button"));
    }

    [Fact]
    public void SkillTwoDashesThroughEnemiesAndSkillThreeThrowsABlast()
    {
        Play play = Fight(0);
        // The dash skill carries the fighter past x 3 through the right enemy and must leave the
        // time scale at 1.
        play.Do("wait 2", "click Skill2Button", "wait 1.5");
        Assert.Null(Enemy("EnemyR1"));
        Assert.True(Fighter.transform.position.x > 3);
        Assert.Equal(1, Time.timeScale);
        // Turning left first aims the third skill at the left enemy.
        play.Do("click TurnLeftButton", "click Skill3Button", "wait 2");
        Assert.Null(Enemy("EnemyL1"));
    }

    [Fact]
    public void TheFlyingCentreSkillRisesFiresWhileTappedTurnsAndComesBack()
    {
        Play play = Fight(0);
        // The flying skill lifts the fighter to height 1 and hides the score text. A tap fires,
        // and both side enemies die before it lands back at 0.
        play.Do("wait 2", "click SkillCenterButton", "wait 0.5");
        Assert.Equal(1, Fighter.transform.position.y, 0);
        Assert.False(Find("ScoreText").GetComponent<UnityEngine.UI.Text>().enabled);
        play.Do("wait 0.3", "tap 500 600", "wait 1.5");
        Assert.Null(Enemy("EnemyR1"));
        Assert.Null(Enemy("EnemyL1"));
        play.Do("wait 1");
        Assert.Equal(0, Fighter.transform.position.y, 0);
        Assert.True(Find("ScoreText").GetComponent<UnityEngine.UI.Text>().enabled);
    }

    [Fact]
    public void TheComboCentreSkillFiresSmallBlastsAndTheJumpCentreSkillLandsAgain()
    {
        Play play = Fight(1);
        play.Do("wait 2", "click SkillCenterButton", "wait 2.5");
        // Said is split into lines, and exactly five of them must be small blast sounds.
        Assert.Equal(5, play.said.Split('\n').Count(l => l.StartsWith("sound: small blast")));
        Assert.Null(Enemy("EnemyR1"));
        // Fighter 2's centre skill jumps above 1.5 and then lands with the skill ended.
        play = Fight(2);
        play.Do("click SkillCenterButton", "wait 0.6");
        Assert.True(Fighter.transform.position.y > 1.5f);
        play.Do("wait 1");
        Assert.Equal(0, Fighter.transform.position.y, 0);
        Assert.False(Fighter.isUsingSkill);
    }

    [Fact]
    public void TheSuperStateLengthensTheStrikeUntilItWearsOff()
    {
        Play play = Fight(3);
        // Fighter 3's first skill starts the super state, which lengthens the strike from 1.6 to
        // 2.2 until it wears off.
        play.Do("click Skill1Button", "wait 1");
        Assert.True(Fighter.isInSuperState);
        Assert.Equal(2.2f, Fighter.attackLength);
        play.Do("wait 3", "tap 1500 600", "wait 0.5");
        Assert.Null(Enemy("EnemyR1"));
        play.Do("wait 9");
        Assert.False(Fighter.isInSuperState);
        Assert.Equal(1.6f, Fighter.attackLength);
    }

    [Fact]
    public void TheAttackBuffKillsAStrongerEnemyInOneStrikeUntilItWearsOff()
    {
        Play play = Fight(2);
        // Fighter 2's first skill raises damage from 1 to 2, so the second right enemy dies to one
        // strike.
        play.Do("click Skill1Button", "wait 1");
        Assert.Equal(2, Fighter.atkDamage);
        play.Do("wait 4", "key RightArrow", "wait 0.5", "wait 1.5", "key RightArrow", "wait 0.5");
        Assert.Null(Enemy("EnemyR2"));
        play.Do("wait 7");
        Assert.Equal(1, Fighter.atkDamage);
    }

    [Fact]
    public void PauseFreezesTheFightResumeGoesOnAndQuitReturnsToTheMenu()
    {
        Play play = Fight(0);
        // While paused, the right enemy stays at x 7 and a tap does not move the fighter. One
        // second after Resume the enemy is at x 6.
        play.Do("click PauseButton", "wait 3", "tap 1500 600");
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(7, Enemy("EnemyR1").transform.position.x, 0);
        Assert.Equal(0, Fighter.transform.position.x, 1);
        play.Do("click ResumeButton", "wait 1");
        Assert.Null(Find("PausePanel"));
        Assert.Equal(6, Enemy("EnemyR1").transform.position.x, 0);
        // A point is added first so that Quit can be seen resetting the current score to 0 and
        // restoring time scale 1.
        DataScript.Instance.AddScore();
        play.Do("click PauseButton", "click QuitButton");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, DataScript.Instance.currentScore);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverReplaysWithReplayCoinsSharesRatesAndGoesBack()
    {
        Play play = Fight(0);
        // Waiting 25 seconds lets the fighter die, so the game over buttons exist. Replay then
        // loads scene 1, with coins at 3050.
        play.Do("wait 25", "click ShareButton", "click GameOverRateButton");
        Assert.Contains("open url: https://www.facebook.com/example.page/", play.said);
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.game", play.said);
        play.Do("click ReplayButton");
        Assert.Contains("scene loaded: 1", play.said);
        Assert.Equal(3050, DataScript.coin);
        Assert.False(Fighter.isDie);
        play.Do("wait 25", "click BackButton");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TheBannerShowsOnLoadAndAnInterstitialShowsOnReplayAndQuitOnlyAfterThirtySeconds()
    {
        // Said holds only the output of the latest Do, so each check covers only the commands just
        // run.
        Assert.Contains("ad: banner shown", new Play().Do("wait 0"));
        Play play = Fight(0);
        play.Do("wait 25", "click ReplayButton");
        Assert.DoesNotContain("interstitial", play.said);
        // Setting the private lastTime field 31 seconds back makes the next replay, and later the
        // Quit, each show an interstitial, which the first replay did not.
        FieldInfo lastTime = typeof(AdmobManager).GetField("lastTime", BindingFlags.NonPublic | BindingFlags.Instance);
        lastTime.SetValue(AdmobManager.Instance, System.DateTime.UtcNow.AddSeconds(-31));
        play.Do("wait 25", "click ReplayButton");
        Assert.Contains("ad: interstitial shown", play.said);
        Assert.Contains("scene loaded: 1", play.said);
        lastTime.SetValue(AdmobManager.Instance, System.DateTime.UtcNow.AddSeconds(-31));
        play.Do("click PauseButton", "click QuitButton");
        Assert.Contains("ad: interstitial shown", play.said);
        Assert.Equal(0, Application.loadedLevel);
    }
}

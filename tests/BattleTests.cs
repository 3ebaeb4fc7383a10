/*
 * Plays campaign and two-player battles through the game loop and checks combat, rewards, saved
 * counters and panels. Every test starts from fresh save data, launches (seeding prefs first
 * through LaunchWith when the start state matters) and presses menu handlers by name. It then
 * advances simulated time with Engine.Run or Engine.Step before asserting on the GameController,
 * Manager and UIManager singletons and on PlayerPrefs. Fights run either through real drags via
 * ShootAt or Program.Drag, or by calling GetHit or the enemy bow's fire methods directly to skip
 * aiming.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    private static StickMan Player => Manager.instance.player1;

    /// <summary>
    /// Returns the first T in Engine.Objects order whose isDie is false, or null when none is
    /// alive; the boss loop below relies on that null to keep going.
    /// </summary>
    private static T Live<T>() where T : StickMan
        => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(s => s != null && !s.isDie);

    /// <summary>
    /// With tutorialPlayed the flag is saved between a first launch and a relaunch, so the campaign
    /// opens as a returning player's would.
    /// </summary>
    private static void StartCampaign(bool tutorialPlayed)
    {
        if (tutorialPlayed) LaunchWith(() => PlayerPrefs.SetInt("IsPlayTutorial", 1));
        else Launch();
        Press("UIManager.PressedModeCampainBtnMainPanel");
    }

    /// <summary>A campaign whose tutorial never ends, so the enemies hold their fire.</summary>
    private static void StartQuietCampaign()
    {
        StartCampaign(false);
        UIManager.instance.animTutorial.enabled = false;
    }

    /// <summary>Drags from the middle of the given half the way a player aims at the target's chest.</summary>
    private static void ShootAt(StickMan shooter, StickMan target, float startX = 640)
    {
        Vector3 from = shooter.bow.BowShaft.transform.position, to = target.armToBowParent.transform.position;
        float dx = Mathf.Abs(to.x - from.x), dy = to.y - from.y, angle = 35 * Mathf.Deg2Rad;
        // Speed is taken as sqrt(9.81·dx² / (2(dx·tan35° − dy))) and made a drag length by the
        // bow's dragToForce: for dx = 10 and dy = 0, 981 / (2·7.00) ≈ 70.1, root ≈ 8.37, then
        // times dragToForce. If dy reaches dx·tan35°, the root is of zero or less and pull becomes
        // infinite or NaN.
        float pull = shooter.bow.dragToForce * Mathf.Sqrt(9.81f * dx * dx / (2 * (dx * Mathf.Tan(angle) - dy)));
        var start = new Vector3(startX, 360);
        // The release point lies pull away from start, down and to the left along the 35° line.
        Program.Drag(start, start - new Vector3(pull * Mathf.Cos(angle), pull * Mathf.Sin(angle)));
        Engine.Run(1.5f);
    }

    [Fact]
    public void CampaignKillsPayThenTheBossComesAndItsDeathWinsTheLevel()
    {
        StartCampaign(true);
        // A 1000 hp pool keeps the player standing through enemy fire, and damage 100 lets one
        // arrow kill, as the next assert requires.
        Player.hp = Player.curHp = 1000;
        Player.bow.damage = 100;
        var enemy = Live<EnemyController>();
        ShootAt(Player, enemy);

        Assert.True(enemy.isDie);
        // Ranges, not exact values: a chest-aimed arrow can land as a body or a head hit, and a
        // head kill pays 2 gold and 2 exp.
        Assert.InRange(GameController.instance.gold, 1, 2);
        Assert.InRange(GameController.instance.exp, 1, 2);
        Assert.True(GameController.instance.score >= 1);
        Engine.Run(1);
        Assert.NotNull(Live<EnemyController>());
        Assert.Equal(1, PlayerPrefs.GetInt("EnemyCount"));

        // At most five more kills while no boss is alive, so a boss that never spawns fails the
        // NotNull below instead of looping.
        for (int i = 0; i < 5 && Live<BossController>() == null; i++)
        {
            ShootAt(Player, Live<EnemyController>());
            Engine.Run(1.5f);
        }
        var boss = Live<BossController>();
        Assert.NotNull(boss);
        Assert.True(UIManager.instance.animBoss.activeSelf);
        // With 10 hp here, the player's damage of 100 ends the boss in one arrow.
        Assert.Equal(10, boss.hp);
        ShootAt(Player, boss);
        Engine.Run(3.5f);

        Assert.Equal(2, GameController.instance.level);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(UIManager.instance.endWinModeCampainPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CountPassLevel"));
        AssertNoErrors();
    }

    [Fact]
    public void ThePlayerKilledEndsTheRunOnTheLosePanelAtTheSameLevel()
    {
        // Past the first kill, so the heal item tutorial does not hold the enemy's aim.
        LaunchWith(() =>
        {
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
            PlayerPrefs.SetInt("EnemyCount", 1);
        });
        Press("UIManager.PressedModeCampainBtnMainPanel");
        var enemy = Live<EnemyController>();
        // GetHit with the enemy's full hp on the body kills it without flying an arrow.
        enemy.GetHit(enemy.hp, "Body", null, null, 0);
        Engine.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("CurScore"));
        // At 1 hp any enemy hit is fatal, and 20 s gives the enemy time to land one.
        Player.hp = Player.curHp = 1;
        Engine.Run(20);

        Assert.True(Player.isDie);
        Assert.True(Manager.instance.isEndGame);
        Assert.True(UIManager.instance.endLoseModeCampainPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        // After the loss the current score resets to 0 in memory and prefs, while the 1 point
        // earned survives as the best score and on the lose panel.
        Assert.Equal((0, 0), (GameController.instance.score, PlayerPrefs.GetInt("CurScore")));
        Assert.Equal((1, 1), (GameController.instance.bestScore, PlayerPrefs.GetInt("BestScore")));
        Assert.Equal("1", UIManager.instance.scoreTxtEndLoseGameModeCampain.text);
        Press("UIManager.PressedRestartLoseGameModeCampain");
        Assert.False(Player.isDie);
        Assert.True(UIManager.instance.modeCampainPanel.activeSelf);
        Assert.Equal("0", UIManager.instance.scoreTxtModeCampainPanel.text);
        AssertNoErrors();
    }

    [Fact]
    public void HealUsesAnItemThenBuysOneForGoldAndNotBelowIt()
    {
        LaunchWith(() =>
        {
            PlayerPrefs.SetInt("Heal", 1);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Gold", 150);
        });
        Press("UIManager.PressedModeCampainBtnMainPanel");
        UIManager.instance.animTutorial.enabled = false;
        Player.curHp = 2;
        Press("UIManager.PressedHealBtnModeCampain");
        Assert.Equal(Player.hp, Player.curHp);
        Assert.Equal(0, GameController.instance.heal);
        Assert.Equal(1, PlayerPrefs.GetInt("UseNHeal"));

        Player.curHp = 2;
        Press("UIManager.PressedHealBtnModeCampain");

        Assert.Equal(Player.hp, Player.curHp);
        // With no items left, the second heal is bought for gold: 150 falls to 50, so one costs
        // 100.
        Assert.Equal(50, GameController.instance.gold);
        // The remaining 50 is below that price, so the heal label empties and its image stops
        // taking raycasts.
        Assert.Equal("", UIManager.instance.healTxtModeCampainPanel.text);
        Assert.False(UIManager.instance.healImgModeCampainPanel.raycastTarget);
        AssertNoErrors();
    }

    [Fact]
    public void AnEnemysAimedShotHitsThePlayerAndAShieldBlocksIt()
    {
        StartQuietCampaign();
        var enemy = Live<EnemyController>();
        void Shoot()
        {
            // The true flag asks for a hitting solution, false for a missing one; the arrow then
            // flies along (1, tan angleAutoFire) scaled by forceAutoFire.
            enemy.bow.CaculateAngleAndForceToTarget(true);
            enemy.bow.FireArrow(new Vector3(1, Mathf.Tan(enemy.bow.angleAutoFire), 0) * enemy.bow.forceAutoFire, true);
            Engine.Run(2);
        }
        Shoot();
        // Compared to 3 decimals since hp are floating point.
        Assert.Equal(Player.hp - enemy.damage, Player.curHp, 3);

        Press("UIManager.PressedShieldBtnModeCampain");
        Assert.True(Player.effectShield.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("UseNShield"));
        Shoot();
        Assert.Equal(Player.hp - enemy.damage, Player.curHp, 3);
        // The shield is gone within the 6 s after its press (2 s in Shoot plus these 4).
        Engine.Run(4);
        Assert.False(Player.effectShield.activeSelf);
    }

    [Fact]
    public void AMissedShotFliesPastThePlayer()
    {
        StartQuietCampaign();
        var enemy = Live<EnemyController>();
        enemy.bow.CaculateAngleAndForceToTarget(false);
        enemy.bow.FireArrow(new Vector3(1, Mathf.Tan(enemy.bow.angleAutoFire), 0) * enemy.bow.forceAutoFire, true);
        var arrow = Engine.Objects.Last(o => o.GetComponent<Arrow>() != null).transform;
        float from = arrow.position.x, to = from;
        // Up to 300 frames, stopping once arrow compares equal to null; to keeps the last x read.
        for (int i = 0; i < 300 && arrow != null; i++)
        {
            to = arrow.position.x;
            Engine.Step();
        }

        // The shot started right of x = 0 and ended left of the player, so it flew past instead of
        // hitting.
        Assert.True(from > 0 && to < Player.transform.position.x, $"from {from} to {to}");
        Assert.Equal(Player.hp, Player.curHp);
    }

    [Fact]
    public void ALongerDragShootsFarther()
    {
        StartQuietCampaign();
        float Reach(float pull)
        {
            // Each drag goes from (640, 360) down and left by pull on both axes, so only its
            // length differs between calls.
            Program.Drag(new Vector3(640, 360), new Vector3(640 - pull, 360 - pull));
            var arrow = Engine.Objects.Last(o => o.GetComponent<Arrow>() != null).transform;
            float x = arrow.position.x;
            // x ends as the last position read while the arrow is above y = -3, capped at 300
            // steps.
            for (int i = 0; i < 300 && arrow.position.y > -3; i++)
            {
                x = arrow.position.x;
                Engine.Step();
            }
            Engine.Run(3);
            return x;
        }
        float near = Reach(100), far = Reach(160);

        Assert.True(far > near + 1, $"{near} then {far}");
        Assert.Equal(2, PlayerPrefs.GetInt("ArrowShootedCount"));
    }

    [Fact]
    public void AHeadKillPaysDoubleAndCountsAHeadshot()
    {
        StartQuietCampaign();
        var enemy = Live<EnemyController>();
        enemy.GetHit(enemy.hp, "Head", null, null, 0);
        Engine.Run(1);

        Assert.Equal(2, GameController.instance.gold);
        Assert.Equal(2, GameController.instance.exp);
        Assert.Equal(1, PlayerPrefs.GetInt("HeadshotCount"));
    }

    [Fact]
    public void BeforeTheTutorialEndsTheEnemyHoldsItsFire()
    {
        StartCampaign(false);
        Engine.Run(2.5f);
        Assert.Equal(0, GameController.instance.isPlayTutorial);
        Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<Arrow>() != null);

        Engine.Run(20);

        // With the animator left running, the tutorial ends, saves its flag as 1, and the enemy's
        // arrows then cost the player hp.
        Assert.Equal(1, PlayerPrefs.GetInt("IsPlayTutorial"));
        Assert.True(Player.curHp < Player.hp);
        AssertNoErrors();
    }

    [Fact]
    public void AfterTheFirstKillTheHealItemTutorialWaitsForAHitThenPointsAtHeal()
    {
        StartCampaign(true);
        var enemy = Live<EnemyController>();
        enemy.GetHit(enemy.hp, "Body", null, null, 0);
        Engine.Run(2.5f);
        Assert.True(Manager.instance.tutorialItem1.activeInHierarchy);
        Assert.NotEqual(0, Manager.instance.autoExactly);

        // Lowering curHp directly takes the place of the hit the hint waits for; 3.5 s later the
        // second hint, pointing at heal, replaces the first.
        Player.curHp = 1;
        Engine.Run(3.5f);

        Assert.False(Manager.instance.tutorialItem1.activeSelf);
        Assert.True(Manager.instance.tutorialItem2.activeInHierarchy);
        Assert.Equal(2, Manager.instance.autoExactly);
        AssertNoErrors();
    }

    [Fact]
    public void APlayersArrowThroughTheShownDodgeZoneTeleportsTheBoss()
    {
        StartQuietCampaign();
        Manager.instance.SpawnStickManBoss(0, Vector2.zero, false);
        Engine.Run(0.2f);
        var boss = Live<BossController>();
        boss.checkTeleport.SetActive(true);
        Vector3 before = boss.transform.position;
        ShootAt(Player, boss);

        // The boss left its spot (idPostion no longer 0, position changed), is still active, took
        // no damage, and the teleport effect shows.
        Assert.NotEqual(0, boss.idPostion);
        Assert.NotEqual(before, boss.transform.position);
        Assert.True(boss.gameObject.activeSelf);
        Assert.Equal(boss.hp, boss.curHp);
        Assert.True(Manager.instance.effectTeleport.activeSelf);
    }

    [Fact]
    public void TheBarrierStopsArrows()
    {
        StartQuietCampaign();
        Manager.instance.barrier.gameObject.SetActive(true);
        // The barrier stands at x = 0, 4 units tall, between the fighters, with its component
        // disabled while the object stays active.
        Manager.instance.barrier.transform.position = new Vector3(0, 0.5f, 0);
        Manager.instance.barrier.transform.localScale = new Vector3(1, 4, 1);
        Manager.instance.barrier.enabled = false;
        var enemy = Live<EnemyController>();
        enemy.bow.CaculateAngleAndForceToTarget(true);
        enemy.bow.FireArrow(new Vector3(1, Mathf.Tan(enemy.bow.angleAutoFire), 0) * enemy.bow.forceAutoFire, true);
        var arrow = Engine.Objects.Last(o => o.GetComponent<Arrow>() != null);
        Engine.Run(0.8f);

        Assert.Equal(Player.hp, Player.curHp);
        // The arrow was reparented to the barrier, so it stuck there and the player's hp is
        // unchanged.
        Assert.Same(Manager.instance.barrier.transform, arrow.transform.parent);
    }

    [Fact]
    public void TwoPlayersScoreHitsAndTheClockEndsTheMatch()
    {
        Launch();
        Press("UIManager.PressedMode2PlayerBtnMainPanel");
        var left = Manager.instance.player1;
        var right = Manager.instance.player2;
        ShootAt(left, right, 320);

        Assert.InRange(GameController.instance.score1, 1, 2);
        Assert.Equal("" + GameController.instance.score1, UIManager.instance.scorePlayer1TxtMode2Player.text);
        Assert.Equal(right.hp, right.curHp);
        // A drag on the left half, aimed with the right player's geometry, scores nothing for
        // player 2.
        ShootAt(right, left, 320);
        Assert.Equal(0, GameController.instance.score2);

        // 90 s runs out the match clock, with player 1 ahead.
        Engine.Run(90);

        Assert.True(UIManager.instance.endgamePvPPanel.activeSelf);
        Assert.Equal("Player 1 Win", UIManager.instance.noticeEndgameModePvP.text);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayMode2PlayerNTime"));
        Press("UIManager.PressedReplayBtnEndGamePvP");
        Assert.Equal(0, GameController.instance.score1);
        Assert.False(UIManager.instance.endgamePvPPanel.activeSelf);

        // With control on the right, saved from an earlier launch, player 1 stands, aims and
        // scores on the right.
        PlayerPrefs.SetInt("Control", 1);
        // Relaunch resets the engine but not PlayerPrefs, so the saved Control of 1 applies.
        Relaunch();
        Press("UIManager.PressedMode2PlayerBtnMainPanel");
        right = Manager.instance.player1;
        left = Manager.instance.player2;
        Assert.True(right.transform.position.x > 0);
        ShootAt(right, left, 960);

        Assert.InRange(GameController.instance.score1, 1, 2);
        Assert.Equal("" + GameController.instance.score1, Find<Text>("ScoreRight").text);
        Assert.Equal("0", Find<Text>("ScoreLeft").text);
        AssertNoErrors();
    }

    [Fact]
    public void WhileAPlayerDrawsItsOwnLineShowsTheArcItsArrowFlies()
    {
        Launch();
        Press("UIManager.PressedMode2PlayerBtnMainPanel");
        var line = UIManager.instance.lineHintFire2;
        Input.SetMouse(new Vector3(960, 360), true);
        Engine.Step();
        Input.SetMouse(new Vector3(820, 250), true);
        Engine.Step();
        Assert.Equal(0, UIManager.instance.lineHintFire1.positionCount);
        Assert.Equal(20, line.positionCount);
        Assert.Equal(Manager.instance.player2.bow.BowShaft.transform.position, line.GetPosition(0));
        Vector3 at = line.GetPosition(6);

        // Release fires and clears the line; the assertion below ties point 6 to where the arrow
        // is 0.3 s later, within 0.1 units.
        Input.SetMouse(new Vector3(820, 250), false);
        Engine.Step();
        Assert.Equal(0, line.positionCount);
        var arrow = Engine.Objects.Last(o => o.GetComponent<Arrow>() != null).transform;
        Engine.Run(0.3f);
        Assert.True(Vector3.Distance(arrow.position, at) < 0.1f, $"{arrow.position} against {at}");
    }
}

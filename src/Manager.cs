using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the battles: the campaign (the player against archers, then the level's boss) and the
/// two-player match. It spawns the figures under characterTF and ends each game.
/// </summary>
public class Manager : MonoBehaviour
{
    public static Manager instance;

    [HideInInspector] public StickMan player1;
    [HideInInspector] public StickMan player2;
    public GameObject playerPrefab;
    public GameObject enemyPrefab;
    public GameObject bossPrefab;
    public GameObject healthBarPrefab;
    public Transform characterTF;
    public GameObject[] bows;
    public OutfitOfPlayer[] outfitOfPlayers;
    public ScriptableObjectDataBoss dataBoss;
    public BarrierController barrier;
    [HideInInspector] public int expEnough;
    [HideInInspector] public bool isEndGame;
    [HideInInspector] public bool isRevive;
    [HideInInspector] public bool isSpawnBoss;
    [HideInInspector] public int autoExactly;
    public GameObject bgTutorialItem, tutorialItem, tutorialItem1, tutorialItem2;
    public GameObject effectTeleport;
    public AudioSource audioGold;
    private bool isRunMode2Player;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        DailyBonusManager.instance.OnStart();
        // The scene's score labels stand for control on the left; a saved right-hand control
        // swaps them as the setting's button does.
        if (GameController.instance.control == 1)
        {
            UIManager.instance.ConvertScoreTxtMode2PlayerFollowControl();
        }
    }

    void Update()
    {
        if (isRunMode2Player && GameController.instance.stateGame == StateGame.RunningGame)
        {
            GameController.instance.timePlayCurMode2Player += Time.deltaTime;
            int left = Mathf.Max(0, GameController.instance.timeMode2Player - (int)GameController.instance.timePlayCurMode2Player);
            UIManager.instance.SetTimeTxtMode2Player(left);
            if (left == 0)
            {
                isRunMode2Player = false;
                GameController.instance.stateGame = StateGame.EndGame;
                UIManager.instance.OnEndGamePvP();
            }
        }
    }

    /// <summary>
    /// 1 when the player stands on the left (control 0) and the enemies on the right, -1 mirrored.
    /// </summary>
    private float Side
    {
        get { return GameController.instance.control == 0 ? 1 : -1; }
    }

    private Boss1 LevelBoss
    {
        get { return dataBoss.listBosses[(GameController.instance.level - 1) % dataBoss.listBosses.Count]; }
    }

    private int BlackListIndex
    {
        get { return (GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1); }
    }

    public void OnStartGameModeCampain()
    {
        ClearField();
        GameController.instance.isPlayMode2Player = false;
        GameController.instance.exp = 0;
        isSpawnBoss = false;
        isEndGame = false;
        isRevive = false;
        autoExactly = 0;
        expEnough = LevelBoss.expEnough;
        barrier.gameObject.SetActive(LevelBoss.isBarrier);
        if (LevelBoss.isBarrier)
        {
            barrier.OnStart();
        }

        player1 = SpawnFigure(playerPrefab, new Vector3(-Side * Mathf.Abs(playerPrefab.transform.position.x), playerPrefab.transform.position.y, 0), Side,
            GameController.instance.currentBow, GameController.instance.currentOutfit);
        player1.bow.damage += 0.3f * UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * player1.bow.damage;
        player1.healthBar = healthBarPrefab.Spawn(player1.transform, new Vector3(0, 2.2f, 0)).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();

        int slot = Random.Range(0, enemyPrefab.GetComponent<EnemyController>().postionEnemys.Length);
        RespawnStickManEnemy(slot, Vector2.zero, false);

        UIManager.instance.SetProgressBarLevel(expEnough);
        GameController.instance.countPlay++;
        PlayerPrefs.SetInt("PlayModeCampainNTime", PlayerPrefs.GetInt("PlayModeCampainNTime") + 1);
        JalvenorCoiLamCCGiKoBiet.instance.OnStartGame();
    }

    /// <summary>
    /// A figure facing the other side, with the bow and outfit of those ids (outfit below 0: none);
    /// hp is the prefab's 6, plus the outfit's bonus and upgrades, as the store panels show it.
    /// </summary>
    private StickMan SpawnFigure(GameObject prefab, Vector3 position, float facing, int idBow, int idOutfit)
    {
        GameObject figure = Instantiate(prefab, characterTF);
        figure.transform.position = position;
        figure.transform.localScale = new Vector3(facing * Mathf.Abs(figure.transform.localScale.x), figure.transform.localScale.y, 1);
        StickMan stickMan = figure.GetComponent<StickMan>();
        stickMan.bow = Instantiate(bows[idBow], stickMan.armToBowParent.transform).GetComponent<BowScript>();
        stickMan.bow.stickMan = stickMan;

        if (idOutfit >= 0)
        {
            OufitController outfit = Instantiate(outfitOfPlayers[idOutfit].outfit, figure.transform).GetComponent<OufitController>();
            outfit.stickMan = figure.transform;
            outfit.SetOutfit();
            outfit.AddHelmet();
            outfit.AddHp();
            stickMan.hp += outfit.hpUpgraded * UpgradeManager.instance.outfitLevel[idOutfit];
        }
        stickMan.curHp = stickMan.hp;
        return stickMan;
    }

    /// <summary>
    /// A point of the slot's range, on the enemies' side.
    /// </summary>
    private Vector3 SlotPosition(int idPostion)
    {
        PostionEnemy slot = enemyPrefab.GetComponent<EnemyController>().postionEnemys[idPostion];
        return new Vector3(Side * Random.Range(slot.minXAndY.x, slot.maxXAndY.x), slot.minXAndY.y, 0);
    }

    public void RespawnStickManEnemy(int idPostion, Vector2 position, bool isMove)
    {
        if (isEndGame)
        {
            return;
        }
        List<int> singleBows = GameController.instance.bow1;
        int idBow = singleBows.Count > 0 ? singleBows[Random.Range(0, singleBows.Count)] : 0;
        EnemyController enemy = (EnemyController)SpawnFigure(enemyPrefab, SlotPosition(idPostion), -Side, idBow, -1);
        enemy.idPostion = idPostion;
        enemy.isMove = isMove;
        int level = GameController.instance.level;
        enemy.OnStart(1 + 0.05f * level, 2 + 0.3f * level);
        enemy.bow.damage = enemy.damage;
        enemy.healthBar = healthBarPrefab.Spawn(enemy.transform, new Vector3(0, 2.2f, 0)).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
    }

    public void SpawnStickManBoss(int idPostion, Vector2 position, bool isMove)
    {
        Boss1 data = LevelBoss;
        BossController boss = (BossController)SpawnFigure(bossPrefab, SlotPosition(idPostion), -Side,
            UIManager.instance.bowBlackLists[BlackListIndex], UIManager.instance.outfitBlackLists[BlackListIndex]);
        boss.idPostion = idPostion;
        boss.OnStart(data.damage, data.hp);
        boss.isMove = data.isMove;
        boss.bow.damage = data.damage;
        boss.SpawnHealthBar();
        if (data.countSpawnEnemyWithBoss)
        {
            int count = Random.Range(data.minSpawnEnemy, data.maxSpawnEnemy + 1);
            for (int i = 0; i < count; i++)
            {
                RespawnStickManEnemy((idPostion + 1 + i) % boss.postionEnemys.Length, position, isMove);
            }
        }
    }

    /// <summary>
    /// The boss is dead: the level goes up and is saved, then the win panel opens, with the list's
    /// completion wheel when that boss was the list's last.
    /// </summary>
    public void OnEndWinGameCampain()
    {
        isEndGame = true;
        GameController.instance.level++;
        PlayerPrefs.SetInt("Level", GameController.instance.level);
        PlayerPrefs.SetInt("CountPassLevel", PlayerPrefs.GetInt("CountPassLevel") + 1);
        if (player1 != null && player1.curHp >= player1.hp)
        {
            PlayerPrefs.SetInt("WinAbsoluteNTime", PlayerPrefs.GetInt("WinAbsoluteNTime") + 1);
        }
        ClearField();
        if (GameController.instance.level > GameController.instance.endLv)
        {
            // The list's last boss is beaten: its wheel opens over the win panel, which names the
            // new list's first boss.
            UIManager.instance.OnCompleteBlackListPanel(true);
            UIManager.instance.OnWinGameModeCampain(false);
        }
        else
        {
            UIManager.instance.OnWinGameModeCampain(true);
        }
    }

    /// <summary>
    /// Two human figures face each other with the equipped bow, player 1 on the control setting's
    /// side; each aims from its half of the screen, and the clock runs to timeMode2Player.
    /// </summary>
    public void OnStartGameMode2Player()
    {
        ClearField();
        GameController.instance.isPlayMode2Player = true;
        GameController.instance.score1 = 0;
        GameController.instance.score2 = 0;
        GameController.instance.headShot1 = 0;
        GameController.instance.headShot2 = 0;
        GameController.instance.timePlayCurMode2Player = 0;
        float x = Side * Mathf.Abs(playerPrefab.transform.position.x);
        player1 = SpawnFigure(playerPrefab, new Vector3(-x, playerPrefab.transform.position.y, 0), Side, GameController.instance.currentBow, GameController.instance.currentOutfit);
        player2 = SpawnFigure(playerPrefab, new Vector3(x, playerPrefab.transform.position.y, 0), -Side, GameController.instance.currentBow, GameController.instance.currentOutfit);
        player1.bow.aimSide = 1 + GameController.instance.control;
        player2.bow.aimSide = 2 - GameController.instance.control;
        isRunMode2Player = true;
        PlayerPrefs.SetInt("PlayMode2PlayerNTime", PlayerPrefs.GetInt("PlayMode2PlayerNTime") + 1);
    }

    /// <summary>
    /// A hit in the two-player match scores for the shooter, a head hit twice and as a headshot.
    /// </summary>
    public void OnHitMode2Player(StickMan target, string bodyPart)
    {
        bool isPlayer1 = target == player2;
        int points = bodyPart.Equals("Head") ? 2 : 1;
        if (isPlayer1)
        {
            GameController.instance.score1 += points;
            GameController.instance.headShot1 += points - 1;
        }
        else
        {
            GameController.instance.score2 += points;
            GameController.instance.headShot2 += points - 1;
        }
        UIManager.instance.SetScoreTxtPlayer(isPlayer1);
    }

    public void OnEndGamePvP()
    {
        isRunMode2Player = false;
        GameController.instance.isPlayMode2Player = false;
        ClearField();
    }

    private void ClearField()
    {
        foreach (Transform child in characterTF)
        {
            Destroy(child.gameObject);
        }
        player2 = null;
    }
}

/*
 * Holds the game-state enum, static geometry and connectivity helpers, and the GameController
 * singleton. The singleton persists across scenes and, on Start, loads saved settings and progress
 * from PlayerPrefs, migrates gold into ObscuredPrefs once, picks a random background, and measures
 * the screen in world units. It also derives a pack tier from three access flags and sorts bow
 * indices into lists by arrow type. Other scripts read these public fields through
 * GameController.instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum StateGame
{
    MainMenu,
    RunningGame,
    Pause,
    StartGame,
    EndGame
}

public static class GamePlayProcess
{
    /// <summary>
    /// Mirrors an angle in radians across the vertical axis. For example, π/6 becomes 5π/6 and −π/6
    /// becomes −5π/6. Zero falls into the second branch and gives −π.
    /// </summary>
    public static float CaculateAngle(float angle)
    {
        float mirrored = 0;
        if (angle > 0)
        {
            mirrored = Mathf.PI - angle;
        }
        else
        {
            mirrored = -(Mathf.PI + angle);
        }

        return mirrored;
    }

    /// <summary>
    /// Requires distinct centers, since d = 0 divides by zero. When the circles do not meet, h is
    /// forced to 0 and the point between the centers is returned. isDirRight picks the point to the
    /// right of the line from center 0 to center 1. For example, circles at (0,0) and (8,0), both
    /// with radius 5, give (4,−3) when isDirRight is true and (4,3) when it is false.
    /// </summary>
    public static Vector2 FindCircleIntersection(float x0, float y0, float r0,
                                  float x1, float y1, float r1, bool isDirRight)
    {
        float a, dx, dy, d, h, rx, ry;
        float x2, y2;

        /* dx and dy are the vertical and horizontal distances between
         * the circle centers.
         */
        dx = x1 - x0;
        dy = y1 - y0;

        /* Determine the straight-line distance between the centers. */
        d = Mathf.Sqrt((dy * dy) + (dx * dx));

        /* 'point 2' is the point where the line through the circle
         * intersection points crosses the line between the circle
         * centers.  
         */

        /* Determine the distance from point 0 to point 2. */
        a = ((r0 * r0) - (r1 * r1) + (d * d)) / (2.0f * d);

        /* Determine the coordinates of point 2. */
        x2 = x0 + (dx * a / d);
        y2 = y0 + (dy * a / d);

        /* Determine the distance from point 2 to either of the
         * intersection points.
         */

        if ((r0 * r0) > (a * a)) h = Mathf.Sqrt((r0 * r0) - (a * a)); else h = 0;

        /* Now determine the offsets of the intersection points from
         * point 2.
         */
        rx = -dy * (h / d);
        ry = dx * (h / d);
        /* Determine the absolute intersection points. */
        if (isDirRight)
        {
            return new Vector2(x2 - rx, y2 - ry);
        }
        else
        {
            return new Vector2(x2 + rx, y2 + ry);
        }
    }



    /// <summary>
    /// Coroutine that requests a web page and reports true to the callback when the request
    /// finishes without an error, and false otherwise. The callback runs before the request is
    /// disposed.
    /// </summary>
    public static IEnumerator CheckInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
        www.Dispose();
    }
}

public enum Mode
{
    Campain,
}

public class GameController : MonoBehaviour
{
    public static GameController instance;

    public Mode modePlay;

    public StateGame stateGame;

    [HideInInspector]
    public int startLv;
    [HideInInspector]
    public int endLv;
    /// <summary>
    /// −1 until some other code sets it.
    /// </summary>
    [HideInInspector]
    public int curBlackBlist = -1;

    [HideInInspector]
    public int control;
    [HideInInspector]
    public int sound;

    [HideInInspector]
    public int music;
    [HideInInspector]
    public int language;
    [HideInInspector]
    public int gold;
    [HideInInspector]
    public int maxGold;
    [HideInInspector]
    public int level;
    [HideInInspector]
    public int bestScore;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public int currentBow;
    [HideInInspector]
    public int currentOutfit;

    [HideInInspector]
    public int isVipAccess;

    [HideInInspector]
    public int isProAccess;
    [HideInInspector]
    public int isMasterAccess;
    [HideInInspector]
    public int isPlayTutorial;

    [HideInInspector]
    public int maxLevel;

    [HideInInspector]
    public int heal;
    [HideInInspector]
    public int shield;

    [HideInInspector]
    public int countWatchAdsBonus;

    [HideInInspector]
    public int exp;

    [HideInInspector]
    public int score1;

    [HideInInspector]
    public int score2;

    [HideInInspector]
    public int headShot1;

    [HideInInspector]
    public int headShot2;

    [HideInInspector]
    public int countPlay;

    [HideInInspector]
    public int isSpawnSuperHintFire;
    [HideInInspector]
    public int countArrow;
    public bool isShowRatePanel;
    public int rdBG;
    public Image bgImg;
    public Sprite[] bg;
    public Sprite[] cloud1;
    public Sprite[] cloud2;
    public int typePack;

    /// <summary>
    /// World coordinates of the screen's top edge and right edge, measured from the main camera in
    /// Start.
    /// </summary>
    [HideInInspector]
    public float height;

    [HideInInspector]
    public float width;

    public GameObject[] bows;

    public OutfitOfPlayer[] outfitOfPlayers;

    public List<int> bow1;

    public List<int> bow2Together;
    public List<int> bow2Discrete;

    public List<int> bow3Discrete;
    public List<int> bow3Together;

    public bool isPlayMode2Player = false;
    public int timeMode2Player;

    public float timePlayCurMode2Player = 0;

    public bool isSpawnVideo;
    public bool isVideoReady;

    private void Awake()
    {
        // The first instance is kept as the singleton and survives scene loads; a copy from a
        // later load of its scene destroys itself.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Random.Range with ints excludes the upper bound, so bg must hold at least one sprite.
        rdBG = UnityEngine.Random.Range(0, bg.Length);
        bgImg.sprite = bg[rdBG];

        width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        height = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;

        startLv = PlayerPrefs.GetInt("StartLv");
        endLv = PlayerPrefs.GetInt("EndLv");

        control = PlayerPrefs.GetInt("Control");

        level = PlayerPrefs.GetInt("Level");
        // Runs the first time only: copies the plain PlayerPrefs gold into ObscuredPrefs and sets
        // the flag, so later launches read gold only from ObscuredPrefs.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsConvertDataGold") == 0)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold"));
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsConvertDataGold", 1);
        }
        gold = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Gold");
        maxGold = PlayerPrefs.GetInt("MaxGold");
        sound = PlayerPrefs.GetInt("Sound");
        music = PlayerPrefs.GetInt("Audio");
        language = PlayerPrefs.GetInt("Language");
        bestScore = PlayerPrefs.GetInt("BestScore");
        score = PlayerPrefs.GetInt("CurScore");
        currentBow = PlayerPrefs.GetInt("CurBow");
        currentOutfit = PlayerPrefs.GetInt("CurOutfit");
        isVipAccess = PlayerPrefs.GetInt("IsVipAccess");

        isProAccess = PlayerPrefs.GetInt("IsProAccess");
        isMasterAccess = PlayerPrefs.GetInt("IsMasterAccess");
        maxLevel = PlayerPrefs.GetInt("MaxLevel");
        heal = PlayerPrefs.GetInt("Heal");
        shield = PlayerPrefs.GetInt("Shield");

        isPlayTutorial = PlayerPrefs.GetInt("IsPlayTutorial");


        // The tiers nest: Master counts only with Pro, and Pro only with VIP. Without VIP,
        // typePack keeps its Inspector value.
        if (isVipAccess == 1)
		{
            if (isProAccess == 1)
            {
                if (isMasterAccess == 1)
                {
                    typePack = 3;
                }
                else
                {
                    typePack = 2;
                }
            }
            else
            {
                typePack = 1;
            }
		}
        countPlay = 0;

        SoundAndAudioManager.instance.SetSound(GetComponent<AudioSource>());

        // Expects at least 30 bows, each with a BowScript. The flags are checked in order, so a
        // bow with several flags goes into the first matching list. Every other bow goes into
        // bow1.
        for (int i = 0; i < 30; i++)
        {
            if (bows[i].GetComponent<BowScript>().isDoubleArrowDiscrete)
            {
                bow2Discrete.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isDoubleArrowTogether)
            {
                bow2Together.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isTrippleArrowDiscrete)
            {
                bow3Discrete.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isTrippleArrowTogether)
            {
                bow3Together.Add(i);
            }
            else
            {
                bow1.Add(i);
            }
        }
    }
}

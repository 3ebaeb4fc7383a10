/*
 * Keeps two trackers on a scene singleton. OnStartShop arms a timer that Update advances each
 * frame until it passes a random limit, then logs once and disarms. OnStartGame picks an arrow
 * target and zeroes GameController.instance.countArrow, which OnFireArrow then adds to.
 */
using UnityEngine;

public class JalvenorCoiLamCCGiKoBiet : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; a later copy leaves it pointing at the first.
    /// </summary>
    public static JalvenorCoiLamCCGiKoBiet instance;
    public bool isOpenShop;
    public float curTime;
    public float timeShop;

    public int arrowFire;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Update()
    {
        if (isOpenShop)
        {
            curTime += Time.deltaTime;
            if (curTime > timeShop)
            {
                LaiConDemThoiGianVaoShopNua();
                isOpenShop = false;
            }
        }
    }

    public void DemCungBanRaLamCCAk()
    {
        Debug.Log("ban Du Cung");
    }

    public void LaiConDemThoiGianVaoShopNua()
    {
        Debug.Log("Vao Shop du thoi gian");
    }

    public void NayThiAnNoThanks()
    {
        Debug.Log("An NoThanks");
    }

    public void NayThiAnReward()
    {
        Debug.Log("An Reward");
    }

    public void OnStartShop()
    {
        curTime = 0;
        // The float overload is used, so the limit lies anywhere from 3 to 5 seconds inclusive.
        timeShop = Random.Range(3f, 5f);
        isOpenShop = true;
    }

    public void OnStartGame()
    {
        // The int overload excludes the upper bound, giving a target from 10 to 29.
        arrowFire = Random.Range(10, 30);
        GameController.instance.countArrow = 0;
    }

    public void OnFireArrow(int countArrowFire)
    {
        GameController.instance.countArrow += countArrowFire;
        // Fires once a game, on the call that brings the count to the target or, with several
        // arrows at once, past it.
        if (GameController.instance.countArrow >= arrowFire && GameController.instance.countArrow - countArrowFire < arrowFire)
            DemCungBanRaLamCCAk();
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stick figure: its health, shield, bow and death. Arrows reach it through GetHit; the player's
/// heal and shield buttons use its stored items.
/// </summary>
public class StickMan : MonoBehaviour
{
    public float hp;
    [HideInInspector] public float curHp;
    [HideInInspector] public bool isDie;
    [HideInInspector] public bool isFreeze;
    [HideInInspector] public bool isMove;
    [HideInInspector] public bool isClick;
    public BowScript bow;
    public StickManAnimation stickManAnimation;
    public GameObject effectShield;
    [HideInInspector] public Image healthBar;
    [HideInInspector] public Coroutine animHeathBar;
    [HideInInspector] public GameObject helmet;
    public GameObject armToBowParent;
    private float timeShield;

    public void Start()
    {
        curHp = hp;
        SetHealthBar(false);
    }

    public void Update()
    {
        // The shield lasts timeShield seconds, then hits land again.
        if (timeShield > 0)
        {
            timeShield -= Time.deltaTime;
            if (timeShield <= 0)
            {
                effectShield.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The player's death: the game ends, the run's score goes back to 0 (the best stays) and the
    /// lose panel opens after the fall.
    /// </summary>
    public virtual IEnumerator DestroyGameObject()
    {
        effectShield.SetActive(false);
        Manager.instance.isEndGame = true;
        GameController.instance.score = 0;
        PlayerPrefs.SetInt("CurScore", 0);
        yield return new WaitForSeconds(1);
        UIManager.instance.OnLoseGameModeCampain();
    }

    /// <summary>
    /// A shield blocks the hit. Otherwise the part's effect plays and the damage comes off curHp;
    /// at 0 the figure dies. In the two-player mode a hit scores for the shooter instead.
    /// </summary>
    public virtual void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        if (isDie || effectShield.activeSelf)
        {
            return;
        }
        if (bodyPart.Equals("Head"))
        {
            if (effectHead != null) effectHead.Play();
        }
        else if (effectBody != null)
        {
            effectBody.Play();
        }
        if (GameController.instance.isPlayMode2Player)
        {
            Manager.instance.OnHitMode2Player(this, bodyPart);
            return;
        }
        curHp = Mathf.Max(0, curHp - damage);
        SetHealthBar(true);
        if (curHp <= 0)
        {
            isDie = true;
            stickManAnimation.stateStickMan = StateStickMan.Idle;
            if (this == Manager.instance.player1)
            {
                CaculateBonus(bodyPart);
            }
        }
    }

    /// <summary>
    /// What a death leaves behind; for the player, the end of the game.
    /// </summary>
    public virtual void CaculateBonus(string bodyPart)
    {
        if (curHp <= 0 && this == Manager.instance.player1)
        {
            StartCoroutine(DestroyGameObject());
        }
    }

    public virtual void GetBomb(float damage)
    {
        GetHit(damage, "Body", null, null, 0);
    }

    /// <summary>
    /// Raises the shield for the given seconds. The player's button uses a stored shield, or buys
    /// one for 100 gold when none is left; isAuto is the AI's free shield.
    /// </summary>
    public void GetShieldItem(float time, bool isAuto)
    {
        if (isDie || (!isAuto && !UseItem("Shield")))
        {
            return;
        }
        timeShield = time;
        effectShield.SetActive(true);
    }

    /// <summary>
    /// Restores full health; the player's button uses a stored heal or buys one for 100 gold.
    /// </summary>
    public void GetHealItem(bool isAuto)
    {
        if (isDie || (!isAuto && !UseItem("Heal")))
        {
            return;
        }
        curHp = hp;
        SetHealthBar(true);
    }

    private bool UseItem(string item)
    {
        bool isHeal = item == "Heal";
        int count = isHeal ? GameController.instance.heal : GameController.instance.shield;
        if (count > 0)
        {
            count--;
        }
        else if (GameController.instance.gold >= 100)
        {
            UIManager.instance.RunEffectGold(-100, false);
        }
        else
        {
            return false;
        }
        if (isHeal)
        {
            GameController.instance.heal = count;
        }
        else
        {
            GameController.instance.shield = count;
        }
        PlayerPrefs.SetInt(item, count);
        PlayerPrefs.SetInt(isHeal ? "UseNHeal" : "UseNShield", PlayerPrefs.GetInt(isHeal ? "UseNHeal" : "UseNShield") + 1);
        UIManager.instance.SetHealTxtModeCampain();
        UIManager.instance.SetShieldTxtModeCampain();
        return true;
    }

    public void SpawnCoinEffect(int coins)
    {
        UIManager.instance.RunEffectGold(coins, true);
    }

    public void SetHealthBar(bool isAnim)
    {
        if (healthBar == null)
        {
            return;
        }
        float target = hp > 0 ? curHp / hp : 0;
        if (animHeathBar != null)
        {
            StopCoroutine(animHeathBar);
        }
        if (isAnim && gameObject.activeInHierarchy)
        {
            animHeathBar = StartCoroutine(AnimHealthBar(target));
        }
        else
        {
            healthBar.fillAmount = target;
        }
    }

    private IEnumerator AnimHealthBar(float target)
    {
        while (Mathf.Abs(healthBar.fillAmount - target) > 0.01f)
        {
            healthBar.fillAmount += Mathf.Sign(target - healthBar.fillAmount) * Mathf.Min(0.05f, Mathf.Abs(target - healthBar.fillAmount));
            yield return null;
        }
        healthBar.fillAmount = target;
    }
}

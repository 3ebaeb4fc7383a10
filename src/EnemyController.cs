/*
 * Drives an enemy stick man that aims and shoots at the player on its own and handles its death.
 * Update runs a shot cycle over three flags: isFire blocks the cycle, isCountFire starts a wait,
 * and isFiring hands each frame to Fire, which swings the bow toward a computed angle and force
 * and then shoots. RespawnArrow clears the flags after a delay so the cycle starts again. Lethal
 * hits in CaculateBonus or GetBomb pay out gold, score and exp, then start DestroyGameObject,
 * which either respawns an enemy or spawns the boss once exp reaches Manager's threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PostionEnemy
{
    public Vector2 minXAndY;
    public Vector2 maxXAndY;
}

public class EnemyController : StickMan
{
    public PostionEnemy[] postionEnemys;
    /// <summary>
    /// A dying enemy reads this slot index and passes it to RespawnStickManEnemy or
    /// SpawnStickManBoss.
    /// </summary>
    public int idPostion;

    public float damage;

    [SerializeField]
    public float accelAngle;
    [SerializeField]
    public float accelForce;

    private float curTime;

    private bool isFire;

    public bool isCountFire;

    public bool isFiring;

    private float timeFire;

    /// <summary>
    /// Target aim in degrees and target force for the current shot. Fire moves angleFire and
    /// forceFire toward these values.
    /// </summary>
    private float rdAngleFire;

    private float angleFire;

    private float rdForceFire;

    private float forceFire;

    private float waitTime;

    public override IEnumerator DestroyGameObject()
    {
        effectShield.SetActive(false);
        // The enemy counter and progress bar advance only while isPlayTutorial is 1. When the
        // counter first reaches 1 and heal is left, the item tutorial panels open.
        if (GameController.instance.isPlayTutorial == 1)
        {
            PlayerPrefs.SetInt("EnemyCount", PlayerPrefs.GetInt("EnemyCount") + 1);
            UIManager.instance.SetProgressBarLevel(Manager.instance.expEnough);
        }

        if (PlayerPrefs.GetInt("EnemyCount") == 1 && GameController.instance.heal > 0)
        {
            Manager.instance.bgTutorialItem.SetActive(true);
            Manager.instance.tutorialItem.SetActive(true);
            Manager.instance.tutorialItem1.SetActive(true);
        }

        if (UIManager.instance.animTutorial.gameObject.activeSelf)
        {
            UIManager.instance.animTutorial.gameObject.SetActive(false);
            GameController.instance.isSpawnSuperHintFire = 1;
        }
        // The z component carries the slot id, so one Vector3 holds both the position and the
        // slot.
        Vector3 prevPos = new Vector3();
        yield return new WaitForSeconds(1);
        // After the boss has appeared, dying enemies are removed without a replacement.
        if (!Manager.instance.isSpawnBoss)
        {
            // Keeps the first living child tagged Enemy. If none is alive, the last one scanned is
            // kept, which can be this dying enemy. With no Enemy child at all, slot 0 at the
            // origin is used.
            for (int i = 0; i < Manager.instance.characterTF.childCount; i++)
            {
                if (Manager.instance.characterTF.GetChild(i).CompareTag("Enemy"))
                {
                    prevPos = new Vector3(Manager.instance.characterTF.GetChild(i).position.x, Manager.instance.characterTF.GetChild(i).position.y, Manager.instance.characterTF.GetChild(i).GetComponent<EnemyController>().idPostion);
                    if (!Manager.instance.characterTF.GetChild(i).GetComponent<StickMan>().isDie) break;
                }
            }
        }
        else
        {
            StartCoroutine(DestroyEnemy());
            yield break;
        }
        if (GameController.instance.exp >= Manager.instance.expEnough)
        {
            if (!Manager.instance.isSpawnBoss)
            {
                // The flag is set before spawning so the boss comes out only once.
                Manager.instance.isSpawnBoss = true;
                UIManager.instance.OnBossStartAppear();
                Manager.instance.SpawnStickManBoss((int)prevPos.z, new Vector2(prevPos.x, prevPos.y), isMove);
            }
        }
        else
        {
            Manager.instance.RespawnStickManEnemy((int)prevPos.z, new Vector2(prevPos.x, prevPos.y), isMove);
        }

        StartCoroutine(DestroyEnemy());
    }

    /// <summary>
    /// On either path of DestroyGameObject, the object is removed 2.5 seconds after death: a
    /// 1-second wait there plus 1.5 seconds here.
    /// </summary>
    public IEnumerator DestroyEnemy()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

    new public void Start()
    {
        base.Start();
        // Starting with isFire true keeps Update from aiming until RespawnArrow clears the flags
        // one second later. Passing false skips drawing a new arrow.
        isFire = true;

        StartCoroutine(RespawnArrow(false, 1));
    }

    public void OnStart(float damage, float hp)
    {
        this.damage = damage;
        this.hp = hp;

        // Refills current health to the new maximum.
        curHp = hp;
    }

    new public void Update()
    {
        // Outside RunningGame, or while frozen, nothing runs, including base.Update.
        if (GameController.instance.stateGame != StateGame.RunningGame)
        {
            return;
        }


        if (isFreeze) return;


        base.Update();

        if (!isFire && !isDie)
        {

            if (!isCountFire)
            {
                isCountFire = true;
                isFiring = false;
                curTime = 0;
                // Enemies react faster as the level rises: level 1 gives 0.6 seconds, level 70
                // gives 0.1 + 0.5·0.99^69 ≈ 0.35, and from about level 161 the wait is clamped at
                // 0.2.
                waitTime = Mathf.Clamp(0.1f + 0.5f * Mathf.Pow(0.99f, GameController.instance.level - 1), 0.2f, 0.6f);
                angleFire = bow.BowShaft.transform.localRotation.eulerAngles.z;
                forceFire = 0;
            }
            else if (isCountFire && !isFiring)
            {
                curTime += Time.deltaTime;
                if (curTime >= waitTime && !isDie)
                {
                    // Enemies shoot only while isPlayTutorial is 1. Otherwise clearing isCountFire
                    // restarts the wait every time it runs out.
                    if (GameController.instance.isPlayTutorial == 1)
                    {
                        int rd = Random.Range(0, 100);

                        // Uses integer division. At level 40 the chance is 10 + 20 = 30%, at level
                        // 150 it caps at 85%, and below level 20 it is fixed at 25%.
                        int maxRate = Mathf.Clamp(10 + GameController.instance.level / 2, 10, 85);
                        if (GameController.instance.level < 20)
                        {
                            maxRate = 25;
                        }

                        if (Manager.instance.autoExactly == 1)
                        {
                            maxRate = 100;
                        }

                        // A failed roll clears isCountFire, so the next frame starts a fresh wait
                        // and rolls again.
                        if (rd < maxRate)
                        {
                            if (Manager.instance.player1 != null && !Manager.instance.player1.isDie)
                            {
                                // The shield chance scales with the wait. At level 100, rate 6
                                // times a wait of about 0.285 gives 1.71, so rolls 0 and 1 pass,
                                // about 2%. At level 40, 5 × 0.438 ≈ 2.19 gives 3%. The shield is
                                // only rolled while player1 is alive.
                                if (GameController.instance.level > 50)
                                {
                                    float rate = Mathf.Clamp((5 + 0.01f * GameController.instance.level), 5, 30);
                                    int rd1 = Random.Range(0, 100);
                                    if (rd1 < rate * waitTime)
                                    {
                                        GetShieldItem(1.5f, true);
                                    }
                                }
                                else if (GameController.instance.level > 30)
                                {
                                    float rate = 5;
                                    int rd1 = Random.Range(0, 100);
                                    if (rd1 < rate * waitTime)
                                    {
                                        GetShieldItem(1.5f, true);
                                    }
                                }
                            }

                            float rdMiss = Random.Range(0f, 1f);
                            float rateMiss = 0;
                            if (GameController.instance.level < 20)
                            {
                                // Level 10 gives 0.02·1.08^10 ≈ 0.043.
                                rateMiss = Mathf.Clamp(0.02f * Mathf.Pow(1.08f, GameController.instance.level), 0.02f, 0.3f);
                            }
                            else
                            {
                                // Level 20 gives 0.02 + 0.1·1.173 ≈ 0.137, and level 100 gives
                                // 0.02 + 0.1·2.219 ≈ 0.242. The result is capped at 0.3.
                                rateMiss = Mathf.Clamp(0.02f + 0.1f * Mathf.Pow(1.008f, GameController.instance.level), 0.12f, 0.3f);
                            }
                            if (Manager.instance.isRevive)
                            {
                                rateMiss /= 2;
                            }
                            if (Manager.instance.autoExactly == 1)
                            {
                                // With autoExactly at 1, the shot always takes the branch that
                                // calls the aim routine with false, and maxRate is 100. The flag
                                // then moves to 2, so this happens for one shot only.
                                rateMiss = 1;
                            }

                            if (rdMiss < rateMiss)//Ban truot
                            {
                                bow.CaculateAngleAndForceToTarget(false);
                            }
                            else
                            {
                                bow.CaculateAngleAndForceToTarget();
                            }
                            if (Manager.instance.autoExactly == 1)
                            {
                                Manager.instance.autoExactly = 2;
                            }

                            // angleAutoFire is in radians. The target is converted to degrees to
                            // match the bow shaft angle read at the start of the wait.
                            rdAngleFire = bow.angleAutoFire * Mathf.Rad2Deg;
                            rdForceFire = bow.forceAutoFire;
                            stickManAnimation.stateStickMan = StateStickMan.Shooting;
                            stickManAnimation.OnShooting();
                            Fire();
                            isFiring = true;
                        }
                        else
                        {
                            isCountFire = false;
                            isFiring = false;
                        }
                    }
                    else
                    {
                        isCountFire = false;
                        isFiring = false;
                    }
                }
            }
            else if (isFiring)
            {
                Fire();
            }
        }
    }

    public void Fire()
    {
        bow.drawingBow = true;
        // Unity's Mathf.Sign returns 1 for zero, so when the angle is already on target it steps
        // past and the check below snaps it back.
        float sign = Mathf.Sign(rdAngleFire - angleFire);
        angleFire += Time.smoothDeltaTime * accelAngle * sign;
        // Force starts growing only after the angle has been snapped to its target. For example,
        // turning from 10 to 40 degrees with accelAngle 60 and 0.02-second frames takes 25 frames.
        if (sign > 0 && angleFire > rdAngleFire || sign < 0 && angleFire < rdAngleFire)
        {
            angleFire = rdAngleFire;
            forceFire += Time.smoothDeltaTime * accelForce;
            if (forceFire > rdForceFire)
            {
                forceFire = rdForceFire;
            }
        }

        // The direction (1, tan angle) always points right, with its slope set by the angle.
        bow.EnemyContinueBowDraw(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0), true, forceFire);

        // The snapping above makes exact equality reachable. Setting isFire stops Update from
        // calling Fire again until RespawnArrow clears it one second later.
        if (forceFire == rdForceFire && angleFire == rdAngleFire)
        {
            isFire = true;
            bow.FireArrow(new Vector3(1, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0) * forceFire, true);
            bow.drawingBow = false;
            StartCoroutine(RespawnArrow(true, 1f));
        }
    }

    /// <summary>
    /// After the delay, a living enemy resets its flags so Update starts a new wait. With
    /// isSpawnArrow true, it also draws a new arrow and returns to the idle animation.
    /// </summary>
    public IEnumerator RespawnArrow(bool isSpawnArrow, float timeRespawn)
    {
        yield return new WaitForSeconds(timeRespawn);
        if (!isDie)
        {
            if (isSpawnArrow)
            {
                bow.BeginBowDraw(false);
                stickManAnimation.stateStickMan = StateStickMan.Idle;
                stickManAnimation.OnIdle();
            }

            isFire = false;
            isCountFire = false;
            isFiring = false;
        }
    }

    public override void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        base.GetHit(damage, bodyPart, effectBody, effectHead, angle);

        CaculateBonus(bodyPart);
    }

    public override void CaculateBonus(string bodyPart)
    {
        // Pays out only once health is gone. A head kill doubles score and gold, gives 2 exp and
        // counts a headshot.
        if (curHp <= 0)
        {
            if (animHeathBar != null)
            {
                StopCoroutine(animHeathBar);
            }
            ObjectPoolExtensions.Recycle(healthBar.transform.parent.gameObject);
            int addGold = 1;
            int score = GameController.instance.level;
            int exp = 1;
            if (bodyPart.Equals("Head"))
            {
                score *= 2;
                addGold *= 2;
                GameController.instance.exp += exp * 2;
                PlayerPrefs.SetInt("HeadshotCount", PlayerPrefs.GetInt("HeadshotCount") + 1);
            }
            else
            {
                GameController.instance.exp += exp;
            }

            // Only the first matching tier applies, and the int cast rounds the bonus down. A body
            // kill's 1 gold gets no bonus at any tier, while a head kill's 2 gold becomes 3 only
            // at the 0.5 tier.
            if (GameController.instance.isVipAccess == 1)
            {
                addGold += (int)(addGold * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                addGold += (int)(addGold * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                addGold += (int)(addGold * 0.5f);
            }

            SpawnCoinEffect(addGold);
            UIManager.instance.RunEffectScoreModeCampain(score);

            UIManager.instance.SetShieldTxtModeCampain();
            UIManager.instance.SetHealTxtModeCampain();

            StartCoroutine(DestroyGameObject());
        }
    }

    public override void GetBomb(float damage)
    {
        base.GetBomb(damage);

        // Same payout as a body kill in CaculateBonus, but it never doubles for the head and does
        // not refresh the shield and heal texts.
        if (curHp <= 0)
        {
            if (animHeathBar != null)
            {
                StopCoroutine(animHeathBar);
            }
            ObjectPoolExtensions.Recycle(healthBar.transform.parent.gameObject);
            int addGold = 1;
            int score = GameController.instance.level;
            int exp = 1;

            if (GameController.instance.isVipAccess == 1)
            {
                addGold += (int)(addGold * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                addGold += (int)(addGold * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                addGold += (int)(addGold * 0.5f);
            }

            SpawnCoinEffect(addGold);
            GameController.instance.exp += exp;
            UIManager.instance.RunEffectScoreModeCampain(score);

            StartCoroutine(DestroyGameObject());
        }
    }
}

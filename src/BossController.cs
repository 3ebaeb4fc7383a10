/*
 * Runs a campaign boss as a StickMan that aims and shoots on its own and can teleport between
 * three height slots. Update counts down a level-scaled wait and rolls whether to shoot. On a shot
 * it asks the bow for a target angle and force, and Fire then eases the draw toward them over
 * several frames before releasing. RespawnArrow reopens the cycle after a delay and may arm the
 * teleport trigger. When a hit or a bomb brings curHp to zero, the boss drops its helmet, pays
 * coins and score scaled by level and membership tier, and ends the game as a win three seconds
 * later.
 */
using System.Collections;
using UnityEngine;

public class BossController : StickMan
{
    public PostionEnemy[] postionEnemys;
    /// <summary>
    /// Current height slot, from 0 to 2. Teleport always moves to a different slot and reads the
    /// slot data from the enemy prefab's EnemyController.
    /// </summary>
    public int idPostion;
    public float damage;
    private bool rdFire;
    public float accelAngle;
    public float accelForce;

    private float curTime;

    /// <summary>
    /// isFire blocks the shooting cycle while set. isCountFire means a wait has been set up, and
    /// isFiring means Fire is drawing the bow each frame.
    /// </summary>
    private bool isFire;
    private bool isCountFire;
    private bool isFiring;
    private float timeFire;
    private float rdAngleFire;
    private float angleFire;
    private float rdForceFire;
    private float forceFire;

    /// <summary>
    /// Also scales the shield and teleport chances. It is 0 until Update first sets it, and a 0
    /// value makes those chances zero.
    /// </summary>
    private float waitTime;

    public GameObject checkTeleport;

    /// <summary>
    /// Hides the teleport trigger and the shield effect at once and flags the game as ended. Only
    /// after three seconds does it call the campaign win handler and destroy the boss.
    /// </summary>
    public override IEnumerator DestroyGameObject()
    {
        checkTeleport.SetActive(false);
        effectShield.SetActive(false);
        Manager.instance.isEndGame = true;
        yield return new WaitForSeconds(3);
        Manager.instance.OnEndWinGameCampain();
        Destroy(gameObject);
    }

    /// <summary>
    /// isFire starts true, so the boss holds fire for two seconds until RespawnArrow clears it. The
    /// false argument skips the bow redraw and the idle animation.
    /// </summary>
    public new void Start()
    {
        base.Start();
        isFire = true;
        StartCoroutine(RespawnArrow(false, 2f));
    }

    public void OnStart(float damage, float hp)
    {
        this.damage = damage;
        this.hp = hp;
        isMove = false;
        curHp = hp;

    }

    public new void Update()
    {
        if (GameController.instance.stateGame == StateGame.RunningGame)
        {
            if (isFreeze)
            {
                return;
            }
            base.Update();

            if (!isFire && !isDie)
            {
                if (!isCountFire)
                {
                    isCountFire = true;
                    isFiring = false;
                    curTime = 0;
                    // Wait in seconds is 0.1 + 0.5 * 0.99^(level - 1), clamped to 0.2..0.6. Level
                    // 1 gives 0.6 and level 70 gives about 0.35.
                    waitTime = Mathf.Clamp(0.1f + 0.5f * Mathf.Pow(0.99f, GameController.instance.level - 1), 0.2f, 0.6f);
                    rdAngleFire = bow.angleAutoFire * Mathf.Rad2Deg;
                    rdForceFire = bow.forceAutoFire;
                    angleFire = bow.BowShaft.transform.localRotation.eulerAngles.z;
                    forceFire = 0;
                }
                else
                {
                    if(!isFiring)
                    {
                        curTime += Time.deltaTime;
                        if (curTime >= waitTime && !isDie)
                        {
                            int rd1 = Random.Range(0, 100);
                            // Chance out of 100 to shoot is 10 + level / 2 using integer division,
                            // clamped to 10..85; below level 20 it is a flat 25, and level 40
                            // gives 30. A failed roll clears isCountFire, so the next frame sets
                            // up a fresh wait.
                            int percent1 = Mathf.Clamp(10 + GameController.instance.level / 2, 10, 85);
                            if(GameController.instance.level < 20)
                            {
                                percent1 = 25;
                            }
                            if (rd1 < percent1)
                            {
                                checkTeleport.SetActive(false);
                                if (Manager.instance.player1 != null && !Manager.instance.player1.isDie)
                                {
                                    if (GameController.instance.level > 35)
                                    {
                                        // The shield chance is this percent times waitTime.
                                        // Example: level 50 gives 7, and with waitTime about 0.41
                                        // the threshold is about 2.8, so rd of 0, 1 or 2 succeeds,
                                        // a 3% chance.
                                        float _percent = Mathf.Clamp(5 + 0.04f * GameController.instance.level, 5, 20);
                                        int rd = Random.Range(0, 100);
                                        if (rd < _percent * waitTime)
                                        {
                                            GetShieldItem(1.5f, true);
                                        }
                                    }
                                    else if (GameController.instance.level > 10)
                                    {
                                        // Integer arithmetic happens before the clamp: level 25
                                        // gives 50 / 10 = 5.
                                        float _percent = Mathf.Clamp(2 * GameController.instance.level / 10, 2, 10);
                                        int rd = Random.Range(0, 100);
                                        if (rd < _percent * waitTime)
                                        {
                                            GetShieldItem(1.5f, true);
                                        }
                                    }
                                }

                                float rd2 = Random.Range(0f, 1f);
                                float percent2 = 0;
                                if (GameController.instance.level < 20)
                                {
                                    // Chance from 0 to 1 of passing false to the bow's aim
                                    // calculation. Below level 20 it is 0.02 * 1.08^level, so
                                    // level 10 gives about 0.043. From level 20 it is 0.02 + 0.1 *
                                    // 1.008^level clamped to 0.12..0.3, so level 20 gives about
                                    // 0.137. A revive halves it.
                                    percent2 = Mathf.Clamp(0.02f * Mathf.Pow(1.08f, GameController.instance.level), 0.02f, 0.3f);
                                }
                                else
                                {
                                    percent2 = Mathf.Clamp(0.02f + 0.1f * Mathf.Pow(1.008f, GameController.instance.level), 0.12f, 0.3f);
                                }
                                if (Manager.instance.isRevive)
                                    percent2 /= 2;
                                if (rd2 < percent2)
                                {
                                    bow.CaculateAngleAndForceToTarget(false);
                                }
                                else
                                {
                                    bow.CaculateAngleAndForceToTarget(true);
                                }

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
                                curTime = 0;
                            }
                        }
                    } 
                    else
                    {
                        Fire();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Eases the draw. angleFire moves toward rdAngleFire at accelAngle degrees per second; only
    /// once it reaches the target does forceFire grow, at accelForce per second, up to rdForceFire.
    /// </summary>
    public void Fire() {
        bow.drawingBow = true;

        // Mathf.Sign returns 1 for 0. So when the angle already equals the target it still steps
        // up, overshoots, and is clamped back, which lets the force keep growing on later frames.
        float sign = Mathf.Sign(rdAngleFire - angleFire);
        angleFire += Time.smoothDeltaTime * accelAngle * sign;
        if (sign > 0 && angleFire > rdAngleFire || sign < 0 && angleFire < rdAngleFire)
        {
            angleFire = rdAngleFire;
            forceFire += Time.smoothDeltaTime * accelForce;
            if (forceFire > rdForceFire)
                forceFire = rdForceFire;
        }

        bow.EnemyContinueBowDraw(new Vector3(1f, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0f), true, forceFire);
        // Both values are assigned their targets exactly when clamped, so this equality test holds
        // on the frame the force reaches rdForceFire.
        if (forceFire == rdForceFire && angleFire == rdAngleFire)
        {
            isFire = true;
            bow.FireArrow((new Vector3(1f, Mathf.Tan(angleFire / Mathf.Rad2Deg), 0f)) * forceFire, true);
            bow.drawingBow = false;
            StartCoroutine(RespawnArrow(true, 1f));
        }
    }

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
            // The teleport trigger is armed only while the boss is not moving, with a chance out
            // of 100 of the percent times waitTime. Above level 50 the percent is 5 + 0.2 * level
            // clamped to 5..30; level 100 gives 25, and with waitTime about 0.29 the threshold is
            // near 7.1, an 8% chance. Levels 31 to 50 use a flat 5.
            if (!isMove)
            {
                if (GameController.instance.level > 50)
                {
                    float _percent = Mathf.Clamp(5 + 0.2f * GameController.instance.level, 5, 30);
                    int rd = Random.Range(0, 100);
                    if (rd < _percent* waitTime)
                    {
                        checkTeleport.SetActive(true);
                    }
                }
                else if (GameController.instance.level > 30)
                {
                    float _percent = 5;
                    int rd = Random.Range(0, 100);
                    if (rd < _percent * waitTime)
                    {
                        checkTeleport.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses a different height slot, a random x inside slot 2's x range (negated when control is
    /// not 0), and that slot's minimum y. The boss hides behind the shared teleport effect for half
    /// a second, then reappears there with its firing cycle reset.
    /// </summary>
    public IEnumerator Teleport()
    {
        switch (idPostion)
        {
            case 0:
                // Integer Random.Range excludes its maximum, so slot 0 moves to 1 or 2, slot 1 to
                // 0 or 2, and slot 2 to 0 or 1.
                idPostion = Random.Range(1, 3);
                break;
            case 1:
                int rd = Random.Range(0, 2);
                idPostion = rd == 0 ? 2 : 0;
                break;
            case 2:
                idPostion = Random.Range(0, 2);
                break;
            default:
                break;
        }
        float posX;
        if (GameController.instance.control == 0)
            posX = Random.Range(Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x, Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x);
        else
            posX = Random.Range(-Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].minXAndY.x, -Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[2].maxXAndY.x);
        float posY = Manager.instance.enemyPrefab.GetComponent<EnemyController>().postionEnemys[idPostion].minXAndY.y;

        Manager.instance.effectTeleport.transform.position = transform.position;
        Manager.instance.effectTeleport.SetActive(true);
        Manager.instance.effectTeleport.GetComponent<ParticleSystem>().Play();

        gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        transform.position = new Vector3(posX, posY, transform.position.z);
        checkTeleport.SetActive(false);
        gameObject.SetActive(true);
        isFire = false;
        isCountFire = false;
    }

    public override void GetHit(float damage, string bodyPart, ParticleSystem effectBody, ParticleSystem effectHead, float angle)
    {
        base.GetHit(damage, bodyPart, effectBody, effectHead, angle);
        CaculateBonus(bodyPart);
    }
    public override void CaculateBonus(string bodyPart)
    {
        base.CaculateBonus(bodyPart);
        if (curHp <= 0)
        {
            ReleaseOutfit();

            // Coins start at 3 or 4 and score at level * 5. A headshot doubles the score, triples
            // the coins and adds one to the saved "HeadshotCount" that outfit missions read. Only
            // the first matching tier bonus applies, truncated: 4 headshot coins become 12, and a
            // VIP bonus adds (int)2.4 for 14.
            int rd = Random.Range(3, 5);
            int score = GameController.instance.level * 5;
            if (bodyPart.Equals("Head"))
            {
                score *= 2;
                rd += rd * 2;
                PlayerPrefs.SetInt("HeadshotCount", PlayerPrefs.GetInt("HeadshotCount") + 1);
            }
            if (GameController.instance.isVipAccess == 1)
            {
                rd = rd + (int)(rd * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                rd = rd + (int)(rd * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                rd = rd + (int)(rd * 0.5f);
            }

            SpawnCoinEffect(rd);
            UIManager.instance.RunEffectScoreModeCampain(score);
            StartCoroutine(DestroyGameObject());
        }
    }

    /// <summary>
    /// Pays the same way as a body hit, without the headshot bonus, and also refreshes the campaign
    /// shield and heal texts.
    /// </summary>
    public override void GetBomb(float damage)
    {
        base.GetBomb(damage);
        if (curHp <= 0)
        {
            ReleaseOutfit();

            int rd = Random.Range(3, 5);
            int score = GameController.instance.level * 5;
            if (GameController.instance.isVipAccess == 1)
            {
                rd = rd + (int)(rd * 0.2f);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                rd = rd + (int)(rd * 0.3f);
            }
            else if (GameController.instance.isMasterAccess == 1)
            {
                rd = rd + (int)(rd * 0.5f);
            }

            SpawnCoinEffect(rd);
            UIManager.instance.RunEffectScoreModeCampain(score);
            UIManager.instance.SetShieldTxtModeCampain();
            UIManager.instance.SetHealTxtModeCampain();
            StartCoroutine(DestroyGameObject());
        }
    }
    public void SpawnHealthBar()
    {
        healthBar = UIManager.instance.healthBarModeCampainPanel;
        SetHealthBar(false);
    }

    /// <summary>
    /// The helmet is reparented to the boss, freed from its Rigidbody2D constraints, and pushed by
    /// the velocity of the Rigidbody2D on the first child of armToBowParent's first child.
    /// </summary>
    public void ReleaseOutfit()
    {
        if(helmet!=null)
        {
            helmet.transform.parent = transform;
            helmet.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            helmet.GetComponent<Rigidbody2D>().AddForce(armToBowParent.transform.GetChild(0).GetChild(0).GetComponent<Rigidbody2D>().velocity);
        }
    }

}

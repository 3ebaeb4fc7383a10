using System.Collections;
using UnityEngine;

/// <summary>
/// A figure's bow. The player aims by pressing, dragging back and releasing; the AI draws through
/// EnemyContinueBowDraw. Directions are in the shooter's own facing: (1, tan a) points forward and
/// a figure facing left (negative x scale) mirrors x.
/// </summary>
public class BowScript : MonoBehaviour
{
    public float damage;
    public string idAnim;
    public GameObject bowUI;
    public GameObject arrowUI;
    public GameObject arrow;
    public bool isDoubleArrowDiscrete;
    public bool isDoubleArrowTogether;
    public bool isTrippleArrowDiscrete;
    public bool isTrippleArrowTogether;
    public GameObject BowShaft;
    [HideInInspector] public StickMan stickMan;
    [HideInInspector] public float angleAutoFire;
    [HideInInspector] public float forceAutoFire;
    [HideInInspector] public bool drawingBow;
    [HideInInspector] public bool isInitial = true;
    /// <summary>Screen pixels of drag per unit of arrow speed, and the speed bounds.</summary>
    public float dragToForce = 20;
    public float minForce = 4;
    public float maxForce = 22;
    /// <summary>0 aims from anywhere, 1 from the left half of the screen, 2 from the right half.</summary>
    [HideInInspector] public int aimSide;
    private Vector3 startDrag;
    private float angleDraw;
    private float forceDraw;

    private float Facing
    {
        get { return stickMan.transform.lossyScale.x < 0 ? -1 : 1; }
    }

    private void Update()
    {
        if (stickMan == null || stickMan is EnemyController || stickMan is BossController || stickMan.isDie || !isInitial
            || GameController.instance.stateGame != StateGame.RunningGame)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0) && OnSide(Input.mousePosition))
        {
            SetBeginFire(true, false);
            startDrag = Input.mousePosition;
        }
        else if (stickMan.isClick && Input.GetMouseButton(0))
        {
            Vector3 pull = startDrag - Input.mousePosition;
            angleDraw = Mathf.Clamp(Mathf.Atan2(pull.y, Mathf.Abs(pull.x)), -80 * Mathf.Deg2Rad, 80 * Mathf.Deg2Rad);
            forceDraw = Mathf.Clamp(pull.magnitude / dragToForce, 0, maxForce);
            EnemyContinueBowDraw(new Vector3(1, Mathf.Tan(angleDraw), 0), false, forceDraw);
            DrawHintFire(new Vector3(Facing, Mathf.Tan(angleDraw), 0) * forceDraw);
        }
        else if (stickMan.isClick && Input.GetMouseButtonUp(0))
        {
            SetBeginFire(false, false);
            HintFire.positionCount = 0;
            if (forceDraw >= minForce)
            {
                FireArrow(new Vector3(1, Mathf.Tan(angleDraw), 0) * forceDraw, false);
                isInitial = false;
                StartCoroutine(Reload());
            }
            forceDraw = 0;
        }
    }

    private IEnumerator Reload()
    {
        yield return new WaitForSeconds(0.5f);
        BeginBowDraw(true);
    }

    private bool OnSide(Vector3 mouse)
    {
        return aimSide == 0 || (aimSide == 1) == (mouse.x < Screen.width / 2f);
    }

    /// <summary>
    /// Solves a shot onto the player's chest (the bow arm's height): vx = force and
    /// vy = force * tan(angle) in the shooter's facing, under the arrow's gravity. false aims two
    /// to three units above or below the chest, so the arrow misses.
    /// </summary>
    public void CaculateAngleAndForceToTarget(bool isExactly = true)
    {
        Vector3 target = Manager.instance.player1.armToBowParent.transform.position;
        if (!isExactly)
        {
            target.y += (Random.Range(0, 2) == 0 ? 1 : -1) * Random.Range(2f, 3f);
        }
        Vector3 from = BowShaft.transform.position;
        float dx = Mathf.Max(0.5f, Mathf.Abs(target.x - from.x));
        float dy = target.y - from.y;
        float g = -Physics2D.gravity.y * arrow.GetComponent<Rigidbody2D>().gravityScale;
        float minAngle = Mathf.Atan(dy / dx) + 10 * Mathf.Deg2Rad;
        angleAutoFire = Mathf.Clamp(Random.Range(minAngle, minAngle + 25 * Mathf.Deg2Rad), minAngle, 75 * Mathf.Deg2Rad);
        forceAutoFire = Mathf.Sqrt(g * dx * dx / (2 * (dx * Mathf.Tan(angleAutoFire) - dy)));
    }

    /// <summary>
    /// Nocks the next arrow: the bow rests level and stops drawing.
    /// </summary>
    public void BeginBowDraw(bool isPlayer)
    {
        drawingBow = false;
        BowShaft.transform.localRotation = Quaternion.identity;
        isInitial = true;
    }

    /// <summary>
    /// Turns the bow along the direction and draws it with the force.
    /// </summary>
    public void EnemyContinueBowDraw(Vector3 direction, bool isEnemy, float force)
    {
        drawingBow = true;
        forceDraw = force;
        BowShaft.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }

    /// <summary>
    /// Launches the bow's arrows with the velocity: two or three for the double and triple bows,
    /// fanned out together or one after another.
    /// </summary>
    public void FireArrow(Vector3 velocity, bool isEnemy)
    {
        drawingBow = false;
        int count = isDoubleArrowDiscrete || isDoubleArrowTogether ? 2 : isTrippleArrowDiscrete || isTrippleArrowTogether ? 3 : 1;
        bool together = isDoubleArrowTogether || isTrippleArrowTogether;
        Vector3 world = new Vector3(velocity.x * Facing, velocity.y, 0);
        for (int i = 0; i < count; i++)
        {
            if (together)
            {
                Spawn(Quaternion.Euler(0, 0, (i - (count - 1) / 2f) * 4 * Facing) * world);
            }
            else
            {
                StartCoroutine(SpawnLater(world, 0.15f * i));
            }
        }
        if (!isEnemy)
        {
            PlayerPrefs.SetInt("ArrowShootedCount", PlayerPrefs.GetInt("ArrowShootedCount") + count);
            JalvenorCoiLamCCGiKoBiet.instance.OnFireArrow(count);
        }
    }

    private IEnumerator SpawnLater(Vector3 velocity, float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        Spawn(velocity);
    }

    private void Spawn(Vector3 velocity)
    {
        GameObject shot = Instantiate(arrow, BowShaft.transform.position, Quaternion.identity, Manager.instance.characterTF);
        shot.SetActive(true);
        Arrow flying = shot.GetComponent<Arrow>();
        flying.shooter = stickMan;
        flying.damage = damage;
        shot.GetComponent<Rigidbody2D>().velocity = velocity;
    }

    /// <summary>
    /// The drawing player's aim hint: line 1 for player 1, line 2 for player 2.
    /// </summary>
    private LineRenderer HintFire
    {
        get { return stickMan == Manager.instance.player2 ? UIManager.instance.lineHintFire2 : UIManager.instance.lineHintFire1; }
    }

    /// <summary>
    /// Draws the arc an arrow fired now with the velocity would fly for a second, from the bow
    /// under the arrow's gravity.
    /// </summary>
    private void DrawHintFire(Vector3 velocity)
    {
        LineRenderer line = HintFire;
        float g = Physics2D.gravity.y * arrow.GetComponent<Rigidbody2D>().gravityScale;
        line.positionCount = 20;
        for (int i = 0; i < line.positionCount; i++)
        {
            float t = 0.05f * i;
            line.SetPosition(i, BowShaft.transform.position + velocity * t + new Vector3(0, 0.5f * g * t * t, 0));
        }
    }

    public void ClearHintFire()
    {
        UIManager.instance.lineHintFire1.positionCount = 0;
        UIManager.instance.lineHintFire2.positionCount = 0;
    }

    public void SetBeginFire(bool isBegin, bool isHint)
    {
        stickMan.isClick = isBegin;
        drawingBow = isBegin;
        if (isBegin)
        {
            stickMan.stickManAnimation.stateStickMan = StateStickMan.Shooting;
            stickMan.stickManAnimation.OnShooting();
        }
        else if (!isHint)
        {
            stickMan.stickManAnimation.stateStickMan = StateStickMan.Idle;
            stickMan.stickManAnimation.OnIdle();
        }
    }
}

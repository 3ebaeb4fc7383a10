using UnityEngine;

/// <summary>
/// An arrow in flight: it turns with its velocity, hits the body parts of the other side and goes
/// when it leaves the field; the barrier stops it. A player's arrow through a shown boss dodge
/// zone makes the boss teleport.
/// </summary>
public class Arrow : MonoBehaviour
{
    [HideInInspector] public StickMan shooter;
    [HideInInspector] public float damage;
    public ParticleSystem effectBody;
    public ParticleSystem effectHead;
    private bool isHit;

    private void Update()
    {
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        if (!isHit && velocity.magnitude > 0.01f)
        {
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg);
        }
        if (Mathf.Abs(transform.position.x) > GameController.instance.width + 2 || transform.position.y < -GameController.instance.height - 2)
        {
            Destroy(gameObject);
        }
    }

    private static bool IsAI(StickMan stickMan)
    {
        return stickMan is EnemyController || stickMan is BossController;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isHit || shooter == null)
        {
            return;
        }
        if (other.GetComponent<BarrierController>() != null)
        {
            Stick(other.transform);
            return;
        }
        BossController boss = other.transform.parent != null ? other.transform.parent.GetComponent<BossController>() : null;
        if (boss != null && other.gameObject == boss.checkTeleport && !IsAI(shooter))
        {
            Manager.instance.StartCoroutine(boss.Teleport());
            return;
        }
        BodyPart part = other.GetComponent<BodyPart>();
        // The other side: the AI against the player, or the other player of a two-player match.
        if (part == null || part.stickMan == null || part.stickMan == shooter || part.stickMan.isDie
            || (IsAI(part.stickMan) == IsAI(shooter) && !GameController.instance.isPlayMode2Player))
        {
            return;
        }
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        Stick(other.transform);
        part.stickMan.GetHit(damage, other.name, effectBody, effectHead, Mathf.Atan2(velocity.y, velocity.x));
    }

    /// <summary>
    /// The arrow stops in what it hit and goes a second later.
    /// </summary>
    private void Stick(Transform target)
    {
        isHit = true;
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        body.isKinematic = true;
        transform.SetParent(target, true);
        Destroy(gameObject, 1);
    }
}

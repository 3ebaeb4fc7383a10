/*
 * Moves a barrier up and down between minAndMaxY.x and minAndMaxY.y at speedMove units per second.
 * After ten turns at the bottom it also spins about z. OnStart puts it back at the position
 * captured in Awake, with no rotation and a zero count.
 */
using UnityEngine;

public class BarrierController : MonoBehaviour
{
    [SerializeField]
    private float speedMove;
    private bool isRotate;
    [SerializeField]
    private float speedRotate;
    public Vector2 minAndMaxY;
    Vector2 startPos;
    Vector3 dirMove;
    int countMove;

    private void Awake()
    {
        dirMove = Vector3.down;
        countMove = 0;
        startPos = transform.position;
    }

    public void OnStart()
    {
        countMove = 0;
        isRotate = false;
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
    }

    private void Update()
    {
        Move(Time.deltaTime * speedMove);
        if (isRotate)
        {
            transform.Rotate(new Vector3(0, 0, Time.smoothDeltaTime * speedRotate));
        }
    }

    public void Move(float speed)
    {
        // Example: with minAndMaxY set to (-2, 3), the barrier turns upward at or below -2 and
        // downward at or above 3. Each upward turn adds one to countMove, and z is forced to 0 on
        // every move.
        if (transform.position.y <=minAndMaxY.x)
        {
            dirMove = Vector3.up;
            countMove++;
            if (countMove >= 10)
            {
                isRotate = true;
            }
        } else if (transform.position.y >= minAndMaxY.y)
        {
            dirMove = Vector3.down;
        }
        transform.position =new Vector3(transform.position.x, transform.position.y + dirMove.y* speed,0);
    }

}

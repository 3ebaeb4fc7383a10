/*
 * Each late frame, places this object 0.48 units along the target's rotated up direction, 1.5
 * higher, and keeps it unrotated.
 */
using UnityEngine;

public class CrownController : MonoBehaviour
{
    public Transform target;

    private void LateUpdate()
    {
        float angle = target.eulerAngles.z;

        Vector3 pos = new Vector3(-0.48f * Mathf.Sin(angle * Mathf.Deg2Rad) + target.position.x, 0.48f * Mathf.Cos(angle * Mathf.Deg2Rad) + target.position.y + 1.5f , 0);
        transform.position = pos;
        transform.rotation = Quaternion.identity;
    }
}

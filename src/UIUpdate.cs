/*
 * Spins the object about its z axis by speed degrees per second.
 */
using UnityEngine;

public class UIUpdate : MonoBehaviour
{
    public float speed;
    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }
}

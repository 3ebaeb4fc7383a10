/*
 * Each frame, copies the assigned parent's world position onto this object.
 */
using UnityEngine;

public class InfoCharStoreUI : MonoBehaviour
{
    [HideInInspector]
    public Transform parent;

    private void Update()
    {
        transform.position = parent.position;
    }
}

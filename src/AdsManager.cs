/*
 * Keeps the first AdsManager to wake up as a static instance that other scripts can reach.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void LoadVideo()
    {
    }

    private void Start()
    {
    }

    void Update()
    {
    }
}

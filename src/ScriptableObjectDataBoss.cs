/*
 * Asset type that stores a serialized list of Boss1 settings entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScriptableObjectDataBoss : ScriptableObject
{
    public List<Boss1> listBosses;
}

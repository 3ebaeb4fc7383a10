/*
 * Serializable data records. BlackList holds a level range, Boss holds an exp threshold and an
 * outfit, and Boss1 adds hp, damage, barrier and movement flags and a min–max count of enemies
 * spawned alongside it. The outfit classes hold prefab references.
 */
using System;
using UnityEngine;

[Serializable]
public class BlackList
{
    public int startLv;
    public int endLv;
}

[Serializable]
public class Boss
{
    public int expEnough;
    public OutfitOfBoss outfit;
}

[Serializable]
public class Boss1
{
    public int expEnough;
    public int hp;
    public int damage;
    public OutfitOfBoss outfit;
    public bool isBarrier;
    public bool isMove;

    public bool countSpawnEnemyWithBoss;
    public int minSpawnEnemy;
    public int maxSpawnEnemy;
}

[Serializable]
public class OutfitOfPlayer
{
    public GameObject outfit;
}

[Serializable]
public class OutfitOfBoss
{
    public GameObject outfit;
    public GameObject bow;
}

[Serializable]
public class OutfitOfBossUI
{
    public GameObject outfit;
    public GameObject bow;
}

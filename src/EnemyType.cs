/*
 * Enum of four enemy kinds: Stationary, Patrol, Grenadier and Sniper.
 */
using UnityEngine;

public enum EnemyType { Stationary, Patrol, Grenadier, Sniper };

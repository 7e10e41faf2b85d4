/*
 * Shared enum values: AI and player behaviour states, and the marker kinds that the
 * point-placement tool switches on.
 */
using UnityEngine;
using UnityEngine.AI;
public enum AIState
{
    Free = 0,
    Follow = 1
}
public enum PlayerState
{
    No = 0,
    FindSheep = 1,
    FindPlayer = 2,
    RunState = 3,
    Die = 4
}
public enum PointType
{
    Hide = 0,
    Top = 1,
    Free = 2,
    BombBreak = 3,
    PlayerPos = 4,
    Medical = 5
}

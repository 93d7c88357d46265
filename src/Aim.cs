/*
 * Holds one level goal: fruit type, required count and target score.
 */
using UnityEngine;

public class Aim
{
    public Ball.FRUIT_TYPE aimType;
    public int aimNums;
    public int aimScore;
}

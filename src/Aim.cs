using UnityEngine;

/// <summary>
/// One level aim: the fruit type, the count to clear, or the score to reach for AIMSCORE.
/// </summary>
public class Aim
{
    public Ball.FRUIT_TYPE aimType = new Ball.FRUIT_TYPE() ;
    public int aimNums = new int();
    public int aimScore = new int();
}

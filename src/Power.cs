/*
 * Holds a power count, a last-exit string, and the remaining minutes and seconds.
 */
using UnityEngine;

public class Power
{
    public int Num;
    public string LastExit;
    public float residueMins;
    public float residueSecs; 
}

/*
 * Holds one mail item with its gift, gift count, time and read flag.
 */
using UnityEngine;

public class Email
{
    public string id;
    public string title;
    public string info;
    public string gift;
    public int giftnums;
    public string time;
    public bool isRead;
}

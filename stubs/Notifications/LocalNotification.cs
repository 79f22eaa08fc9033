// Stand-in for the device's local notifications: prints a line for each call; nothing is shown.
using System;
using UnityEngine;

public static class LocalNotification
{
    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Console.WriteLine("Notification " + id + " every " + timeout + " s from " + delay + " s: " + title + ": " + message);
    }

    public static void CancelNotification(int id)
    {
        Console.WriteLine("Notification " + id + " cancelled");
    }
}

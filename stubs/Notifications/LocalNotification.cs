// Stand-in for the device's local notifications: keeps the scheduled ones by id and prints a line
// for each call; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

    /// <summary>
    /// The message of each scheduled notification, by id.
    /// </summary>
    public static IReadOnlyDictionary<int, string> Scheduled
    {
        get { return scheduled; }
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        scheduled[id] = message;
        Console.WriteLine("Notification " + id + " every " + timeout + " s from " + delay + " s: " + title + ": " + message);
    }

    public static void CancelNotification(int id)
    {
        scheduled.Remove(id);
        Console.WriteLine("Notification " + id + " cancelled");
    }
}

/*
 * Cancels any notification with id 1, then schedules a repeating local notification under that id,
 * titled with the product name and showing a randomly chosen Notifications entry.
 */
using UnityEngine;
using System;

public class NotificationScript : MonoBehaviour {

	public string [] Notifications;

	// Use this for initialization
	void Start () {


        LocalNotification.CancelNotification(1);
        LocalNotification.SendRepeatingNotification(1,3600,86400,Application.productName, Notifications[UnityEngine.Random.Range(0, Notifications.Length)], new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);

	}

    void RegisterForNotif()
    {
    }

    void ScheduleNotification()
    {
    }

    void OnApplicationPause(bool isPause)
    {
    }
}

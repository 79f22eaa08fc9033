using UnityEngine;

/// <summary>
/// The splash screen: goes on to the garage after its wait, and schedules the daily reminder.
/// </summary>
public static class SplashScreenScene
{
    public static void Build()
    {
        GSF_SplashScreen splash = Kit.Obj("SplashScreen").AddComponent<GSF_SplashScreen>();
        splash.NextScene = Scenes.PlayerSelection;
        splash.WaitTime = 2f;
        Kit.Label("SplashTitle", splash.gameObject, Application.productName);

        NotificationScript notifications = Kit.Obj("Notifications").AddComponent<NotificationScript>();
        notifications.Notifications = new[]
        {
            "Your garage misses you. Come back for a drive!",
            "New levels are waiting. Show your best drift!",
            "Collect your gems and paint your ride today."
        };
    }
}

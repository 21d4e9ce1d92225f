// Stand-in for the push-notification service: the receive handler is kept; no notification arrives offline.
using System;

public interface INotification
{
}

public static class NotificationCenter
{
    public static Action<INotification> OnNotificationReceived;
}

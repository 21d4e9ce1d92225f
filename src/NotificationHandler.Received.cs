/*
 * Part of the partial NotificationHandler class: logs each received notification and UTM parameter
 * and keeps only the latest of each.
 */
using UnityEngine;

public partial class NotificationHandler
{
	private INotification notification;
	private string utmParam;

	private void OnNotificationReceived(INotification notification)
	{
		Debug.Log("Notification received: " + notification);
		this.notification = notification;
	}

	private void OnUtmParamReceived(string utmParam)
	{
		Debug.Log("UTM param received: " + utmParam);
		this.utmParam = utmParam;
	}
}

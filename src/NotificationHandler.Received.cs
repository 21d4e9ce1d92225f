public partial class NotificationHandler
{
	private void OnNotificationReceived(INotification notification)
	{
	}

	private void OnUtmParamReceived(string utmParam)
	{
	}
}

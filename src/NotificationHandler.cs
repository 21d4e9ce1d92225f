/*
 * Hooks this component into NotificationCenter as its notification receiver, and on pause or
 * resume requests UTM parameters and makes numbered calls on TripleDeterrenceManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NotificationHandler : MonoBehaviour
{
	private void Awake()
	{
		NotificationCenter.OnNotificationReceived = new Action<INotification>(OnNotificationReceived);
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			List<KeyValuePair<string, Action<string>>> list = new List<KeyValuePair<string, Action<string>>>();
			// The "#5" key matches the string later passed to Sign4 when the app resumes.
			list.Add(new KeyValuePair<string, Action<string>>("#5", new Action<string>(OnUtmParamReceived)));
			InstallReferrerManager.Instance.RequestUtmParams(list);
			TripleDeterrenceManager.Instance.Sign3(5);
		}
		else
		{
			TripleDeterrenceManager.Instance.Sing2(6);
			TripleDeterrenceManager.Instance.Sign4(7, "#5");
			TripleDeterrenceManager.Instance.Sing2(8);
		}
	}
}

// Stand-in for the push notification plug-in: the service answers with a registration id on a
// later frame, and hands on a notification on the frame after it arrives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
	public class ReceivedNotification
	{
		public readonly string text;
		public ReceivedNotification(string text) { this.text = text; }
	}

	public class Manager
	{
		static Manager instance;
		readonly string registrationId = Guid.NewGuid().ToString("N");
		bool pushEnabled, notificationsEnabled;
		public event Action<string, string> OnSendRegistrationId;
		public event Action<IList<ReceivedNotification>> OnNotificationsReceived;

		public static Manager Instance { get { return instance ?? (instance = new Manager()); } }

		public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
		{
			if (pushEnabled)
				Engine.Later(() => { if (OnSendRegistrationId != null) OnSendRegistrationId("FCM", registrationId); });
			return true;
		}

		public void SetPushNotificationsEnabled(bool enabled) { pushEnabled = enabled; }
		public void SetNotificationsEnabled(bool enabled) { notificationsEnabled = enabled; }
		public bool NotificationsEnabled() { return notificationsEnabled; }
		public void SetBadge(int badge) { }

		/// <summary>A push message reaches the device.</summary>
		public void Deliver(string text)
		{
			Engine.Later(() => { if (OnNotificationsReceived != null) OnNotificationsReceived(new List<ReceivedNotification> { new ReceivedNotification(text) }); });
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AsImpL;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class PushNotification : MonoBehaviour
{
    private List<UTNotifications.ReceivedNotification> m_receivedNotifications = new List<UTNotifications.ReceivedNotification>();
    public static string hextoken = "not";
    // Use this for initialization
    void Awake ()
    {

        UTNotifications.Manager notificationManager = UTNotifications.Manager.Instance;
        notificationManager.SetPushNotificationsEnabled(true);
        notificationManager.SetNotificationsEnabled(true);
        notificationManager.Initialize(true);

        // Only if you need to receive the registration ID in your code (e.g. to send it to your backend)
        notificationManager.OnSendRegistrationId += SendRegistrationId;

        // Subscribe for received notifications
        notificationManager.OnNotificationsReceived += OnNotificationsReceived;
    }

    protected void SendRegistrationId( string providerName, string registrationId)
    {
        Debug.Log("entered reg_id1");
        hextoken = registrationId;
    }

    protected void OnNotificationsReceived(IList<UTNotifications.ReceivedNotification> receivedNotifications)
    {
        m_receivedNotifications.AddRange(receivedNotifications);
    }
}

using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace UTNotifications 
{  
  public class FcmToken : MonoBehaviour 
  {
    // * * * * * * * * * * * * * PRIVATE VARS * * * * * * * * * * * * * //
    private bool m_notificationsEnabled;
	public static string hextoken = "not";
    
    // * * * * * * * * * * * * * PRIVATE METHODS * * * * * * * * * * * * * //
    private void Start() 
    {
      Manager m = Manager.Instance;
      bool success = m.Initialize(true, 0, false);
      
      Debug.Log("UTNotifications Initialize: " + success);
      
      m_notificationsEnabled = m.NotificationsEnabled();
  
      // Reset the badge on startup, in case the last closing left it dirty.
      m.SetBadge(0);
      
      // Add callback for registration id
      m.OnSendRegistrationId += SendRegistrationId;
      
    }
    
	protected void SendRegistrationId(string providerName, string registrationId)
	{
		ChangeMenu.hex_token = registrationId;
	}
  }
}

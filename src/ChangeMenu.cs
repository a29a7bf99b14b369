using UnityEngine;

/// <summary>
/// Who this device and user are, and the push registration id that FcmToken stores.
/// </summary>
public class ChangeMenu {
	public static string device_id = SystemInfo.deviceUniqueIdentifier;
	// Empty until the user has an id.
	public static string user_id = "";
	public static string hex_token;
}

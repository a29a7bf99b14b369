// Stand-in for the VR SDK: the viewer's VR mode and the head's tracking, held and said.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
	public bool VRModeEnabled = true;
	public override string ToString() { return "VR mode " + (VRModeEnabled ? "on" : "off"); }
}

public class GvrHead : MonoBehaviour
{
	public bool trackRotation = true;
	public override string ToString() { return "head tracking " + (trackRotation ? "on" : "off"); }
}

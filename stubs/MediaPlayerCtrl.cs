// Stand-in for the video player plug-in (MediaPlayerCtrl and its VR twin): it holds the file
// and its state and renders nothing.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public string m_strFileName;
	public string state = "unloaded";

	public void Load(string strFileName)
	{
		m_strFileName = strFileName;
		state = "loaded";
	}

	public void Play() { state = "playing"; }
	public void Pause() { state = "paused"; }
	public void Stop() { state = "stopped"; }

	public void UnLoad()
	{
		m_strFileName = null;
		state = "unloaded";
	}

	public override string ToString() { return "video " + m_strFileName + " " + state; }
}

public class MediaPlayerCtrl_VR : MediaPlayerCtrl { }

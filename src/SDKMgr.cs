/*
 * Lazily builds one shared instance that, on Android only, grabs a Java config class and Unity's
 * current activity, then forwards log strings to that activity's PostLog method.
 */
using UnityEngine;

public class SDKMgr {
	private static SDKMgr _instance;
	private SDKMgr() {
		if (Application.platform == RuntimePlatform.Android)
		{
			m_config = new AndroidJavaClass("com.quavelix.utils.Config");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	public static SDKMgr Instance {
		get
		{
			if (_instance == null)
			{
				_instance = new SDKMgr();
			}
			return _instance;
		}
	}

	protected AndroidJavaClass  m_config;
	protected AndroidJavaObject m_mainActivity;

	public void PostLog(string log)
	{
		// Elsewhere both Java handles stay null, so this check keeps the call from using them.
		if (Application.platform == RuntimePlatform.Android)
			m_mainActivity.Call("PostLog", log );
	}
}

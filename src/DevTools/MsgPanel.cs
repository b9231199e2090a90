/*
 * Collects every log message through Application.logMessageReceived and shows them, oldest first,
 * in a scrollable IMGUI window. The static Toggle creates the single panel object on first use and
 * then flips its active state. OnGUI draws only while that object is active, and each line reads
 * as the log type, a colon and the message.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DevTools
{
    /// <summary>
    /// 消息面板：按先后列出经 Debug 输出的消息
    /// </summary>
    public class MsgPanel : MonoBehaviour
    {
        private int mWinId = 1801172110;
        private string mTitle = "消息面板";
        private Rect mWinRect = new Rect(0, 0, 400, 300);
        private Vector2 mScrollPos;
        private List<string> mMsgs = new List<string>();

        private static MsgPanel sInstance;

        /// <summary>
        /// 切换显示，首次使用时创建，挂在 DevTools 根节点下
        /// </summary>
        public static void Toggle()
        {
            if (sInstance == null)
            {
                var go = new GameObject("MsgPanel");
                sInstance = go.AddComponent<MsgPanel>();
                // Deactivated at once so that the toggle below turns it on. Awake has already run,
                // because the object was active when the component was added, so logging is hooked
                // from the first Toggle on.
                go.SetActive(false);
                DontDestroyOnLoad(go);
                if (DevTools.instance != null)
                    go.transform.SetParent(DevTools.instance.transform, false);
            }

            sInstance.gameObject.SetActive(!sInstance.gameObject.activeSelf);
        }

        void Awake()
        {
            Application.logMessageReceived += OnLogMessage;
        }

        private void OnLogMessage(string condition, string stackTrace, LogType type)
        {
            mMsgs.Add(type + ": " + condition);
        }

        void OnGUI()
        {
            GUIUtil.ScaleOnMobile();
            mWinRect = GUILayout.Window(mWinId, mWinRect, WinFunc, mTitle);
            GUIUtil.ResetScaleOnMobile();
        }

        private void WinFunc(int id)
        {
            mScrollPos = GUILayout.BeginScrollView(mScrollPos);
            foreach (var msg in mMsgs)
                GUILayout.Label(msg);
            GUILayout.EndScrollView();
        }
    }
}

/*
 * Keeps the last 30 frame times in a queue filled by Update. An IMGUI window shows their mean
 * frame rate and each time in milliseconds. Toggle creates the single graph object on first use
 * and then flips its active state. While the object is inactive neither Update nor OnGUI runs, so
 * the queue keeps its older times until it is shown again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DevTools
{
    /// <summary>
    /// 性能视图：最近若干帧的帧率和帧时间，由 Time.deltaTime 测得
    /// </summary>
    public class PerformanceGraph : MonoBehaviour
    {
        private const int FrameNum = 30;

        private int mWinId = 1801172111;
        private string mTitle = "性能视图";
        private Rect mWinRect = new Rect(0, 300, 400, 120);
        private Queue<float> mFrameTimes = new Queue<float>();

        private static PerformanceGraph sInstance;

        /// <summary>
        /// 切换显示，首次使用时创建，挂在 DevTools 根节点下
        /// </summary>
        public static void Toggle()
        {
            if (sInstance == null)
            {
                var go = new GameObject("PerformanceGraph");
                sInstance = go.AddComponent<PerformanceGraph>();
                go.SetActive(false);
                DontDestroyOnLoad(go);
                if (DevTools.instance != null)
                    go.transform.SetParent(DevTools.instance.transform, false);
            }

            sInstance.gameObject.SetActive(!sInstance.gameObject.activeSelf);
        }

        void Update()
        {
            mFrameTimes.Enqueue(Time.deltaTime);
            if (mFrameTimes.Count > FrameNum)
                mFrameTimes.Dequeue();
        }

        void OnGUI()
        {
            GUIUtil.ScaleOnMobile();
            mWinRect = GUILayout.Window(mWinId, mWinRect, WinFunc, mTitle);
            GUIUtil.ResetScaleOnMobile();
        }

        private void WinFunc(int id)
        {
            var total = 0f;
            var times = "";
            foreach (var t in mFrameTimes)
            {
                total += t;
                times += (t * 1000).ToString("F1") + " ";
            }

            // Frame rate is frames over summed seconds: 30 frames totalling 0.5 s give 60.0. An
            // empty queue, or a zero total, gives 0 rather than a division by zero.
            GUILayout.Label("帧率：" + (total > 0 ? mFrameTimes.Count / total : 0).ToString("F1"));
            GUILayout.Label("帧时间（毫秒）：" + times);
        }
    }
}

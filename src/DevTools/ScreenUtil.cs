using UnityEngine;

namespace DevTools
{
    /// <summary>
    /// 屏幕相关工具
    /// </summary>
    public static class ScreenUtil
    {
        /// <summary>
        /// 首次使用本类时的屏幕宽高，分辨率按它缩放，而不是按上次设置的值
        /// </summary>
        public static readonly int DefaultWidth = Screen.width;
        public static readonly int DefaultHeight = Screen.height;

        // 显式静态构造函数，保证首次使用时才记录屏幕宽高
        static ScreenUtil() { }

        /// <summary>
        /// 桌面为 1，移动平台为屏幕 dpi / 160
        /// </summary>
        public static float DPIFactor
        {
            get { return Application.isMobilePlatform ? Screen.dpi / 160f : 1f; }
        }
    }
}

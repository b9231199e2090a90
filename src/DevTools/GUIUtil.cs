using UnityEngine;

namespace DevTools
{
    /// <summary>
    /// IMGUI 相关工具
    /// </summary>
    public static class GUIUtil
    {
        private static Matrix4x4 sMatrix;

        /// <summary>
        /// 移动平台上按 DPIFactor 缩放 GUI，桌面上不变
        /// </summary>
        public static void ScaleOnMobile()
        {
            if (!Application.isMobilePlatform)
                return;

            sMatrix = GUI.matrix;
            var f = ScreenUtil.DPIFactor;
            GUI.matrix = Matrix4x4.Scale(new Vector3(f, f, 1));
        }

        /// <summary>
        /// 还原 ScaleOnMobile 替换掉的矩阵
        /// </summary>
        public static void ResetScaleOnMobile()
        {
            if (Application.isMobilePlatform)
                GUI.matrix = sMatrix;
        }
    }
}

/*
 * Holds one GM menu entry: where it sits, its label, its last input and the callbacks it runs.
 */
using UnityEngine;
using System;

namespace DevTools
{
    /// <summary>
    /// 每一行包含的 GMItem 的结构
    /// </summary>
    public class GMItem
    {
        public string menuPath = "";
        /// <summary>
        /// The key depends only on menuPath.
        /// </summary>
        public string prefKey { get { return "GMItem_" + menuPath; } }
        public string itemName = "";
        public string defaultInput = "";
        public Action itemFunc = null;
        public Action guiFunc = null;
        public GMItemType type = GMItemType.ExecuteManually;
    }
}

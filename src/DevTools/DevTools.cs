/*
 * Provides an on-screen developer toolbar held by one persistent GameObject that Create builds. It
 * watches for a two-finger hold on mobile or hot keys on desktop, draws a button halfway down the
 * screen, and that button expands a row of shortcuts to the GM panel and performance graph.
 * Visibility is static and saved to PlayerPrefs, so it lasts across scene loads and restarts.
 * While the shortcut row is open, the scene's EventSystem is disabled.
 */
using UnityEngine;
using DevTools;

namespace DevTools
{
    public class DevTools : MonoBehaviour
    {
        /// <summary>
        /// Assigned by Create when it builds the object; static ToggleDisplay uses it to reach the
        /// sub-item state.
        /// </summary>
        public static DevTools instance;

        public static string DisplayName { get; set; }

        private const string PrefKey_DevTools = "DevTools";

        private static bool mDisplay = false;
        private float mDoubleTouchTimer = 0f;
        private bool mShowSubItems = false;

        private GUILayoutOption mBtnHeight;
        private GUILayoutOption mExpandWidthFalse;
        private float mSpaceNum;

        /// <summary>
        /// Builds the toolbar only if no DevTools component exists yet, and keeps the new object
        /// across scene loads.
        /// </summary>
        public static void Create()
        {
            var foundInstance = FindObjectOfType<DevTools>();
            if (foundInstance == null)
            {
                var go = new GameObject(PrefKey_DevTools);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DevTools>();
            }
        }

        private void Start()
        {
            DevTools.DisplayName = PrefKey_DevTools;
            // Restores the visibility saved by ToggleDisplay: 1 means shown, and any other value
            // means hidden.
            mDisplay = PlayerPrefs.GetInt(PrefKey_DevTools, 0) == 1;
            mBtnHeight = GUILayout.Height(40);
            mExpandWidthFalse = GUILayout.ExpandWidth(false);
            mSpaceNum = Screen.height / 2 / ScreenUtil.DPIFactor;
        }

        private void Update()
        {
            if (Application.isMobilePlatform)
            {
                if (Input.touchCount == 2)
                {
                    // Two fingers must stay down for just over one second of summed frame time.
                    // Once the timer passes 1 it stops counting, so a held gesture toggles only
                    // once until the fingers lift.
                    if (mDoubleTouchTimer < 1f)
                    {
                        mDoubleTouchTimer += Time.deltaTime;
                        if (mDoubleTouchTimer > 1f)
                        {
                            ToggleDisplay();
                        }
                    }
                }
                else
                {
                    mDoubleTouchTimer = 0f;
                }
            }
            else
            {
                // The else-if chain handles only one hot key per frame.
                if (Input.GetKeyUp(KeyCode.Insert))
                {
                    ToggleDisplay();
                }
                else if (Input.GetKeyUp(KeyCode.Home))
                {
                    MsgPanel.Toggle();
                }
                else if (Input.GetKeyUp(KeyCode.PageUp))
                {
                    GMPanel.Toggle();
                }
                else if (Input.GetKeyUp(KeyCode.Delete))
                {
                    PerformanceGraph.Toggle();
                }
            }
        }

        private void OnGUI()
        {
            if (!mDisplay)
                return;

            GUIUtil.ScaleOnMobile();

            GUILayout.Space(mSpaceNum);

            // Copied before the button is drawn because a click flips mShowSubItems mid-frame. The
            // copy keeps BeginHorizontal and EndHorizontal paired.
            bool bHorizontal = mShowSubItems;

            if (bHorizontal) GUILayout.BeginHorizontal();
            if (GUILayout.Button(DisplayName, mBtnHeight, mExpandWidthFalse))
            {
                ToggleSubItems();
            }

            if (mShowSubItems)
            {
                OnGUI_SubItems();
            }

            if (bHorizontal) GUILayout.EndHorizontal();

            GUIUtil.ResetScaleOnMobile();
        }

        private void OnGUI_SubItems()
        {
            if (ToggleOffIfClick("GM 面板")) GMPanel.Toggle();
            if (ToggleOffIfClick("性能视图"))
            {
                PerformanceGraph.Toggle();
            }
        }

        /// <summary>
        /// Draws one shortcut button. A click also collapses the row and re-enables the EventSystem
        /// before the caller acts.
        /// </summary>
        private bool ToggleOffIfClick(string name)
        {
            if (GUILayout.Button(name, mBtnHeight, mExpandWidthFalse))
            {
                ToggleSubItems();
                return true;
            }
            return false;
        }

        public static void ToggleDisplay()
        {
            mDisplay = !mDisplay;
            PlayerPrefs.SetInt(PrefKey_DevTools, mDisplay ? 1 : 0);
            // Hiding closes open sub items, so the event system is not left off.
            if (!mDisplay && instance != null && instance.mShowSubItems)
                instance.ToggleSubItems();
        }

        private void ToggleSubItems()
        {
            mShowSubItems = !mShowSubItems;
            var eventSystem = FindObjectOfType<UnityEngine.EventSystems.EventSystem>();
            if (eventSystem != null)
            {
                // Disabled while the shortcut row is open and enabled again when it closes.
                eventSystem.enabled = !mShowSubItems;
            }
        }
    }
}

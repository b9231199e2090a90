/*
 * Draws an in-game debug window with Unity's immediate-mode GUI, organises commands into a
 * slash-separated menu tree and runs them against the live scene. Awake builds the tree by calling
 * the AddGMItems_* groups, each of which registers a path with a handler and an optional default
 * input. OnGUI then draws either a small expand button or the draggable window, where WinFunc
 * lists the current menu and an "执行" button runs the selected item. Handlers share state through
 * mCurInput, read as space-split mCurArgs, and report through mCurResult, which PreExecute clears
 * and PostExecute fills with a default when nothing was written. A lazily created singleton is
 * shown and hidden by Toggle, and UpdateEventSys switches the scene's EventSystem off while the
 * expanded window is up.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DevTools
{
    /// <summary>
    /// GM 流程图：
    /// 
    /// 菜单浏览（可包含 GMItem）
    ///    ↓
    /// 单击 GMItem
    /// ↓              ↓
    /// 执行          url 作为输入再浏览
    /// </summary>
    public class GMPanel : MonoBehaviour
    {
        /// <summary>
        /// Id handed to GUILayout.Window every frame; IMGUI tells windows apart by this id, so it
        /// has to stay distinct from any other window drawn in the same OnGUI pass.
        /// </summary>
        private int mWinId = 1801172109;
        private string mTitle = "GM 面板";
        
        /// <summary>
        /// Position and size of the expanded window: Awake replaces x and y with the saved
        /// PlayerPrefs values, OnGUI stores the rect returned by GUILayout.Window, and the
        /// full-screen button swaps width and height between the defaults and the screen size.
        /// </summary>
        private Rect mWinRect = new Rect(0, 0, DefaultWinWidth, DefaultWinHeight);
        /// <summary>
        /// Passed to GUI.DragWindow, whose rect is in window-local coordinates; sized to the whole
        /// screen, it covers the entire window, so a press on any spot not taken by a control drags
        /// it. Screen size is read once, when the component is constructed.
        /// </summary>
        private Rect mDragAreaRect = new Rect(0, 0, Screen.width, Screen.height);
        /// <summary>
        /// When true, OnGUI draws only the expand button at mShrinkRect instead of the window, and
        /// enableInput reports true so the EventSystem is turned back on.
        /// </summary>
        private bool mShrink = false;
        /// <summary>
        /// The 48 by 27 expand button; its x and y are copied from the window's top-left corner at
        /// the moment of collapsing, so the button appears where the window was.
        /// </summary>
        private Rect mShrinkRect = new Rect(0, 0, 48, 27);
        /// <summary>
        /// Flipped before the rect is changed, so true means the window currently covers the screen
        /// and the button offers "小屏".
        /// </summary>
        private bool mFullScreen = false;

        /// <summary>
        /// Used both in the mWinRect initializer and when leaving full screen, so the window
        /// returns to 300 by 300.
        /// </summary>
        private const float DefaultWinWidth = 300;
        private const float DefaultWinHeight = 300;

        /// <summary>
        /// The one panel created by CreateInstanceIfNeed; the static entry points all reach the
        /// panel through it.
        /// </summary>
        private static GMPanel sInstance;
        /// <summary>
        /// Scroll offset of the result and menu area, kept between frames so BeginScrollView keeps
        /// its position.
        /// </summary>
        private Vector2 mScrollPos;

        /// <summary>
        /// Root of the tree: AddGMItem builds every registered path under it, and ExecuteGMItem
        /// resolves paths from it.
        /// </summary>
        private GMMenu mRootMenu;  // 根
        /// <summary>
        /// Menu whose submenus and items are listed; changed by a submenu button or by 返回.
        /// </summary>
        private GMMenu mCurMenu;   // 当前
        /// <summary>
        /// Set only when the clicked item has a guiFunc; while non-null the scroll area draws that
        /// item's own GUI instead of the menu, and 执行 runs its itemFunc.
        /// </summary>
        private GMItem mCurItem;   // 当期被点击的项
        /// <summary>
        /// Index into mCurMenu.gmItems of an item that was picked but not run yet; -1 means nothing
        /// is pending. It is reset on entering a submenu and on 返回, because an index only means
        /// something within the menu it came from.
        /// </summary>
        private int mCurItemIndex = -1;

        /// <summary>
        /// Text area contents shared with the handlers: clicking an item copies its default input
        /// here, the user may edit it, and handlers parse it through mCurArgs.
        /// </summary>
        private string mCurInput;
        /// <summary>
        /// Split again on every access with a single space: "SetFog 1 0 100" gives
        /// ["SetFog","1","0","100"], so index 0 is the command word and arguments start at 1. Two
        /// spaces in a row yield an empty entry and shift the later arguments.
        /// </summary>
        private string[] mCurArgs { get { return mCurInput.Split(' '); } }
        /// <summary>
        /// Counter prefixed to every non-empty result by SetCurResult, so running the same command
        /// twice still shows a changed line.
        /// </summary>
        private int mResultID;
        /// <summary>
        /// Shown at the top of the scroll area when non-empty; handlers write it either through
        /// SetCurResult, which numbers it, or directly, which does not.
        /// </summary>
        private string mCurResult;

        /// <summary>
        /// Parent menus in visiting order; a submenu button pushes the menu being left and 返回 pops
        /// the last one back into mCurMenu.
        /// </summary>
        private List<GMMenu> mMenuStack;

        private int mDefaultScreenWidth;
        private int mDefaultScreenHeight;

        /// <summary>
        /// Lightmaps taken out by ToggleLightmaps, held so the next toggle can put them back; null
        /// until the first switch-off.
        /// </summary>
        private LightmapData[] mLightmapDatas;

        /// <summary>
        /// 记录临时添加的 Canvas，便于调试结束恢复
        /// </summary>
        private List<Canvas> mCanvasesAdded = new List<Canvas>();

        // ------------------------------------------------------------------------
        // 公共接口
        // ------------------------------------------------------------------------
        /// <summary>
        /// 单例访问接口
        /// </summary>
        public static GMPanel instance
        {
            get
            {
                // Reading the property creates the panel on demand, so callers need no setup step
                // before registering or executing items.
                CreateInstanceIfNeed();
                return sInstance;
            }
        }

        /// <summary>
        /// 切换显示
        /// </summary>
        public static void Toggle()
        {
            CreateInstanceIfNeed();

            // When the panel is visible but collapsed, Toggle expands it instead of hiding it; in
            // every other state it flips the GameObject's active flag.
            if (sInstance.gameObject.activeSelf && sInstance.mShrink)
                sInstance.mShrink = false;
            else
                sInstance.gameObject.SetActive(!sInstance.gameObject.activeSelf);

            // Has to run after the state change, because enableInput reads the new active and
            // collapsed state.
            sInstance.UpdateEventSys();
        }

        private static void CreateInstanceIfNeed()
        {
            // Unity's overloaded == makes a destroyed component compare equal to null, so a
            // destroyed panel is replaced here as well.
            if (sInstance == null)
            {
                var go = new GameObject();
                go.name = "GMPanel";
                // The new GameObject is still active at this point, so Unity runs Awake during
                // AddComponent and the whole menu tree is built before the object is hidden.
                sInstance = go.AddComponent<GMPanel>();
                // The panel starts hidden; Toggle is what shows it.
                go.SetActive(false);
                // Keeps the panel and its registered items alive across scene loads.
                DontDestroyOnLoad(go);

                // When a DevTools root exists, the panel becomes its child. DestroyAllGameObjects
                // and DestroyObjects skip objects by that DevTools identity.
                if (DevTools.instance != null)
                    sInstance.transform.SetParent(DevTools.instance.transform, false);
            }
        }

        // 是否允许用户输入
        public bool enableInput
        {
            // Answers whether the game's own UI should take input: true when the panel is
            // inactive, disabled or collapsed, false only while the expanded window is showing.
            // UpdateEventSys applies it to the EventSystem.
            get { return !gameObject.activeInHierarchy || !enabled || mShrink; }
        }

        /// <summary>
        /// 注册 GM 项
        /// </summary>
        public void AddGMItem(string menuPath, Action executeFunc, string defaultInput = null, Action guiFunc = null)
        {
            // Every segment but the last names a submenu level and the last is the item's label.
            // For "图形/GPU/反锯齿质量" the loop walks 图形 then GPU, and the item 反锯齿质量 is added to GPU; a
            // path with no slash adds the item to the root.
            var paths = menuPath.Split('/');
            var menu = mRootMenu;
            for (var i = 0; i < paths.Length-1; i++)
            {   // 创建所有子菜单
                // The menu returned for each segment becomes the parent for the next, so levels
                // nest in path order.
                menu = menu.AddChildMenuIfNeed(paths[i]);
            }

            // 添加项
            menu.AddGMItem(menuPath, paths[paths.Length-1], executeFunc, defaultInput, guiFunc);
        }

        /// <summary>
        /// 执行指定的 GM 项
        /// </summary>
        public void ExecuteGMItem(string menuPath, string input="")
        {
            // The handlers read their arguments from mCurInput, split as mCurArgs.
            mCurInput = input;
            PreExecute();

            // The whole path is resolved from the root; a non-empty return value is treated as an
            // error message.
            var error = mRootMenu.ExecuteGMItemByPath(menuPath);
            // The error replaces the result and is logged; PostExecute then leaves it alone
            // because the result is no longer empty.
            if (!string.IsNullOrEmpty(error))
            {
                mCurResult = error;
                Debug.LogError(error);
            }

            PostExecute();
        }

        // ------------------------------------------------------------------------
        // 内部实现
        // ------------------------------------------------------------------------
        private void CreateGMItems()
        {
            // 分类注册，将不同类型的需求扔到不同地方，使职责清晰
            AddGMItems_Performance();
            AddGMItems_Stats();
            AddGMItems_Destroy();
            AddGMItems_Graphics();
            AddGMItems_Memory();
            AddGMItems_Other();
        }

        void Awake()
        {
            // The root has to exist before CreateGMItems registers into it, and browsing starts at
            // the root.
            mRootMenu = new GMMenu();
            mCurMenu = mRootMenu;

            mCurInput = "";
            // An empty value leaves mCurResult as "" without advancing mResultID, so the first
            // real result is numbered 0.
            SetCurResult("");

            mMenuStack = new List<GMMenu>();
            CreateGMItems();

            // Saved coordinates are clamped to the current screen: a saved x of 2000 on a
            // 1280-wide screen becomes 1280. Only the top-left corner is clamped, so the window
            // body can still reach past the right or bottom edge.
            mWinRect.x = Mathf.Clamp(PlayerPrefs.GetFloat("GMPanel_WinRect_X", mWinRect.x), 0, Screen.width);
            mWinRect.y = Mathf.Clamp(PlayerPrefs.GetFloat("GMPanel_WinRect_Y", mWinRect.y), 0, Screen.height);
        }

        void OnGUI()
        {
            GUIUtil.ScaleOnMobile();
            
            if(mShrink)
            {
                // In the collapsed state only this button is drawn; pressing it reopens the window
                // and re-applies the EventSystem state.
                if (GUI.Button(mShrinkRect, "展开"))
                {
                    mShrink = false;
                    UpdateEventSys();
                }
            }
            else
            {
                // Position before the window call, compared afterwards to detect a drag.
                var x = mWinRect.x;
                var y = mWinRect.y;
                // GUILayout.Window returns the rect after any drag this frame. A change in x or y
                // triggers a save of both.
                mWinRect = GUILayout.Window(mWinId, mWinRect, WinFunc, mTitle);
                // An empty box is drawn over the same rect after the window call.
                GUI.Box(mWinRect, "");

                // Both axes are written when either one changes, so the saved pair stays
                // consistent; frames without movement write nothing to PlayerPrefs.
                if (x != mWinRect.x || y != mWinRect.y)
                {
                    PlayerPrefs.SetFloat("GMPanel_WinRect_X", mWinRect.x);
                    PlayerPrefs.SetFloat("GMPanel_WinRect_Y", mWinRect.y);
                }

                GUIUtil.ResetScaleOnMobile();
            }
        }

        /// <summary>
        /// 窗口回调，必须是两个独立函数，如果是一个大函数，控件 ID 会重复
        /// </summary>
        private void WinFunc(int id)
        {
            // Called by GUILayout.Window with the window's id; the input row and menu area come
            // first and the bottom bar below them.
            WinFuncWorker_UserInputAndGMItems();

            // DragWindow is called after both workers, so the buttons drawn earlier get their
            // clicks before the drag area claims the press.
            WinFuncWorker_BottomBar();

            // 整个窗口允许拖动
            GUI.DragWindow(mDragAreaRect);
        }
        

        private void WinFuncWorker_UserInputAndGMItems()
        {
            GUILayout.BeginHorizontal();
            // TextArea returns the edited text each frame, so typing and the default inputs copied
            // in by item clicks share this one field.
            mCurInput = GUILayout.TextArea(mCurInput);
            if (GUILayout.Button("执行"))
            {
                // A selected GUI item or a pending index means an item is ready to run with the
                // current text; with neither, the text goes to SendNetMsg as a raw command.
                if (mCurItem != null || mCurItemIndex != -1)
                    ExecuteCurItem(-1);
                else
                    SendNetMsg();
            }
            GUILayout.EndHorizontal();

            // 显示所有菜单项
            mScrollPos = GUILayout.BeginScrollView(mScrollPos);
            // The result sits above the menu, so it stays visible after a click on any item below.
            if (mCurResult.Length > 0)
                GUILayout.Label(mCurResult);

            if (mCurItem != null)
            {
                // While an item with its own GUI is selected, its guiFunc replaces the menu
                // listing until 返回 clears mCurItem.
                mCurItem.guiFunc();
            }
            else if (mCurMenu != null)
            {
                // Submenus are listed before items, each labelled with a trailing "/...".
                var childMenus = mCurMenu.childMenus;
                for (var i = 0; i < childMenus.Count; i++)
                {
                    var childMenu = childMenus[i];
                    if (GUILayout.Button(childMenu.menuName + "/..."))
                    {
                        // The menu being left is pushed first so 返回 can restore it.
                        mMenuStack.Add(mCurMenu);
                        mCurMenu = childMenu;
                        mCurItemIndex = -1;
                    }
                }

                var gmItems = mCurMenu.gmItems;
                for (var i = 0; i < gmItems.Count; i++)
                {
                    var item = gmItems[i];
                    // The loop index i matches the item's position in mCurMenu.gmItems and is what
                    // gets stored or executed.
                    if (GUILayout.Button(item.itemName))
                    {
                        
                        // The item's default input overwrites whatever was typed; the fog item,
                        // for example, fills in "SetFog 1 0 100" for editing.
                        mCurInput = item.defaultInput;

                        // Items without a guiFunc leave mCurItem as it was.
                        if (item.guiFunc != null)
                            mCurItem = item;

                        // Items of the immediate type run at once with their default input; any
                        // other item is only selected, with its index stored, so the arguments can
                        // be edited before pressing 执行.
                        if (item.type == GMItemType.ExecuteImmediately)
                            ExecuteCurItem(i);
                        else
                        {
                            mCurItemIndex = i;
                            // Clears the old result so no stale output is shown while the item
                            // waits.
                            SetCurResult("");
                        }
                    }
                }
            }
            

            GUILayout.EndScrollView();
        }

        private void WinFuncWorker_BottomBar()
        {
            GUILayout.BeginHorizontal();
            
            // 收起按钮
            if (GUILayout.Button("收起"))
            {
                // Collapsing moves the expand button to the window's top-left corner and turns the
                // EventSystem back on.
                mShrink = true;

                mShrinkRect.x = mWinRect.x;
                mShrinkRect.y = mWinRect.y;

                UpdateEventSys();
            }

            // 缩放按钮
            if (GUILayout.Button(mFullScreen ? "小屏" : "全屏"))
            {
                // Entering full screen moves the window to 0,0; leaving it restores only the size,
                // so the window stays at the top-left until dragged.
                mFullScreen = !mFullScreen;
                if (mFullScreen)
                    mWinRect = new Rect(0, 0, Screen.width, Screen.height);
                else
                {
                    mWinRect.width = DefaultWinWidth;
                    mWinRect.height = DefaultWinHeight;
                }
            }

            // 关闭按钮
            if (GUILayout.Button("关闭"))
            {
                // Hiding the GameObject stops OnGUI from being called; enableInput then reports
                // true, which UpdateEventSys applies.
                gameObject.SetActive(false);

                UpdateEventSys();
            }

            // 返回按钮
            if (GUILayout.Button("返回"))
            {
                // 返回 steps back one level: first out of an item's own GUI, otherwise up one menu;
                // at the root with nothing selected it only clears. In every case the pending
                // index, the input and the result are reset.
                if (mCurItem != null)
                    mCurItem = null;
                else if (mMenuStack.Count > 0)
                {
                    var lastIndex = mMenuStack.Count - 1;
                    mCurMenu = mMenuStack[lastIndex];
                    mMenuStack.RemoveAt(lastIndex);
                }

                mCurItemIndex = -1;
                mCurInput = "";
                mCurResult = "";
            }

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// 发送网络请求
        /// </summary>
        private void SendNetMsg()
        {
            // Non-empty input gets a numbered notice through SetCurResult; an empty box gets a
            // prompt written directly, so it carries no number.
            if (mCurInput.Length > 0)
            {
                SetCurResult("未实现网络消息发送命令，详见 GMPanel.SendNetMsg");
            }
            else
                mCurResult = "请输入 GM 指令";
        }

        /// <summary>
        /// 设置当前结果
        /// </summary>
        public void SetCurResult(string val)
        {
            // Null or empty clears the result without using a number; otherwise the text gets the
            // counter as prefix and the counter advances. With mResultID at 5, "设置完毕" becomes "5#
            // 设置完毕" and the next result is numbered 6.
            mCurResult = string.IsNullOrEmpty(val) ? "" : ((mResultID++) + "# ");
            if (!string.IsNullOrEmpty(val))
            {
                // Text longer than 30 characters starts on its own line below the number, which
                // keeps multi-line dumps such as the stats lists aligned.
                if (val.Length > 30)
                    mCurResult += '\n';
                mCurResult += val;
            }
        }

        private void ExecuteCurItem(int index=-1)
        {
            // PreExecute and PostExecute bracket every run, so a handler that writes nothing still
            // leaves "执行完毕".
            PreExecute();

            // A selected GUI item takes precedence over any index and runs through its itemFunc.
            if (mCurItem != null)
                mCurItem.itemFunc();  // 执行注册的方法
            else
            {
                // An index of -1 keeps the stored one, which is how 执行 runs a pending item; a real
                // index from a click replaces it.
                if (index != -1)
                    mCurItemIndex = index;

                // The menu runs the item at that index, receiving the current text as input.
                if (mCurItemIndex != -1)
                    mCurMenu.ExecuteGMItem(mCurItemIndex, mCurInput); // 执行菜单的方法
                else
                    SetCurResult("执行失败：mCurItemIndex == -1");
            }

            PostExecute();
        }

        void PreExecute()
        {
            // Clearing first lets PostExecute see whether the handler reported anything.
            mCurResult = "";
        }

        void PostExecute()
        {
            // Only an empty result is replaced, so handler output and error messages survive.
            if (string.IsNullOrEmpty(mCurResult))
                SetCurResult("执行完毕");
        }

        /// <summary>
        /// 参数长度检查
        /// </summary>
        bool CheckArgsLen(int len)
        {
            // The count includes the command word: CheckArgsLen(2) needs one argument, so
            // "SetFarPlane" on its own gives length 1, fails and leaves an error message.
            if (mCurArgs.Length < len)
            {
                mCurResult = "指令错误参数错误";
                return false;
            }
            else
                return true;
        }

        void UpdateEventSys()
        {
            // Ugui 有自己的输入机制
            var eventSys = FindObjectOfType<EventSystem>();
            // Only the first EventSystem found is switched; with none in the scene nothing
            // happens.
            if (eventSys != null)
                eventSys.enabled = enableInput;
        }

        // ------------------------------------------------------------------------
        // 图形调试相关
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 图形/UI/切换 UI Shader 到 写死 Unlit/Texture
        /// 
        /// 图形/场景/统一材质（看 Batches 消耗）
        /// 图形/场景/简化模型（看三角片消耗）
        /// 
        /// 图形/场景 shader/切换到指定 shader
        /// 图形/场景 shader/切换到 Unliy/Texture
        /// 图形/场景 shader/切换到 Diffuse
        /// 
        /// 图形/场景 光效/设置雾效
        /// 图形/场景 光效/光源开关
        /// 图形/场景 光效/阴影开关
        /// 
        /// 图形/场景/设置镜头远截面
        /// 
        /// 图形/GPU/分辨率x
        /// 图形/GPU/反走样质量
        /// 
        /// 图形/其它/深度贴图开关
        /// </summary>
        private void AddGMItems_Graphics()
        {
            // These handlers read their arguments from the input box; where a default input is
            // given, its first word is only a label and the numbers after it are read from index
            // 1.
            AddGMItem("图形/UI/切换 UIShader 到 UnlitTex", SetUIShader_Texture);

            AddGMItem("图形/场景/统一材质（看 Batches 消耗）", UnifySceneMaterials);
            AddGMItem("图形/场景/简化模型（看三角片消耗）", SimplifySceneMeshes);

            AddGMItem("图形/场景/Shader/切换到指定 Shader", SetMeshShader);
            AddGMItem("图形/场景/Shader/切换到 UnlitTex", SetMeshShader_Texture);
            AddGMItem("图形/场景/Shader/切换到 Diffuse", SetMeshShader_Diffuse);
            AddGMItem("图形/场景/Shader/打印使用到的 Shader", PrintMeshShaders);

            // "SetFog 1 0 100": 1 turns fog on, linear from 0 to 100 units.
            AddGMItem("图形/场景/光效/设置雾效", SetFog, "SetFog 1 0 100");
            AddGMItem("图形/场景/光效/打开或关闭 Lightmap", ToggleLightmaps);
            AddGMItem("图形/场景/光效/是否有 LightmapDatas?", HasLightmapDatas);
            AddGMItem("图形/场景/光效/光源开关", ()=>{ ToggleBehaviours<Light>(); });
            AddGMItem("图形/场景/光效/阴影开关", ToggleShadow);

            // "SetFarPlane 150" sets the main camera's far clip distance to 150.
            AddGMItem("图形/场景/设置镜头远截面", SetMainCameraFarPlane, "SetFarPlane 150");
            // "SetResolution 0.5" halves both default dimensions.
            AddGMItem("图形/GPU/分辨率 x", SetResolution, "SetResolution 0.5");
            // "SetAALv 4" requests 4x multisampling.
            AddGMItem("图形/GPU/反锯齿质量", SetAALv, "SetAALv 4");
            // "SetMasterTextureLv 0" keeps textures at full resolution.
            AddGMItem("图形/GPU/贴图质量", SetMasterTextureLv, "SetMasterTextureLv 0");
            // Takes no arguments; each run steps the vSync setting one stage.
            AddGMItem("图形/GPU/切换垂直同步", SwitchVSync, null);

            AddGMItem("图形/其它/深度贴图开关", ToggleDepthTexture);
        }

        /// <summary>
        /// 将 UGUI 的着色器统一改为 shaderName，看带宽消耗
        /// </summary>
        private void SetUIShader_Texture()
        {
            // The fixed shader name is passed to the shared worker.
            SetUIShader("Unlit/Texture");
        }

        /// <summary>
        /// 将 UGUI 的着色器统一改为 shaderName，看带宽消耗
        /// </summary>
        private void SetUIShader(string shaderName)
        {                                                            
            // FindObjectsOfType returns only objects on active GameObjects, so hidden UI keeps its
            // shader.
            var graphics = FindObjectsOfType<Graphic>();             
            foreach (var graphic in graphics)                        
            {                                                        
                var mat = graphic.material;                          
                // The lookup is repeated for each graphic; the message afterwards names the
                // requested shader.
                mat.shader = Shader.Find(shaderName);                
            }

            SetCurResult("设置完毕，" + shaderName);
        }

        private void SetMeshShader()
        {
            SetCurResult("待做，支持检索游戏 Shader，可以随意切换 Shader");
        }

        /// <summary>
        /// 将 场景指定 MeshRenderer 的着色器统一改为 shaderName，看性能瓶颈
        /// </summary>
        private void SetMeshShader_Texture()
        {
            SetMeshShader("Unlit/Texture");
        }

        /// <summary>
        /// 将 场景指定 MeshRenderer 的着色器统一改为 shaderName，看性能瓶颈
        /// </summary>
        private void SetMeshShader_Diffuse()
        {
            SetMeshShader("Diffuse");
        }

        /// <summary>
        /// 将 场景指定 MeshRenderer 的着色器统一改为 shaderName，看性能瓶颈
        /// </summary>
        private void SetMeshShader(string shaderName)
        {
            // Only active MeshRenderers are found; SkinnedMeshRenderers are a separate type and
            // keep their shader.
            var renderers = FindObjectsOfType<MeshRenderer>();
            foreach (var renderer in renderers)
            {
                // sharedMaterial is the material asset itself, so changing its shader affects
                // every renderer that uses it.
                var mat = renderer.sharedMaterial;
                mat.shader = Shader.Find(shaderName);
            }

            SetCurResult("设置完毕，" + shaderName);
        }

        /// <summary>
        /// 打印什么？
        /// - 遍历每个 Renderer 的材质，打印材质及其 Shader
        /// </summary>
        private void PrintMeshShaders()
        {
            // All active renderers of any kind, including skinned and particle renderers.
            var renderers = FindObjectsOfType<Renderer>();
            // A set, so a material shared by many renderers is printed once.
            var mats = new HashSet<Material>();
            foreach (var renderer in renderers)
            {
                // Every material slot is collected, not just the first.
                foreach (var mat in renderer.sharedMaterials)
                {
                    mats.Add(mat);
                }
            }

            foreach (var mat in mats)
            {
                // Empty slots and materials without a shader are skipped.
                if (mat != null && mat.shader != null)
                {
                    // Logged at error level with the material as context object, so selecting the
                    // entry in the console highlights the material.
                    Debug.LogError("Mat: " + mat.name + ", Shader: " + mat.shader.name, mat);
                }
            }
        }

        /// <summary>
        /// 启用材质
        /// </summary>
        private void SetMaterial()
        {
            SetCurResult("待做，支持检索游戏的材质，可以随意切换");
        }

        /// <summary>
        /// 将场景的 Shader 全部统一，看 batche 的消耗（到底有多少材质彼此不能被批次）
        /// </summary>
        private void UnifySceneMaterials()
        {
            // Diffuse is looked up once; if it cannot be found, the method returns before changing
            // anything.
            var diffuse = Shader.Find("Diffuse");                    
            if (diffuse == null)                                      
            {                                                         
                mCurResult = "错误，找不到 UI/Default Shader";        
                return;                                               
            }                                                         
                                                                      
            // One material instance for all renderers makes them all share a material, so the
            // remaining batch count shows what sharing alone cannot merge.
            var mat = new Material(diffuse);                          
            // The material gets a new blank 1024 by 1024 texture created at run time.
            mat.mainTexture = new Texture2D(1024, 1024);                              
                                                                      
            var meshRenderers = FindObjectsOfType<MeshRenderer>();                    
            foreach (var meshRenderer in meshRenderers)               
            {                                                         
                meshRenderer.sharedMaterial = mat;                    
            }
        }

        /// <summary>
        /// 将场景的网格全部设置为正方体，看顶点和三角面的消耗
        /// 测试是否是 0.5 毫秒还是 30 毫秒在消耗对吧？顶点数据的传输比较耗么
        /// </summary>
        private void SimplifySceneMeshes()
        {
            // The helper cube is created as a scene object and stays there; only its mesh is
            // reused.
            var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
            var meshToApply = go.GetComponent<MeshFilter>().sharedMesh;

            var filters = FindObjectsOfType<MeshFilter>();
            foreach (var filter in filters)
            {                          
                var mesh = filter.sharedMesh;

                // Meshes with 100 vertices or fewer are left alone, so only heavier geometry is
                // swapped.
                if (mesh.vertexCount > 100)
                {
                    // Objects without a MeshRenderer give no bounds to fit and are skipped.
                    var renderer = filter.GetComponent<MeshRenderer>();
                    if (renderer)
                    {
                        var t = filter.transform;
                        // Renderer bounds are in world space. Each replaced object is reset to an
                        // unrotated box matching the centre and size of its former bounds, read
                        // before the transform changes them; the size is divided by the parent's scale.
                        var bounds = renderer.bounds;
                        // Example: parent lossyScale (2,2,2) and bounds size (4,6,2) give
                        // localScale (2,3,1); Unity's built-in cube is one unit per side, so the
                        // box fills the old bounds.
                        var parentScale = t.parent != null ? t.parent.lossyScale : Vector3.one;
                        t.position = bounds.center;
                        t.localEulerAngles = Vector3.zero;
                        t.localScale = new Vector3(bounds.size.x / parentScale.x, bounds.size.y / parentScale.y, bounds.size.z / parentScale.z);
                        // The mesh is swapped only after the transform has been fitted.
                        filter.sharedMesh = meshToApply;
                    }
                }
            }    
        }
        
        /// <summary>
        /// Lightmap 开关
        /// </summary>
        private void ToggleLightmaps()
        {
            // Null or empty lightmaps count as off: the saved array is put back, which is still
            // null if nothing was switched off before.
            if (LightmapSettings.lightmaps == null || LightmapSettings.lightmaps.Length == 0)
            {
                LightmapSettings.lightmaps = mLightmapDatas;
                SetCurResult("Lightmap 已打开");
            }
            else
            {
                // The current array is saved before clearing so the next call can restore it.
                mLightmapDatas = LightmapSettings.lightmaps;
                LightmapSettings.lightmaps = null;
                SetCurResult("Lightmap 已关闭");
            }
        }

        /// <summary>
        /// 是否有 LightmapDatas
        /// </summary>
        private void HasLightmapDatas()
        {
            // Same test as ToggleLightmaps, only reporting the outcome.
            if (LightmapSettings.lightmaps == null || LightmapSettings.lightmaps.Length == 0)
                SetCurResult("没有 LightmapDatas");
            else
                SetCurResult("有 LightmapDatas");
        }

        /// <summary>
        /// 阴影开关
        /// </summary>
        private void ToggleShadow()
        {
            // Only lights on active GameObjects are found.
            var lights = FindObjectsOfType<Light>();
            if (lights.Length > 0)
            {
                // The loop stops after one pass, so the first light's shadow setting decides the
                // new state for all of them.
                var shadowOpened = false;
                foreach (var light in lights)
                {
                    shadowOpened = light.shadows != LightShadows.None;
                    break;
                }

                // Every light gets the opposite of that state, and switching on uses soft shadows.
                // If the first light had hard shadows, all lights go to None and the result reads
                // False.
                foreach (var light in lights)
                    light.shadows = shadowOpened ? LightShadows.None : LightShadows.Soft;
                SetCurResult("设置完毕，当前：" + !shadowOpened);
            }
            else
                SetCurResult("错误，没找到 Light 组件");
        }

        /// <summary>
        /// 设置主镜头远截面
        /// </summary>
        private void SetMainCameraFarPlane()
        {
            // Reads argument 1, which is 150 for the default input; Camera.main is the first
            // enabled camera tagged MainCamera.
            var f = Convert.ToSingle(mCurArgs[1]);
            Camera.main.farClipPlane = f;
            SetCurResult("当前：" + f);
        }

        /// <summary>
        /// 设置分辨率
        /// </summary>
        private void SetResolution()
        {
            // The factor scales ScreenUtil's default size and is truncated to int: with a default
            // width of 1334 and a factor of 0.7, 933.8 becomes 933.
            var factor = Convert.ToSingle(mCurArgs[1]);
            int w = (int)(ScreenUtil.DefaultWidth * factor);
            int h = (int)(ScreenUtil.DefaultHeight * factor);
            // The request passes true for full screen; no result is set, so PostExecute shows the
            // generic completion message.
            Screen.SetResolution(w, h, true);
        }

        /// <summary>
        /// 设置反锯齿质量
        /// </summary>
        private void SetAALv()
        {
            // The result reads the property back, showing the value Unity kept rather than the
            // value typed.
            var lv = Convert.ToInt32(mCurArgs[1]);
            QualitySettings.antiAliasing = lv;
            SetCurResult("设置完毕，当前：" + QualitySettings.antiAliasing);
        }

        /// <summary>
        /// 设置贴图质量
        /// </summary>
        private void SetMasterTextureLv()
        {
            // 0 keeps full resolution and each step drops one mip level, so 1 halves texture width
            // and height.
            var lv = Convert.ToInt32(mCurArgs[1]);
            QualitySettings.masterTextureLimit = lv;
            SetCurResult("设置完毕，当前：" + QualitySettings.masterTextureLimit);
        }

        /// <summary>
        /// 切换垂直同步状态
        /// </summary>
        private void SwitchVSync()
        {
            // Cycles 0 → 1 → 2 → 0, that is no sync, every vertical blank, every second one.
            QualitySettings.vSyncCount = (QualitySettings.vSyncCount + 1) % 3;
            SetCurResult("当前 vSyncCount：" + QualitySettings.vSyncCount);
        }

        /// <summary>
        /// 切换深度贴图模式
        /// </summary>
        private void ToggleDepthTexture()
        {
            // Any mode other than None, including DepthNormals, turns into None; None turns into
            // Depth.
            if(Camera.main.depthTextureMode != DepthTextureMode.None)
                Camera.main.depthTextureMode = DepthTextureMode.None;
            else
                Camera.main.depthTextureMode = DepthTextureMode.Depth;

            SetCurResult("设置完毕，当前：" + Camera.main.depthTextureMode);
        }

        /// <summary>
        /// 设置雾效
        /// </summary>
        private void SetFog()
        {
            // Only "1" enables fog; any other integer disables it. Arguments 2 and 3 are the start
            // and end distances.
            var enable = Convert.ToInt32(mCurArgs[1]) == 1;
            var fogStartDistance = Convert.ToSingle(mCurArgs[2]);
            var fogEndDistance = Convert.ToSingle(mCurArgs[3]);

            RenderSettings.fog = enable;
            // Linear mode is set because it is the fog mode that uses the start and end distances.
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = fogStartDistance;
            RenderSettings.fogEndDistance = fogEndDistance;

            SetCurResult("设置完毕，当前：" + RenderSettings.fog + ", " + RenderSettings.fogStartDistance + ", " + RenderSettings.fogEndDistance);
        }

        // ------------------------------------------------------------------------
        // 销毁相关
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 销毁/基础组件/MonoBehaviour
        /// 销毁/基础组件/Behaviour
        /// 销毁/基础组件/Component
        /// 销毁/基础组件/GameObject
        /// 
        /// 销毁/2D 渲染/Canvas
        /// 销毁/2D 渲染/CanvasRenderer
        /// 
        /// 销毁/3D 渲染/Renderer
        /// 销毁/3D 渲染/MeshRenderer
        /// 销毁/3D 渲染/SkinnedMeshRenderer
        /// 销毁/3D 渲染/ParticleSystemRenderer
        /// 销毁/3D 渲染/Terrain
        /// 
        /// 销毁/动作/Animator
        /// 销毁/动作/Animation
        /// 销毁/动作/SkinnedMeshRenderer
        /// 
        /// 销毁/物理/Collider
        /// 
        /// 销毁/自定义类型
        /// </summary>
        private void AddGMItems_Destroy()
        {
            // 基础组件
            AddGMItem("销毁/基础组件/MonoBehaviour", ()=>{ DestroyObjects<MonoBehaviour>(); });
            // These go through DestroyObjects, which leaves cameras and any type whose full name
            // contains "DevTools" in place.
            AddGMItem("销毁/基础组件/Behaviour", ()=>{ DestroyObjects<Behaviour>(); });
            AddGMItem("销毁/基础组件/Component", ()=>{ DestroyObjects<Component>(); });
            // GameObjects use a separate method whose root-based skip covers the panel's whole
            // hierarchy.
            AddGMItem("销毁/基础组件/GameObject", DestroyAllGameObjects);
            
            // 2D 渲染
            AddGMItem("销毁/2D 渲染/Canvas", ()=>{ DestroyObjects<Canvas>(); });
            AddGMItem("销毁/2D 渲染/CanvasRenderer", ()=>{ DestroyObjects<CanvasRenderer>(); });
            
            // 3D 渲染
            AddGMItem("销毁/3D 渲染/Renderer", ()=>{ DestroyObjects<Renderer>(); });
            AddGMItem("销毁/3D 渲染/MeshRenderer", ()=>{ DestroyObjects<MeshRenderer>(); });
            AddGMItem("销毁/3D 渲染/SkinnedMeshRenderer", ()=>{ DestroyObjects<SkinnedMeshRenderer>(); });
            AddGMItem("销毁/3D 渲染/ParticleSystemRenderer", ()=>{ DestroyObjects<ParticleSystemRenderer>(); });
            AddGMItem("销毁/3D 渲染/Terrain", ()=>{ DestroyObjects<Terrain>(); });

            // 动作
            AddGMItem("销毁/动作/Animator", ()=>{ DestroyObjects<Animator>(); });
            AddGMItem("销毁/动作/Animation", ()=>{ DestroyObjects<Animation>(); });
            // The same component also appears under 3D rendering; both items do the same thing.
            AddGMItem("销毁/动作/SkinnedMeshRenderer", ()=>{ DestroyObjects<SkinnedMeshRenderer>(); });
            
            // 物理
            AddGMItem("销毁/物理/Collider", ()=>{ DestroyObjects<Collider>(); });
            
            // 自定义类型
            AddGMItem("销毁/自定义类型", DestroyObjectsOfType, "Destory Type");
        }

        /// <summary>
        /// 销毁所有的游戏对象
        /// </summary>
        private void DestroyAllGameObjects()
        {
            // Only active GameObjects are returned.
            var goes = FindObjectsOfType<GameObject>();
            var num = 0;
            foreach (var go in goes)
            {
                // Objects under the panel's own root are skipped: the DevTools root with its
                // children, or the panel alone when it has no root.
                if (go.transform.root != transform.root)
                {
                    // Destroy is deferred to the end of the frame, so the array stays valid while
                    // looping. Children of a destroyed root are counted too, so the number is
                    // every active object outside the panel's hierarchy, not only roots.
                    Destroy(go.gameObject);
                    ++num;
                }
            }

            SetCurResult("销毁了 " + num + "个 GameObject");
        }

        /// <summary>
        /// 销毁指定类型的对象
        /// </summary>
        private void DestroyObjectsOfType()
        {
            // Argument 1 has to be the full type name with namespace, matched exactly and
            // case-sensitively; with the default input "Destory Type", index 1 holds "Type".
            var targetType = mCurArgs[1];

            // Every assembly loaded in the current domain is scanned.
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var asm in asms)
            {
                var skip = false;
                // Framework, engine and compiler assemblies are skipped by name to shorten the
                // scan; "System," has to start the name, while the other patterns may appear
                // anywhere, so any assembly whose name contains "Unity." is skipped as well.
                skip |= asm.FullName.IndexOf("System,") == 0;
                skip |= asm.FullName.IndexOf("System.") != -1;
                skip |= asm.FullName.IndexOf("mscorlib,") != -1;
                skip |= asm.FullName.IndexOf("Boo.") != -1;
                skip |= asm.FullName.IndexOf("Mono.") != -1;
                skip |= asm.FullName.IndexOf("UnityScript,") != -1;
                skip |= asm.FullName.IndexOf("UnityScript.") != -1;
                skip |= asm.FullName.IndexOf("SyntaxTree.") != -1;
                skip |= asm.FullName.IndexOf("Unity.") != -1;
                skip |= asm.FullName.IndexOf("UnityEditor.") != -1;
                skip |= asm.FullName.IndexOf("UnityEditor,") != -1;
                skip |= asm.FullName.IndexOf("ICSharpCode.") != -1;
                if (skip)
                    continue;

                var types = asm.GetTypes();
                foreach (var type in types)
                {
                    // Compared with Type.FullName, where nested types use '+', as in
                    // "Outer+Inner".
                    if (type.FullName != targetType)
                        continue;

                    // The Type overload finds active objects of that type and of its subclasses.
                    var objs = FindObjectsOfType(type);
                    var num = 0;
                    foreach (var obj in objs)
                    {
                        Destroy(obj);
                        ++num;
                    }

					// Returns after the first type with that name, even if a later assembly
					// declares the same full name.
					SetCurResult("销毁了 " + num + "个 " + targetType);
					return;
                }
            }

            // Reached when no scanned assembly declares the type.
            SetCurResult("找不到类型 " + targetType);
        }

        // ------------------------------------------------------------------------
        // 内存相关
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 内存/GC 一下
        /// 内存/Unload Unused Assets
        ///
        /// 内存/减少 CombineMesh 内存
        /// 
        /// 内存/打印所有真彩色格式贴图
        /// </summary>
        private void AddGMItems_Memory()
        {
            AddGMItem("内存/GC 一下", () => { GC.Collect(); });       // 先 GC了 再卸载
            // UnloadUnusedAssets starts an asynchronous operation that is not waited on, so memory
            // may drop only after the item has reported completion.
            AddGMItem("内存/UnloadUnuseAsset", () => { Resources.UnloadUnusedAssets(); });

            AddGMItem("内存/缩减 CombineMesh 大小", ReduceCombineMeshSize);

            AddGMItem("内存/打印真彩色纹理", PrintTrueColorTexs);
        }

        /// <summary>
        /// 减少 CombineMesh 的内存，CombineMesh 会消耗额外的内存，分为以下两点：
        /// 1. 用于动态合批的 Mesh 会消耗额外的内存，包括网格的顶点缓存和索引缓存
        /// 2. 变换矩阵的缓存也会随着预制体中子节点的增多而增多，子节点越多，缓存越大
        ///
        /// 优化建议：https://docs.unity3d.com/Manual/DrawCallBatching.html
        /// </summary>
        private void ReduceCombineMeshSize()
        {
            // A set, so a mesh shared by many filters is handled once.
            var meshes = new HashSet<Mesh>();
            foreach (var meshFilter in FindObjectsOfType<MeshFilter>())
                meshes.Add(meshFilter.sharedMesh);
            // Clearing vertex colors edits the shared mesh itself, so every object using that mesh
            // loses its colors.
            foreach (var mesh in meshes)
                mesh.colors = null;
        }

        /// <summary>
        /// 贴图质量检测（不能压缩贴图格式的）
        /// 
        /// PC & Mac 低于 1024*1024 的贴图，iOS/Android 低于 512*512 的贴图
        /// </summary>
        private void PrintTrueColorTexs()
        {
            var texs = FindObjectsOfType<Texture2D>();
            foreach (var tex in texs)
            {
                var format = tex.format;
                var bad = false;
                // Only uncompressed RGBA32 and RGB24 are flagged; every other format passes, and
                // size is only printed.
                if (format == TextureFormat.RGBA32)  // 32
                    bad = true;

                if (format == TextureFormat.RGB24)   // 24
                    bad = true;

                if (bad)
                {
                    // Name, format and size are logged with the texture as context object.
                    Debug.LogError(tex.name + ", " + format + ", " + tex.width + "*" + tex.height, tex);
                }
            }
        }

        // ------------------------------------------------------------------------
        // 统计相关
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 统计/组件统计/基础组件/GameObject
        /// 统计/组件统计/基础组件/Component
        /// 统计/组件统计/基础组件/Behaviour
        /// 统计/组件统计/基础组件/MonoBehaviour
        /// 统计/组件统计/基础组件/Transform
        /// 统计/组件统计/基础组件/RectTransform
        /// 
        /// 统计/组件统计/2D 渲染/Canvas
        /// 统计/组件统计/2D 渲染/CanvasRenderer
        /// 
        /// 统计/组件统计/3D 渲染/Renderer
        /// 统计/组件统计/3D 渲染/MeshRenderer
        /// 统计/组件统计/3D 渲染/SkinnedMeshRenderer
        /// 统计/组件统计/3D 渲染/ParticleSystemRenderer
        /// 
        /// 统计/组件统计/物理/Collider
        /// 统计/组件统计/物理/MeshCollider
        /// 
        /// 统计/组件统计/动作/Animator
        /// 统计/组件统计/动作/Animation
        /// 统计/组件统计/动作/SkinnedMeshRenderer
        /// 
        /// 统计/组件统计/其它/AudioSource
        /// 
        /// 统计/业务统计/激活的 Canvas 信息。统一布局后所有界面都激活，界面的机制会废弃
        /// 统计/业务统计/Component.Update 数
        /// 统计/业务统计/Behaviour.Update 数
        /// 统计/业务统计/MonoBehaviour.Update 数
        /// </summary>
        private void AddGMItems_Stats()
        {
            // 基础组件
            AddGMItem("统计/组件统计/基础组件/GameObject", PrintObjectNum<GameObject>);
            // Each item passes PrintObjectNum with a fixed type argument as its handler.
            AddGMItem("统计/组件统计/基础组件/Component", PrintObjectNum<Component>);
            AddGMItem("统计/组件统计/基础组件/Behaviour", PrintObjectNum<Behaviour>);
            AddGMItem("统计/组件统计/基础组件/MonoBehaviour", PrintObjectNum<MonoBehaviour>);
            AddGMItem("统计/组件统计/基础组件/Transform", PrintObjectNum<Transform>);
            AddGMItem("统计/组件统计/基础组件/RectTransform", PrintObjectNum<RectTransform>);
            
            // 2D 渲染
            AddGMItem("统计/组件统计/2D 渲染/Canvas", PrintObjectNum<Canvas>);
            AddGMItem("统计/组件统计/2D 渲染/CanvasRenderer", PrintObjectNum<CanvasRenderer>);
            
            // 3D 渲染
            AddGMItem("统计/组件统计/3D 渲染/Renderer", PrintObjectNum<Renderer>);
            AddGMItem("统计/组件统计/3D 渲染/MeshRenderer", PrintObjectNum<MeshRenderer>);
            AddGMItem("统计/组件统计/3D 渲染/SkinnedMeshRenderer", PrintObjectNum<SkinnedMeshRenderer>);
            AddGMItem("统计/组件统计/3D 渲染/ParticleSystemRenderer", PrintObjectNum<ParticleSystemRenderer>);
            
            // 物理
            AddGMItem("统计/组件统计/物理/Collider", PrintObjectNum<Collider>);
            AddGMItem("统计/组件统计/物理/MeshCollider", PrintObjectNum<MeshCollider>);

            // 动作
            AddGMItem("统计/组件统计/动作/Animator", PrintObjectNum<Animator>);
            AddGMItem("统计/组件统计/动作/Animation", PrintObjectNum<Animation>);
            AddGMItem("统计/组件统计/动作/SkinnedMeshRenderer", PrintObjectNum<SkinnedMeshRenderer>);
            
            // 其它
            AddGMItem("统计/组件统计/其它/AudioSource", PrintObjectNum<AudioSource>);

            // 业务方法统计
            AddGMItem("统计/业务统计/Canvas 信息", ActiveCanvasInfos);
            // Counts active components of the base type whose concrete class has a method with the
            // given name.
            AddGMItem("统计/业务统计/Component.Update 数", ()=>{ PrintMethodNum<Component>("Update"); });
            AddGMItem("统计/业务统计/Behaviour.Update 数", ()=>{ PrintMethodNum<Behaviour>("Update"); });
            AddGMItem("统计/业务统计/MonoBehaviour.Update 数", ()=>{ PrintMethodNum<MonoBehaviour>("Update"); });
        }

        /// <summary>
        /// 激活的 Canvas 信息
        /// </summary>
        private void ActiveCanvasInfos()
        {
            // Nested canvases are found as well, so a child canvas's renderers appear under itself
            // and again under each parent canvas.
            var canvases = FindObjectsOfType<Canvas>();
            var str = "\n";
            foreach (var canvas in canvases)
            {
                str += "Canvas " + canvas.name + "\n";

                // 包括未激活的 Image
                var imageNumAll = canvas.GetComponentsInChildren<CanvasRenderer>(true).Length;
                
                // 只有激活的 Image 才会参与绘制
                var imageNumActive= canvas.GetComponentsInChildren<CanvasRenderer>().Length;
                // Shown as active/all: "Renderer: 12/20" means 8 CanvasRenderers sit under
                // inactive objects.
                str += "   Renderer: " + imageNumActive + "/" + imageNumAll + "\n";
                str += "\n";
            }

            SetCurResult(str);
        }

        /// <summary>
        /// 打印类型对象数量
        /// </summary>
        private void PrintObjectNum<T>() where T:Object
        {
            // "UnityEngine.MeshRenderer" becomes "MeshRenderer", giving for example "MeshRenderer
            // 个数：42"; only active objects are counted.
            SetCurResult(typeof(T).ToString().Replace("UnityEngine.", "") + " 个数：" + FindObjectsOfType<T>().Length);
        }

        /// <summary>
        /// 打印指定方法的数量
        /// 业务统计
        /// </summary>
        private void PrintMethodNum<T>(string methodName) where T:Component
        {
            var objs = FindObjectsOfType<T>();
            var num = 0;
            foreach (var obj in objs)
            {
                // Looks the name up on each object's concrete type, public or not; a private
                // Update declared only in a base class is not visible to this lookup.
                if (obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null)
                    num++;
            }

            SetCurResult("总计 " + num + " 个");
        }

        // ------------------------------------------------------------------------
        // 其它
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 其它/帧率/设置帧率
        /// 其它/帧率/不限帧率
        /// 其它/帧率/帧率 60
        /// 其它/帧率/帧率 30
        /// 其它/帧率/当前帧率
        /// 
        /// 其它/分辨率/x
        /// 其它/分辨率/1.0
        /// 其它/分辨率/0.9
        /// 其它/分辨率/0.8
        /// 其它/分辨率/0.7
        /// 其它/分辨率/0.6
        /// 其它/分辨率/0.5
        /// 其它/分辨率/0.4
        /// 
        /// 其它/清理 PlayerPrefs
        /// 
        /// 其它/显卡信息
        /// 其它/系统信息
        /// </summary>
        private void AddGMItems_Other()
        {
            // "SetTargetFrameRate 30" is editable before running.
            AddGMItem("其它/帧率/设置帧率", SetTargetFrameRate, "SetTargetFrameRate 30");
            // Preset items write mCurInput and then call the same handler, so fixed values go
            // through the same parsing and the input box shows the preset afterwards; -1 is
            // Unity's value for the platform default rate.
            AddGMItem("其它/帧率/不限帧率", ()=>{ mCurInput = "SetTargetFrameRate -1"; SetTargetFrameRate(); });
            AddGMItem("其它/帧率/帧率 60", ()=>{ mCurInput = "SetTargetFrameRate 60"; SetTargetFrameRate(); });
            AddGMItem("其它/帧率/帧率 30", ()=>{ mCurInput = "SetTargetFrameRate 30"; SetTargetFrameRate(); });
            AddGMItem("其它/帧率/当前帧率", PrintTargetFrameRate);

            // Same handler and default input as the GPU resolution item.
            AddGMItem("其它/分辨率/x", SetResolution, "SetResolution 0.5");
            AddGMItem("其它/分辨率/1.0", ()=>{ mCurInput = "SetResolution 1.0"; SetResolution(); });
            AddGMItem("其它/分辨率/0.9", ()=>{ mCurInput = "SetResolution 0.9"; SetResolution(); });
            AddGMItem("其它/分辨率/0.7", ()=>{ mCurInput = "SetResolution 0.7"; SetResolution(); });
            AddGMItem("其它/分辨率/0.8", ()=>{ mCurInput = "SetResolution 0.8"; SetResolution(); });
            AddGMItem("其它/分辨率/0.6", ()=>{ mCurInput = "SetResolution 0.6"; SetResolution(); });
            AddGMItem("其它/分辨率/0.5", ()=>{ mCurInput = "SetResolution 0.5"; SetResolution(); });
            AddGMItem("其它/分辨率/0.4", ()=>{ mCurInput = "SetResolution 0.4"; SetResolution(); });

            AddGMItem("其它/清理 PlayerPrefs", DeletePlayerPrefs);
            AddGMItem("其它/打印显卡信息", PrintGraphicsInfos);
            AddGMItem("其它/打印系统信息", PrintTypeStatics<SystemInfo>);
        }
        
        /// <summary>
        /// 删除 PlayerPrefs
        /// </summary>
        private void DeletePlayerPrefs()
        {
            // Deletes every key, including the panel's saved window position.
            PlayerPrefs.DeleteAll();
        }
        
        /// <summary>
        /// 设置帧率
        /// </summary>
        private void SetTargetFrameRate()
        {
            // Needs the command word and the rate; with fewer entries each entry is logged to show
            // what was parsed.
            if (mCurArgs.Length < 2)
            {
                SetCurResult("指令错误，没找到 framerate 参数");
                
                Debug.LogError("mCurArgs.Length " + mCurArgs.Length);
                for (var i = 0; i < mCurArgs.Length; i++)
                {
                    Debug.LogError("mCurArgs " + i + ", " + mCurArgs[i]);
                }
            }
            else
            {
                // The result reads back what Unity stored.
                var r = Convert.ToInt32(mCurArgs[1]);
                Application.targetFrameRate = r;
                SetCurResult("设置成功，当前帧率：" + Application.targetFrameRate);
            }
        }
        
        /// <summary>
        /// 打印当前帧率
        /// </summary>
        private void PrintTargetFrameRate()
        {
            SetCurResult("当前：" + Application.targetFrameRate);
        }
        
        /// <summary>
        /// 打印显卡相关信息
        /// </summary>
        void PrintGraphicsInfos()
        {
            // Properties appear as get_ methods; static ones of any visibility are collected.
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            var methods = typeof(SystemInfo).GetMethods(flags);
            foreach(MethodInfo method in methods)
            {
                // Methods that take parameters are skipped.
                if (method.GetParameters().Length > 0) // 不是参数
                    continue;

                if (method.Name.IndexOf("get_") == -1) // 不是 get 方法
                    continue;

                var prop = method.Name.Replace("get_", "");

                // Case-sensitive match, so names such as graphicsDeviceName and graphicsMemorySize
                // are included.
                if (prop.IndexOf("graphics") != -1)
                {
                    // Appended straight to mCurResult without SetCurResult, so the text carries no
                    // number; PreExecute cleared it beforehand.
                    mCurResult +=  prop + ": " + method.Invoke(null, null) + "\n";
                }
            }

            // The same text is logged in full.
            Debug.LogError(mCurResult);
        }

        private void PrintTypeStatics<T>()
        {
            // Same walk as PrintGraphicsInfos without the name filter: every parameterless static
            // getter of T is invoked with a null target and listed, as in
            // "SystemInfo.processorCount: 8".
            var typeName = typeof(T).Name;

            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            var methods = typeof(T).GetMethods(flags);
            var result = "";
            foreach (MethodInfo method in methods)
            {
                if (method.GetParameters().Length > 0) // 不是参数
                    continue;

                if (method.Name.IndexOf("get_") == -1) // 不是 get 方法
                    continue;

                var prop = method.Name.Replace("get_", "");
                result += typeName + "." + prop + ": " + method.Invoke(null, null) + "\n";
            }

            SetCurResult(result);
        }

        // ------------------------------------------------------------------------
        // 性能相关
        // ------------------------------------------------------------------------
        /// <summary>
        /// 菜单项都有哪些？
        /// 
        /// 性能/摄像机开关/UI 镜头开关
        /// 性能/摄像机开关/主镜头开关
        /// 性能/摄像机开关/绘制界面镜头开关
        /// 
        /// 性能/3D 渲染开关/Renderer
        /// 性能/3D 渲染开关/MeshRenderer
        /// 性能/3D 渲染开关/SkinnedMeshRenderer
        /// 性能/3D 渲染开关/ParticleSystemRenderer
        /// 性能/3D 渲染开关/MeshQueue/Background   1000
        /// 性能/3D 渲染开关/MeshQueue/Geometry     2000~2449
        /// 性能/3D 渲染开关/MeshQueue/AlphaTest    2450~2500
        /// 性能/3D 渲染开关/MeshQueue/Transparent  3000~3999
        /// 性能/3D 渲染开关/MeshQueue/Overlay      4000
        /// 
        /// 性能/动作/蒙皮离屏更新开关
        /// 性能/动作/设置 BlendWeights Bones
        /// 
        /// 性能/GUI/性能/拆分 Canvas
        /// 性能/GUI/性能/恢复 Canvas
        /// 性能/GUI/文本开关
        /// 性能/GUI/GraphicRaycaster 组件开关
        /// 性能/GUI/RaycastTarget 开关
        /// 
        /// 性能/物理/设置 FixedDeltaTime
        /// 性能/物理/Raycast 性能测量
        /// 性能/物理/SphereCast 性能测量
        /// 性能/物理/OverlapSphere 性能测量
        ///
        /// 性能/遮挡剔除开关
        /// 性能/音响开关
        /// </summary>
        private void AddGMItems_Performance()
        {
            // 摄像机开关测试
            AddGMItem("性能/镜头开关/UI 镜头", ToggleUICameras);
            AddGMItem("性能/镜头开关/MainCamera", ToggleMainCamera);
            AddGMItem("性能/镜头开关/RT 镜头", ToggleRenderTextureCameras);

            // 渲染开关，看看性能瓶颈在 3D
            AddGMItem("性能/3D 渲染开关/Renderer", ()=>{ ToggleObjects<Renderer>(); });
            AddGMItem("性能/3D 渲染开关/MeshRenderer", ()=>{ ToggleObjects<MeshRenderer>(); });
            AddGMItem("性能/3D 渲染开关/SkinnedMeshRenderer", ()=>{ ToggleObjects<SkinnedMeshRenderer>(); });
            AddGMItem("性能/3D 渲染开关/ParticleSystemRenderer", ()=>{ ToggleObjects<ParticleSystemRenderer>(); });

            // Default inputs carry inclusive queue ranges read by ToggleMeshRendererByQueue;
            // "Queue 2000 2449" covers Geometry, while queues 1001–1999 and 2501–2999 fall in no
            // preset.
            AddGMItem("性能/3D 渲染开关/MeshQueue/Background", ToggleMeshRendererByQueue, "Queue " + 0 + " " + 1000);
            AddGMItem("性能/3D 渲染开关/MeshQueue/Geometry", ToggleMeshRendererByQueue, "Queue " + 2000 + " " + 2449);
            AddGMItem("性能/3D 渲染开关/MeshQueue/AlphaTest", ToggleMeshRendererByQueue, "Queue " + 2450 + " " + 2500);
            AddGMItem("性能/3D 渲染开关/MeshQueue/Transparent", ToggleMeshRendererByQueue, "Queue " + 3000 + " " + 3999);
            // Int32.MaxValue as upper bound makes the overlay range include every queue from 4000
            // up.
            AddGMItem("性能/3D 渲染开关/MeshQueue/Overlay", ToggleMeshRendererByQueue, "Queue " + 4000 + " " + Int32.MaxValue);

            // 动作
            AddGMItem("性能/动作/Animator 开关", ()=>{ ToggleObjects<Animator>(); });
            AddGMItem("性能/动作/Animation 开关", ()=>{ ToggleObjects<Animation>(); });
            AddGMItem("性能/动作/蒙皮离屏更新开关", ToggleSkinnedMeshRendererUpdateWhenOffScreen);
            // "SetBlendWeightsBones 1" selects one bone per vertex.
            AddGMItem("性能/动作/设置 BlendWeights Bones", SetBlendWeightsBones, "SetBlendWeightsBones 1");
            // "SetAnimatorCullMode 0" selects AlwaysAnimate.
            AddGMItem("性能/动作/设置 Animator 裁剪模式", SetAnimatorCullMode, "SetAnimatorCullMode 0");

            // UI
            AddGMItem("性能/UI/拆分 Canvas", SplitCanvas);
            AddGMItem("性能/UI/恢复 Canvas", RestoreCanvas);
            
            AddGMItem("性能/UI/Text 开关", ()=>{ ToggleObjects<Text>(); });
            
            AddGMItem("性能/UI/GraphicRaycaster 开关", ()=>{ ToggleObjects<GraphicRaycaster>(); });
            
            AddGMItem("性能/UI/RaycastTarget 开关", ToggleRaycastTarget);
            
            // 物理
            AddGMItem("性能/物理/设置物理更新时间", SetFixedDeltaTime, "SetFixedDeltaTime 0.02");
            // "Raycast 100 1000 All=0": 100 casts of length 1000 in single-hit mode; a last token
            // containing "1" switches to the all-hits variant.
            AddGMItem("性能/物理/测量 Raycast 消耗", MeasureRaycastCost, "Raycast 100 1000 All=0");
            // "Sphereast 100 0.25 1000 All=0": 100 casts of radius 0.25 and length 1000.
            AddGMItem("性能/物理/测量 Sphereast 消耗", MeasureSphereCastCost, "Sphereast 100 0.25 1000 All=0");
            // "OverlapSphere 100 1": 100 queries of radius 1 at the origin.
            AddGMItem("性能/物理/测量 OverlapSphere 消耗", MeasureOverlapSphereCost, "OverlapSphere 100 1");
            AddGMItem("性能/其它/遮挡剔除开关", ToggleOcclusionCulling);
            AddGMItem("性能/其它/AudioSource", ()=>{ ToggleObjects<AudioSource>(); });
        }

        /// <summary>
        /// 主镜头开关
        /// </summary>
        private void ToggleMainCamera()
        {
            // Found by tag rather than through Camera.main, which only returns enabled cameras, so
            // a disabled main camera can still be found and turned back on.
            var cameraGo = GameObject.FindGameObjectWithTag("MainCamera");
            if (cameraGo != null)
            {
                var camera = cameraGo.GetComponent<Camera>();
                if (camera)
                {
                    camera.enabled = !camera.enabled;
                    SetCurResult("当前，" + camera.name + "," + camera.enabled);
                    return;
                }
            }

            SetCurResult("错误，找不到 MainCamera");
        }

        /// <summary>
        /// UI 镜头开关
        /// </summary>
        private void ToggleUICameras()
        {
            // UI cameras are taken to be orthographic cameras that render to the screen, that is
            // with no target texture.
            var cameras = FindObjectsOfType<Camera>();
            var cameraEnabled = false;

            foreach (var camera in cameras)
            {
                // The first such camera's enabled state decides.
                if (camera.orthographic)
                {
                    if (camera.targetTexture == null)
                    {
                        cameraEnabled = camera.enabled;
                        break;
                    }
                }
            }

            // All of them get the opposite state; with none found the loops change nothing and the
            // result still reads True.
            foreach (var camera in cameras)
            {
                if (camera.orthographic)
                {
                    if (camera.targetTexture == null)
                        camera.enabled = !cameraEnabled;
                }
            }

            SetCurResult("当前：" + !cameraEnabled);
        }

        /// <summary>
        /// RT 镜头开关
        /// </summary>
        private void ToggleRenderTextureCameras()
        {
            var cameras = FindObjectsOfType<Camera>();
            // Stays null when no camera renders to a texture, which separates the error branch
            // from a real toggle.
            bool? cameraEnabled = null;

            foreach (var camera in cameras)
            {
                if (camera.targetTexture != null)
                {
                    cameraEnabled = camera.enabled;
                    break;
                }
            }

            if (cameraEnabled != null)
            {
                foreach (var camera in cameras)
                {
                    if (camera.targetTexture != null)
                        camera.enabled = !(bool)cameraEnabled;
                }
            }

            if (cameraEnabled != null)
                SetCurResult("当前：" + !cameraEnabled);
            else
                SetCurResult("错误，没找到 RT Camera");
        }

        /// <summary>
        /// 设置 SkinnedMeshRenderer 是否视野外也参与更新
        /// </summary>
        private void ToggleSkinnedMeshRendererUpdateWhenOffScreen()
        {
            // The loop keeps overwriting, so the last renderer's setting decides and all are then
            // set to its opposite; with no renderers nothing changes and the result reads True.
            var enable = false;
            var renderers = FindObjectsOfType<SkinnedMeshRenderer>();
            foreach (var renderer in renderers)
            {
                enable = renderer.updateWhenOffscreen;
            }

            foreach (var renderer in renderers)
            {
                renderer.updateWhenOffscreen = !enable;
            }

            SetCurResult("当前：" + !enable);
        }

        private void ToggleOcclusionCulling()
        {
            var mainCamera = Camera.main;
            if (mainCamera)
            {
                // The main camera's current setting decides; every camera in Camera.allCameras,
                // which lists enabled cameras, gets the opposite.
                var enable = mainCamera.useOcclusionCulling;
                foreach (var camera in Camera.allCameras)
                    camera.useOcclusionCulling = !enable;
                SetCurResult("当前：" + mainCamera.useOcclusionCulling);
            }
            else
                SetCurResult("错误，找不到 Camera.main");
        }

        /// <summary>
        /// 设置 FixedUpdate 间隔时间，看性能瓶颈在物理计算吗
        /// </summary>
        private void SetFixedDeltaTime()
        {
            // No result is set, so the generic message appears; "SetFixedDeltaTime 0.02" means 50
            // physics steps per second.
            var deltaTime = Convert.ToSingle(mCurArgs[1]);
            Time.fixedDeltaTime = deltaTime;
        }

        private void SetBlendWeightsBones()
        {
            // 1, 2 and 4 set both the global blend weights and each active SkinnedMeshRenderer's
            // quality; any other value reports an error and changes nothing.
            var blendWeightsMode = Convert.ToInt32(mCurArgs[1]);
            var skinQuality = SkinQuality.Auto;
            if (blendWeightsMode == 1)
            {
                skinQuality = SkinQuality.Bone1;
                QualitySettings.blendWeights = BlendWeights.OneBone;
            }
            else if (blendWeightsMode == 2)
            {
                skinQuality = SkinQuality.Bone2;
                QualitySettings.blendWeights = BlendWeights.TwoBones;
            }
            else if (blendWeightsMode == 4)
            {
                skinQuality = SkinQuality.Bone4;
                QualitySettings.blendWeights = BlendWeights.FourBones;
            }
            else
            {
                SetCurResult("错误输入值，只允许 1，2，4");
                return;
            }

            var renderers = FindObjectsOfType<SkinnedMeshRenderer>();              
            foreach (var renderer in renderers)                                      
                renderer.quality = skinQuality;                                     

            SetCurResult("设置完毕，当前：" + QualitySettings.blendWeights);         
        }

        /// <summary>
        /// 设置动作系统裁剪模式，防止看不见时空转
        /// </summary>
        private void SetAnimatorCullMode()
        {
            var mode = Convert.ToInt32(mCurArgs[1]);

            // Values other than 0, 1 and 2 fall back to CullUpdateTransforms.
            var cullMode = AnimatorCullingMode.CullUpdateTransforms;
            if (mode == 0)
                cullMode = AnimatorCullingMode.AlwaysAnimate;
            else if (mode == 1)
                cullMode = AnimatorCullingMode.CullUpdateTransforms;
            else if (mode == 2)
                cullMode = AnimatorCullingMode.CullCompletely;

            var animators = FindObjectsOfType<Animator>();
            foreach (var animator in animators)
                animator.cullingMode = cullMode;

            // 或者全部 AnimatorCullingMode.AlwaysAnimate 查看结果
            SetCurResult("设置完毕，当前：" + cullMode);
        }

        /// <summary>
        /// 拆分 Canvas 测试分离 Canvas 之后的效果，将 Canvas 或 Canvas 的子节点，它有 > 50 个图片的节点作为单独的 Canvas
        /// 
        /// 经过测试，拆分 Canvas 有明显好处
        /// </summary>
        private void SplitCanvas()
        {
            // Only root canvases start the search; nested canvases are reached through them.
            var rootCanvases = new List<Canvas>();
            var canvases = FindObjectsOfType<Canvas>();
            foreach (var canvas in canvases)
            {
                if (canvas.isRootCanvas)
                    rootCanvases.Add(canvas);
            }

            var canvasesForSplit = new List<Canvas>();
            foreach (var rootCanvas in rootCanvases)
            {
                // Includes inactive children and the root canvas itself.
                var childCanvases = rootCanvas.GetComponentsInChildren<Canvas>(true);
                foreach (var canvas in childCanvases)
                {
                    // A canvas qualifies when more than 50 of its own CanvasRenderers remain after
                    // those under leaf child canvases are subtracted.
                    var rendererNum = ComputeCanvasRendererNum(canvas);
                    if (rendererNum > 50)
                        canvasesForSplit.Add(canvas);
                }
            }

            foreach (var canvas in canvasesForSplit)
            {
                // Each direct child of a qualifying canvas gets its own Canvas component.
                var childNum = canvas.transform.childCount;
                for (var i = 0; i < childNum; i++)
                {
                    var tran = canvas.transform.GetChild(i);
                    var newCanvas = tran.gameObject.AddComponent<Canvas>();
                    // A null return is skipped, so mCanvasesAdded holds only canvases actually
                    // added.
                    if (newCanvas != null)
                    {
                        // Recorded so RestoreCanvas removes exactly these.
                        mCanvasesAdded.Add(newCanvas);
                        // The new canvas takes its root canvas's layer.
                        newCanvas.gameObject.layer = newCanvas.rootCanvas.gameObject.layer;
                    }
                }
            }
        }

        /// <summary>
        /// 计算包含的图片的数量，剔除子 Canvas 图片
        /// </summary>
        private int ComputeCanvasRendererNum(Canvas parentCanvas)
        {
            // Counts active CanvasRenderers anywhere below, including those under nested canvases.
            var rendererNum = parentCanvas.GetComponentsInChildren<CanvasRenderer>().Length;

            var childCanvases = parentCanvas.GetComponentsInChildren<Canvas>();
            foreach (var c in childCanvases)
            {                
                // GetComponentsInChildren includes the Canvas itself, so a leaf finds just one.
                var childCanvasCanvases = c.GetComponentsInChildren<Canvas>();
                // Only leaf canvases are subtracted; non-leaf ones are skipped because their
                // leaves are visited in the same loop. Example: 80 renderers below, one leaf child
                // canvas holding 30, gives 50, which is not enough to split.
                if (c == parentCanvas || childCanvasCanvases.Length > 1)
                    continue;

                rendererNum -= c.GetComponentsInChildren<CanvasRenderer>().Length;
            }

            return rendererNum;
        }

        /// <summary>
        /// 还原 Canvas
        /// </summary>
        private void RestoreCanvas()
        {
            // Destroys only canvases recorded by SplitCanvas; ones already destroyed compare equal
            // to null and are passed over.
            foreach (var canvas in mCanvasesAdded)
            {
                if(canvas != null)
                    Destroy(canvas);
            }
            
            // Cleared so a later split records a fresh set.
            mCanvasesAdded.Clear();
        }

        /// <summary>
        /// RaycastTarget 开关
        /// </summary>
        private void ToggleRaycastTarget()
        {
            var graphics = FindObjectsOfType<Graphic>();
            if (graphics.Length > 0)
            {
                // The first Graphic's setting decides; all get the opposite.
                var val = graphics[0].raycastTarget;
                foreach (var graphic in graphics)
                    graphic.raycastTarget = !val;

                SetCurResult("当前 " + !val + "，共 " + graphics.Length + " 个");
            }
            else
                SetCurResult("没找到任何 Graphic");
        }

        /// <summary>
        /// 测量使用 Raycast 探测场景的性能
        /// </summary>
        private void MeasureRaycastCost()
        {
            // Arguments are count, maximum distance read as an int, and a mode token: "Raycast 100
            // 1000 All=0" runs 100 Raycast calls of length 1000.
            var raycastNum = Convert.ToInt32(mCurArgs[1]);
            var maxDis = Convert.ToInt32(mCurArgs[2]);
            // Any token containing "1", such as "All=1", selects RaycastAll.
            var isRaycastAll = mCurArgs[3].IndexOf("1") != -1;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            // The start reading is taken after Start, so the difference covers only the cast loop.
            var time1 = watch.Elapsed.TotalSeconds;

            // The same ray from the origin along +Z is cast every time, so each cast gives the
            // same answer and hitNum is either 0 or the full count.
            var ray = new Ray(Vector3.zero, Vector3.forward);
            var layerMask = Physics.DefaultRaycastLayers;
            var hitNum = 0;
            if (isRaycastAll)
            {
                for (var i = 0; i < raycastNum; i++)
                {
                    var results = Physics.RaycastAll(ray, maxDis, layerMask);
                    if (results.Length > 0)
                        hitNum++;
                }
            }
            else
            {
                for (var i = 0; i < raycastNum; i++)
                {
                    var result = Physics.Raycast(ray, maxDis, layerMask);
                    if (result)
                        hitNum++;
                }
            }
            
            // Elapsed time in seconds as a double, such as 0.0042.
            var time2 = watch.Elapsed.TotalSeconds;
            SetCurResult("测量完毕，射中 " + hitNum + "，用时：" + (time2-time1));
        }

        /// <summary>
        /// 测量使用 SphereCast 探测场景性能
        /// </summary>
        private void MeasureSphereCastCost()
        {
            var raycastNum = Convert.ToInt32(mCurArgs[1]);
            var radius = Convert.ToSingle(mCurArgs[2]);
            var maxDis = Convert.ToInt32(mCurArgs[3]);
            // Arguments shift by one because the radius sits at index 2.
            var isRaycastAll = mCurArgs[4].IndexOf("1") != -1;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            var time1 = watch.Elapsed.TotalSeconds;

            // Same fixed ray as the raycast test, so results of the two are comparable.
            var ray = new Ray(Vector3.zero, Vector3.forward);
            var layerMask = Physics.DefaultRaycastLayers;
            var hitNum = 0;
            if (isRaycastAll)
            {
                for (var i = 0; i < raycastNum; i++)
                {
                    var results = Physics.SphereCastAll(ray, radius, maxDis, layerMask);
                    if (results.Length > 0)
                        hitNum++;
                }
            }
            else
            {
                for (var i = 0; i < raycastNum; i++)
                {
                    var result = Physics.SphereCast(ray, radius, maxDis, layerMask);
                    if (result)
                        hitNum++;
                }
            }
            
            var time2 = watch.Elapsed.TotalSeconds;
            SetCurResult("测量完毕，射中 " + hitNum + "，用时：" + (time2-time1));
        }

        /// <summary>
        /// 测量使用 OverlapSphere 探测场景性能
        /// </summary>
        private void MeasureOverlapSphereCost()
        {
            // Count and radius; every query uses the same sphere at the origin.
            var num = Convert.ToInt32(mCurArgs[1]);
            var radius = Convert.ToSingle(mCurArgs[2]);

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            var time1 = watch.Elapsed.TotalSeconds;

            var layerMask = Physics.DefaultRaycastLayers;
            var hitNum = 0;
            var position = Vector3.zero;
            for (var i = 0; i < num; i++)
            {
                var results = Physics.OverlapSphere(position, radius, layerMask);
                if (results.Length > 0)
                    hitNum++;
            }
            
            var time2 = watch.Elapsed.TotalSeconds;
            SetCurResult("测量完毕，相交 " + hitNum + "，用时：" + (time2-time1));
        }

        /// <summary>
        /// 根据渲染队列开关
        /// </summary>
        private void ToggleMeshRendererByQueue()
        {
            // num counts renderers in range; the first match decides the new state.
            var num = 0;
            var enable = false;

            var startQueue = Convert.ToInt32(mCurArgs[1]);
            var endQueue = Convert.ToInt32(mCurArgs[2]);

            var renderers = FindObjectsOfType<MeshRenderer>();
            if (renderers.Length > 0)
            {
                foreach (var meshRenderer in renderers)
                {
                    // Uses the queue of the shared material in the first slot.
                    var queue = meshRenderer.sharedMaterial.renderQueue;
                    // Both ends are inclusive: "Queue 2450 2500" matches 2450 and 2500.
                    if (queue >= startQueue && queue <= endQueue)
                    {
                        if (num == 0)
                            enable = meshRenderer.enabled;

                        meshRenderer.enabled = !enable;
                        num++;
                    }
                }
            }

            // With no match the result shows 0 renderers and True.
            SetCurResult("Q[" + startQueue + ", " + endQueue + "] " + num + " 个，当前 " + !enable);
        }

        /// <summary>
        /// 开关 renderer 并打印切换后的属性
        /// </summary>
        private void ToggleObjects<T>() where T : Object
        {
            // Reflection reaches the enabled property on both Renderer and Behaviour types, which
            // share no base declaring it; a type without the property reports an error.
            var objs = FindObjectsOfType<T>();
            var type = typeof (T);
            var pi = type.GetProperty("enabled");
            if (objs.Length == 0)
                SetCurResult("错误，没找到 " + type);
            else if (pi != null)
            {
                // The first object's value decides and every object gets its opposite.
                var enable = (bool)pi.GetValue(objs[0], null);
                foreach (var o in objs)
                    pi.SetValue(o, !enable, null);
                
                SetCurResult("当前 " + !enable + "，总计 " + objs.Length + "个");
            }
            else
                SetCurResult("错误，" + type + " 没有 enabled 属性");
        }

        private void ToggleBehaviours<T>() where T:Behaviour
        {
            // Typed variant for Behaviour subclasses, used for Light.
            var objs = FindObjectsOfType<T>();
            
            if(objs.Length > 0)
            {
                var val = objs[0].enabled;
                foreach(var obj in objs)
                    obj.enabled = !val;
                SetCurResult("当前：" + !val);
            }
            else
            {
                SetCurResult("错误，没找到 " + typeof(T));
            }
        }

        private void DestroyObjects<T>() where T:Object
        {
            var num = 0;
            foreach(var obj in FindObjectsOfType<T>())
            {
                // Skips any object whose type full name contains "DevTools", which covers this
                // panel's own classes in that namespace.
                if(obj.GetType().FullName.IndexOf("DevTools") != -1)
                    continue;

                // Cameras are kept so the scene can still be drawn.
                if(obj is Camera)
                    continue;

	            // Destroy is deferred to the end of the frame, so the enumeration is not
	            // disturbed.
	            Destroy(obj);
	            num++;
            }

            SetCurResult("销毁了 " + num + " 个 " + typeof(T));
        }

    }
}

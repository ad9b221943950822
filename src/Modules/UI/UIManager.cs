using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Opens, keeps and closes the windows by their flag. A window's prefab is
    /// "ui/&lt;package&gt;/&lt;window&gt;" (the short forms use the window's own flag as its package),
    /// loaded once and kept under the UI root; later shows reuse it. Showing gives the window the
    /// flag it came from (PreUIID), the caller's data, and hides the window the caller names
    /// (hideFlag); with bHideOther every other window that is shown goes off the screen, still
    /// open, until this one hides.
    /// </summary>
    public class UIManager
    {
        /// <summary>The common panel background, under "CommonTex/".</summary>
        public const string Str_PanelBG = "panel_bg";

        /// <summary>The event that shows or hides the marquee.</summary>
        public const string IsOpenMarqueeUI = "IsOpenMarqueeUI";

        private static UIManager s_SingleUIMgr;

        public static UIManager SingleUIMgr
        {
            get
            {
                if (s_SingleUIMgr == null)
                    s_SingleUIMgr = new UIManager();
                return s_SingleUIMgr;
            }
        }

        /// <summary>The podium billboard the rank windows load once and share.</summary>
        public GameObject PrefabBillboardRankPlatformTop;

        private readonly Dictionary<UIFlag, UIWndBase> m_Wnds = new Dictionary<UIFlag, UIWndBase>();
        /// <summary>The windows that a window shown with bHideOther took off the screen.</summary>
        private readonly Dictionary<UIWndBase, List<UIWndBase>> m_HiddenBy = new Dictionary<UIWndBase, List<UIWndBase>>();
        private static Dictionary<UIFlag, Type> s_WndTypes;

        public UI_MsgWaitClothWnd MsgWaitClothWnd
        {
            get { return UIMessageMgr.GetMessageWnd<UI_MsgWaitClothWnd>("ui_msgwaitcloth"); }
        }

        #region Show

        public static UIWndBase ShowUISync(UIFlag wnd, object exData = null)
        {
            return SingleUIMgr.Show(wnd, wnd, UIFlag.none, false, exData, UIFlag.none);
        }

        public static UIWndBase ShowUISync(UIFlag wnd, UIFlag preFlag, object exData, UIFlag hideFlag = UIFlag.none)
        {
            return SingleUIMgr.Show(wnd, wnd, preFlag, false, exData, hideFlag);
        }

        public static UIWndBase ShowUISync(UIFlag wnd, UIFlag preFlag, bool bHideOther, object exData, UIFlag hideFlag = UIFlag.none)
        {
            return SingleUIMgr.Show(wnd, wnd, preFlag, bHideOther, exData, hideFlag);
        }

        public static UIWndBase ShowUISync(UIFlag package, UIFlag wnd, UIFlag preFlag = UIFlag.none, bool bHideOther = false, object exData = null, UIFlag hideFlag = UIFlag.none)
        {
            return SingleUIMgr.Show(package, wnd, preFlag, bHideOther, exData, hideFlag);
        }

        /// <summary>
        /// Shows the window from a coroutine, which steps it a frame at a time.
        /// </summary>
        public static IEnumerator ShowUIAsync(UIFlag wnd)
        {
            return ShowUIAsync(wnd, wnd);
        }

        public static IEnumerator ShowUIAsync(UIFlag package, UIFlag wnd)
        {
            // Window prefabs load synchronously (NGUIAssetItem); the show comes a frame later.
            yield return null;
            SingleUIMgr.Show(package, wnd, UIFlag.none, false, null, UIFlag.none);
        }

        /// <summary>
        /// Hides every shown window but the world window and the one about to pop up.
        /// </summary>
        public void PopupWndAndHideWndsOnlyWorldWnd(UIFlag popupFlag)
        {
            foreach (UIWndBase wnd in new List<UIWndBase>(m_Wnds.Values))
            {
                if (wnd.UIID != UIFlag.ui_world && wnd.UIID != popupFlag)
                    wnd.HideWnd();
            }
        }

        private UIWndBase Show(UIFlag package, UIFlag wnd, UIFlag preFlag, bool bHideOther, object exData, UIFlag hideFlag)
        {
            if (hideFlag != UIFlag.none && hideFlag != wnd)
                HideWnd(hideFlag);
            // A package named with no window of its own shows itself (a constant 0 given as a
            // window's data binds to the package form as the window none).
            if (wnd == UIFlag.none)
                wnd = package;
            if (wnd == UIFlag.none)
                return null;

            UIWndBase wndBase = GetOrLoad(package, wnd);
            if (bHideOther)
            {
                // The others stay open off the screen, and come back when this one hides.
                List<UIWndBase> hidden = new List<UIWndBase>();
                foreach (UIWndBase other in new List<UIWndBase>(m_Wnds.Values))
                {
                    if (other != wndBase && other.IsShowing && other.CachedGameObject.activeSelf)
                    {
                        other.SetActiveByRoot(false);
                        hidden.Add(other);
                    }
                }
                m_HiddenBy[wndBase] = hidden;
            }
            wndBase.ShowWnd(new UIWndData(preFlag, exData));
            return wndBase;
        }

        private UIWndBase GetOrLoad(UIFlag package, UIFlag wnd)
        {
            UIWndBase wndBase;
            if (m_Wnds.TryGetValue(wnd, out wndBase) && wndBase != null)
                return wndBase;
            NGUIAssetItem item = new NGUIAssetItem(package, wnd);
            item.Load(null);
            return AddWnd(wnd, item);
        }

        /// <summary>
        /// Puts a loaded window prefab under the UI root and keeps its window by flag. A prefab
        /// without a window (a placeholder for art that is not there) gets the window class that
        /// names this flag.
        /// </summary>
        private UIWndBase AddWnd(UIFlag wnd, NGUIAssetItem item)
        {
            GameObject go = item.AddToUIRoot();
            UIWndBase wndBase = go.GetComponent<UIWndBase>();
            if (wndBase == null)
            {
                Type type = WndType(wnd);
                if (type == null)
                {
                    UnityEngine.Object.Destroy(go);
                    throw new ArgumentException("No window class names the flag " + wnd);
                }
                wndBase = (UIWndBase)go.AddComponent(type);
            }
            if (wndBase.UIID == UIFlag.none)
                wndBase.SetFlag(wnd);
            wndBase.CachedGameObject.SetActive(false);
            m_Wnds[wnd] = wndBase;
            return wndBase;
        }

        /// <summary>
        /// The window class whose SetWndFlag names the flag: each concrete window class is asked,
        /// on a bare instance, which flag it sets.
        /// </summary>
        private static Type WndType(UIFlag flag)
        {
            if (s_WndTypes == null)
            {
                s_WndTypes = new Dictionary<UIFlag, Type>();
                MethodInfo setWndFlag = typeof(UIWndBase).GetMethod("SetWndFlag", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (Type type in typeof(UIWndBase).Assembly.GetTypes())
                {
                    if (type.IsAbstract || type.ContainsGenericParameters || !typeof(UIWndBase).IsAssignableFrom(type))
                        continue;
                    UIWndBase probe = (UIWndBase)RuntimeHelpers.GetUninitializedObject(type);
                    // Some windows also bind their prefab's buttons there, which a bare instance
                    // lacks; the flag is set first.
                    try
                    {
                        setWndFlag.Invoke(probe, null);
                    }
                    catch (TargetInvocationException)
                    {
                    }
                    // A subclass that does not set a flag of its own inherits its base's; the base
                    // keeps the flag. Of two classes that set one flag, the one named after it
                    // (its prefab) has it.
                    Type known;
                    if (!s_WndTypes.TryGetValue(probe.UIID, out known) || type.IsAssignableFrom(known)
                        || string.Equals(type.Name.Replace("_", ""), probe.UIID.ToString().Replace("_", "") + "Wnd", StringComparison.OrdinalIgnoreCase))
                        s_WndTypes[probe.UIID] = type;
                }
            }
            Type found;
            s_WndTypes.TryGetValue(flag, out found);
            return found;
        }

        #endregion

        #region Hide and destroy

        public static void HideUIWnd(params UIFlag[] flags)
        {
            foreach (UIFlag flag in flags)
                SingleUIMgr.HideWnd(flag);
        }

        /// <summary>Goes back from the window of flag to the window of backFlag: the one hides, the
        /// other shows.</summary>
        public static void BackWithFlags(UIFlag flag, UIFlag backFlag)
        {
            HideUIWnd(flag);
            if (!IsUIShowing(backFlag))
                ShowUISync(backFlag);
        }

        /// <summary>Hides the window, and destroys it when bDestroy is true.</summary>
        public static void HideUIWnd(UIFlag flag, bool bDestroy)
        {
            if (bDestroy)
                DestroyWnd(flag);
            else
                SingleUIMgr.HideWnd(flag);
        }

        private void HideWnd(UIFlag flag)
        {
            UIWndBase wndBase;
            if (m_Wnds.TryGetValue(flag, out wndBase) && wndBase != null)
            {
                wndBase.HideWnd();
                List<UIWndBase> hidden;
                if (m_HiddenBy.Remove(wndBase, out hidden))
                {
                    foreach (UIWndBase other in hidden)
                        if (other != null && other.IsShowing)
                            other.SetActiveByRoot(true);
                }
            }
        }

        public static void DestroyWnd(UIFlag flag)
        {
            UIManager mgr = SingleUIMgr;
            UIWndBase wndBase;
            if (!mgr.m_Wnds.TryGetValue(flag, out wndBase))
                return;
            mgr.m_Wnds.Remove(flag);
            if (wndBase != null)
            {
                wndBase.HideWnd();
                UnityEngine.Object.Destroy(wndBase.CachedGameObject);
            }
        }

        /// <summary>Hides and destroys every window, as before a scene's windows are unloaded.</summary>
        public static void CleanAllWnd()
        {
            foreach (UIFlag flag in new List<UIFlag>(SingleUIMgr.m_Wnds.Keys))
                DestroyWnd(flag);
        }

        /// <summary>
        /// Destroys the windows that the game's Lua scripts opened; no Lua script opens one here.
        /// </summary>
        public void CleanLuaWnd()
        {
        }

        #endregion

        #region Query

        /// <summary>The window of this flag that is loaded, shown or not; null when none is.</summary>
        public static UIWndBase GetUIWnd(UIFlag flag)
        {
            UIWndBase wndBase;
            SingleUIMgr.m_Wnds.TryGetValue(flag, out wndBase);
            return wndBase;
        }

        public static bool IsUIShowing(UIFlag flag)
        {
            UIWndBase wndBase = GetUIWnd(flag);
            return wndBase != null && wndBase.IsShowing;
        }

        #endregion
    }
}

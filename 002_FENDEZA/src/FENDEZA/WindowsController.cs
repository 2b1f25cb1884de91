/*
 * Tracks the current scene's windows in three dictionaries that act as states: not yet shown,
 * open, and closed or hidden. InitController must run for a scene before any window call; it finds
 * the Root and Canvas objects and registers every window WindowsInfo lists for that scene.
 * ShowWin, CloseWin and HideWin then move a window between the dictionaries and call its lifecycle
 * methods in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class WindowsController
    {
        public static GameObject Root;
        public static GameObject Canvas;

        /// <summary>
        /// A window name is in at most one of these three dictionaries at a time.
        /// </summary>
        public static Dictionary<string, Windows_Base> m_notWin = new Dictionary<string, Windows_Base>();
        public static Dictionary<string, Windows_Base> m_openWin = new Dictionary<string, Windows_Base>();
        public static Dictionary<string, Windows_Base> m_closeWin = new Dictionary<string, Windows_Base>();

        public WindowsController() { }

        public static void InitController(string sceneName)
        {
            FindRoot();
            InitAllWindows(sceneName);
        }
        private static void FindRoot()
        {
            Root = GameObject.Find("Root");
            Canvas = Root.transform.Find("Canvas").gameObject;
        }
        private static void InitAllWindows(string sceneName)
        {
            // Clearing all three drops the previous scene's windows before the new scene's are
            // registered.
            m_openWin.Clear();
            m_closeWin.Clear();
            m_notWin.Clear();
            List<string> winList = WindowsInfo.AllWindows[sceneName];
            for (int i = 0; i < winList.Count; i++)
            {
                Transform winTrans = null;
                // A window is looked up under Root first, then under Canvas; each listed name must
                // exist under one of them.
                if (winTrans = Root.transform.Find(winList[i])) { }
                else if (winTrans = Canvas.transform.Find(winList[i])) { }
                // A window without a Windows_Base component gets the one for GameController.Mode;
                // Android, IOS and Editor are the modes handled.
                if (winTrans.GetComponent<Windows_Base>() == null)
                {
                    if (GameController.Mode == AppMode.Android)
                    {
                        winTrans.gameObject.AddComponent<Windows_Android>();
                    }
                    else if (GameController.Mode == AppMode.IOS)
                    {
                        winTrans.gameObject.AddComponent<Windows_IOS>();
                    }
                    else if (GameController.Mode == AppMode.Editor)
                    {
                        winTrans.gameObject.AddComponent<Windows_Develop>();
                    }
                }
                // Dictionary.Add throws if two listed windows share a name.
                m_notWin.Add(winTrans.name, winTrans.GetComponent<Windows_Base>());
            }
        }
        public static void ShowWin(string windowName)
        {
            Windows_Base win = null;
            if (m_openWin.ContainsKey(windowName))
            {
                // Showing an open window does nothing, and so does a name not registered for this
                // scene.
                return;
            }
            else if (m_notWin.ContainsKey(windowName))
            {
                win = m_notWin[windowName];
                m_notWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                // A first show runs the full setup, InitPresenter, BindView and Init, before
                // refreshing and showing.
                win.InitPresenter(windowName);
                win.BindView();
                win.Init();
                win.OnRefresh();
                win.Show();
                win.OnShow();
            }
            else if (m_closeWin.ContainsKey(windowName))
            {
                win = m_closeWin[windowName];
                m_closeWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                // A reshow skips setup and only refreshes and shows, so setup runs once per window
                // per InitController.
                win.OnRefresh();
                win.Show();
                win.OnShow();
            }
        }

        public static void CloseWin(string windowName)
        {
            Windows_Base win = null;
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                // Closed and hidden windows both go to m_closeWin and reopen the same way; they
                // differ only in calling Close and OnClose or Hide and OnHide.
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Close();
                win.OnClose();
            }
            else return;
        }
        public static void HideWin(string windowName)
        {
            Windows_Base win = null;
            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                m_closeWin.Add(windowName, win);
                win.OnExit();
                win.Hide();
                win.OnHide();
            }
            else return;
        }
    }
}

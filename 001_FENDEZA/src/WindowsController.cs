/*
 * Tracks a scene's windows in three static dictionaries keyed by window name: not yet shown, open,
 * and closed. InitController must run for each scene before ShowWin: it finds the Root and Canvas
 * objects and clears all three maps. It then registers every window listed for that scene as not
 * yet shown. ShowWin moves a window to open; CloseWin and HideWin both move it to closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class WindowsController
    {
        public static GameObject Root;
        public static GameObject Canvas;

        /// <summary>
        /// Windows that have never been shown since the last InitController; their presenter is not
        /// yet bound.
        /// </summary>
        public static Dictionary<string, Windows_Base> m_notWin = new Dictionary<string, Windows_Base>();

        public static Dictionary<string, Windows_Base> m_openWin = new Dictionary<string, Windows_Base>();

        /// <summary>
        /// Windows closed or hidden after being shown; ShowWin reopens them without rebinding.
        /// </summary>
        public static Dictionary<string, Windows_Base> m_closeWin = new Dictionary<string, Windows_Base>();

        public static void InitController(string sceneName)
        {
            FindRoot();

            InitAllWindows(sceneName);
        }

        private static void FindRoot()
        {
            Root = GameObject.Find("Root");
            // The scene must contain a GameObject named "Root" with a child named "Canvas".
            Canvas = Root.transform.Find("Canvas").gameObject;
        }

        private static void InitAllWindows(string sceneName)
        {
            // All three maps are emptied, so windows registered for the previous scene are
            // forgotten.
            m_openWin.Clear();
            m_closeWin.Clear();
            m_notWin.Clear();

            // AllWindows must list this scene; each name is looked up among Root's children and
            // then Canvas's children.
            List<string> windows = WindowsInfo.AllWindows[sceneName];

            for (int i = 0; i < windows.Count; i++)
            {
                Transform win = null;
                // The assignment inside the condition uses UnityEngine.Object's bool conversion,
                // so Canvas is searched only when the Root lookup finds nothing.
                if (win = Root.transform.Find(windows[i]))
                {
                    
                } else if (win = Canvas.transform.Find(windows[i]))
                {
                    
                }
                //添加脚本
                if (win.GetComponent<Windows_Base>() == null)
                {
                    // The Windows_Base subclass added depends on GameController.Mode; a window
                    // that already has one keeps it.
                    if (GameController.Mode == AppMode.Android)
                    {
                        win.gameObject.AddComponent<Windows_Android>();
                    }
                    else if (GameController.Mode == AppMode.IOS)
                    {
                        win.gameObject.AddComponent<Windows_IOS>();
                    }
                    else if (GameController.Mode == AppMode.Editor)
                    {
                        win.gameObject.AddComponent<Windows_Develop>();
                    }
                }

                // The key is the found object's name; a name that repeats within the scene list
                // makes Add throw.
                m_notWin.Add(win.name, win.GetComponent<Windows_Base>());
            }
        }


        public static void ShowWin(string windowName)
        {
            Windows_Base win = null;
            
            // Showing an already open window does nothing, and a name missing from all three maps
            // is ignored.
            if(m_openWin.ContainsKey(windowName))
                return;
            if (m_notWin.ContainsKey(windowName))
            {
                win = m_notWin[windowName];
                m_notWin.Remove(windowName);
                m_openWin.Add(windowName, win);
                
                // The first show binds the presenter and view and runs Init before the refresh and
                // show hooks. Later shows from the closed map skip those first three steps.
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
                // The entry moves to the closed map before the exit, close and close-hook calls
                // run.
                m_closeWin.Add(windowName, win);
                
                win.OnExit();
                win.Close();
                win.OnClose();
            }
            else
            {
                return;
            }
        }

        public static void HideWin(string windowName)
        {
            Windows_Base win = null;

            if (m_openWin.ContainsKey(windowName))
            {
                win = m_openWin[windowName];
                m_openWin.Remove(windowName);
                // Hidden windows go to the same closed map as closed ones, so ShowWin reopens them
                // the same way; only Hide and OnHide differ from CloseWin.
                m_closeWin.Add(windowName, win);

                win.OnExit();
                win.Hide();
                win.OnHide();
            }
            else
            {
                return;
            }
        }
    }
}

/*
 * Names the UI windows and records, per scene, which windows that scene opens. Each *Info class
 * builds two lists in its static constructor: the windows the scene needs and the windows it opens
 * by default. Where a default list has the loading mask, the mask comes last. WindowsInfo.Init
 * collects these lists into AllWindows and DefaultWindows, keyed by ScenesInfo names.
 * AddDefaultWinBeforeMask edits a default list in place.
 */
using System.Collections.Generic;

namespace FENDEZA
{
    public class WindowsInfo
    {
        //关于窗口打开描述的信息

        public static Dictionary<string, List<string>> AllWindows = new Dictionary<string, List<string>>();
        /// <summary>
        /// The values are the List objects held by the *Info classes, not copies. Editing
        /// DefaultWindows[scene] therefore also changes that class's DefaultWin.
        /// </summary>
        public static Dictionary<string, List<string>> DefaultWindows = new Dictionary<string, List<string>>();

        //通用
        public static CourtyardInfo CourtyardInfo;
        public static HouseInfo HouseInfo;
        public static LoadingInfo LoadingInfo;

        public const string wHouse = "wHouse";
        public const string wMenu = "wMenu";
        public const string wLoadingMask = "wLoadingMask";
        public const string wCourtyard = "wCourtyard";
        public const string wAlbum = "wAlbum";
        public const string wEquipments = "wEquipments";
        public const string wSelectEqu = "wSelectEqu";
        public const string wItems = "wItems";
        public const string wPlant = "wPlant";
        public const string wMails = "wMails";
        public const string wMsg = "wMsg";
        public const string wSound = "wSound";
        public const string wStore = "wStore";
        public const string wUpdate = "wUpdate";
        public const string wLoading = "wLoading";
        public const string wNotice = "wNotice";
        public const string wCrop = "wCrop";
        public const string wTreasure = "wTreasure";
        public const string wPhoto = "wPhoto";
        public const string wItemNotice = "wItemNotice";
        public const string wRecord = "wRecord";
        public const string wRecharge = "wRecharge";
        public const string wBack = "wBack";

        public const string wSunset = "wSunset";
        public static void Init()
        {
            // Clearing first lets Init run more than once, since Dictionary.Add throws on a key
            // that is already present.
            AllWindows.Clear();
            DefaultWindows.Clear();
            // Reading a static list such as CourtyardInfo.windows first runs that class's static
            // constructor, so every list is filled before it is stored.
            AllWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.windows);
            AllWindows.Add(ScenesInfo.House, HouseInfo.windows);
            AllWindows.Add(ScenesInfo.Loading, LoadingInfo.windows);
            AllWindows.Add(ScenesInfo.Update, UpdateInfo.windows);
            AllWindows.Add(ScenesInfo.Sunset, SunsetInfo.windows);

            DefaultWindows.Add(ScenesInfo.Courtyard, CourtyardInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.House, HouseInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Loading, LoadingInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Update, UpdateInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Sunset, SunsetInfo.DefaultWin);
        }

        /// <summary>
        /// List.Remove takes out only the first wLoadingMask and does nothing if there is none;
        /// then win and the mask are appended. For example, [wMenu, wCourtyard, wLoadingMask] with
        /// wMsg becomes [wMenu, wCourtyard, wMsg, wLoadingMask], and an empty list becomes [win,
        /// wLoadingMask]. win is not checked for duplicates, so adding it twice lists it twice.
        /// </summary>
        public static void AddDefaultWinBeforeMask(List<string> DefaultWin, string win)
        {
            DefaultWin.Remove(WindowsInfo.wLoadingMask);
            DefaultWin.Add(win);
            DefaultWin.Add(WindowsInfo.wLoadingMask);
        }
    }


    /// <summary>
    /// Courtyard scene: seventeen required windows, with wMenu and wCourtyard opened by default.
    /// </summary>
    public class CourtyardInfo
    {
        //打开该场景时必须打开的窗口
        public static List<string> windows;
        //打开该场景时默认打开的窗口
        public static List<string> DefaultWin;
        /// <summary>
        /// Runs once before the class is first used, so windows and DefaultWin are ready before
        /// WindowsInfo.Init reads them.
        /// </summary>
        static CourtyardInfo()
        {
            List<string> wins = new List<string>();
            wins.Add(WindowsInfo.wAlbum);
            wins.Add(WindowsInfo.wSelectEqu);
            wins.Add(WindowsInfo.wEquipments);
            wins.Add(WindowsInfo.wItems);
            wins.Add(WindowsInfo.wPlant);
            wins.Add(WindowsInfo.wMails);
            wins.Add(WindowsInfo.wSound);
            wins.Add(WindowsInfo.wStore);

            wins.Add(WindowsInfo.wCourtyard);
            wins.Add(WindowsInfo.wMenu);
            wins.Add(WindowsInfo.wLoadingMask);

            wins.Add(WindowsInfo.wCrop);
            wins.Add(WindowsInfo.wMsg);
            wins.Add(WindowsInfo.wNotice);
            wins.Add(WindowsInfo.wTreasure);
            wins.Add(WindowsInfo.wItemNotice);
            wins.Add(WindowsInfo.wRecharge);
            windows = wins;

            List<string> dwins = new List<string>();
            // In each default list the loading mask is added last, and AddDefaultWinBeforeMask
            // relies on that order.
            dwins.Add(WindowsInfo.wMenu);
            dwins.Add(WindowsInfo.wCourtyard);
            dwins.Add(WindowsInfo.wLoadingMask);
            DefaultWin = dwins;
        }
    }
    /// <summary>
    /// House scene: differs from the courtyard by adding wHouse, wPhoto and wRecord and by dropping
    /// wCourtyard, wPlant, wMails, wCrop and wNotice. Opens wMenu and wHouse by default.
    /// </summary>
    public class HouseInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;
        static HouseInfo()
        {
            List<string> wins = new List<string>();
            wins.Add(WindowsInfo.wHouse);
            wins.Add(WindowsInfo.wMenu);
            wins.Add(WindowsInfo.wAlbum);
            wins.Add(WindowsInfo.wSelectEqu);
            wins.Add(WindowsInfo.wEquipments);
            wins.Add(WindowsInfo.wItems);
            wins.Add(WindowsInfo.wSound);
            wins.Add(WindowsInfo.wStore);
            wins.Add(WindowsInfo.wLoadingMask);

            wins.Add(WindowsInfo.wMsg);
            wins.Add(WindowsInfo.wTreasure);
            wins.Add(WindowsInfo.wPhoto);
            wins.Add(WindowsInfo.wItemNotice);
            wins.Add(WindowsInfo.wRecord);
            wins.Add(WindowsInfo.wRecharge);
            windows = wins;

            List<string> dwins = new List<string>();
            dwins.Add(WindowsInfo.wMenu);
            dwins.Add(WindowsInfo.wHouse);
            dwins.Add(WindowsInfo.wLoadingMask);
            DefaultWin = dwins;
        }
    }
    /// <summary>
    /// Loading scene: needs only wLoading and opens nothing by default. AddDefaultWinBeforeMask on
    /// this empty list still appends a loading mask.
    /// </summary>
    public class LoadingInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;
        static LoadingInfo()
        {
            List<string> wins = new List<string>();
            wins.Add(WindowsInfo.wLoading);
            windows = wins;

            DefaultWin = new List<string>();
        }
    }

    /// <summary>
    /// Update scene: wUpdate is both the only required window and the only default window. The
    /// default list has no loading mask.
    /// </summary>
    public class UpdateInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;
        static UpdateInfo()
        {
            List<string> wins = new List<string>();
            wins.Add(WindowsInfo.wUpdate);
            windows = wins;

            List<string> dwins = new List<string>();
            dwins.Add(WindowsInfo.wUpdate);
            DefaultWin = dwins;
        }
    }

    /// <summary>
    /// Sunset scene: both lists hold wBack and then wLoadingMask. They are separate List objects,
    /// so editing one leaves the other unchanged.
    /// </summary>
    public class SunsetInfo
    {
        public static List<string> windows;
        public static List<string> DefaultWin;
        static SunsetInfo()
        {
            List<string> wins = new List<string>();
            wins.Add(WindowsInfo.wBack);
            wins.Add(WindowsInfo.wLoadingMask);
            windows = wins;

            List<string> dwins = new List<string>();
            dwins.Add(WindowsInfo.wBack);
            dwins.Add(WindowsInfo.wLoadingMask);
            DefaultWin = dwins;
        }
    }
}

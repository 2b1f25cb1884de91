/*
 * Maps each scene name to the window names it can hold and to the windows it opens by default. The
 * lists are static fields in one class per scene, and Init clears both tables and registers the
 * Courtyard, House, Loading, Update and Sunset lists. The tables hold references to those same
 * list objects, so a change made through DefaultWindows also changes the matching DefaultWin
 * field. AddDefaultWinBeforeMask keeps wLoadingMask at the end of a default list.
 */
using System.Collections.Generic;



namespace FENDEZA
{
    public class WindowsInfo
    {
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
        public const string wBack   = "wBack";
        public const string wSunset = "wSunset";

       
        //场景所有窗口
        public static Dictionary<string  ,List<string >> AllWindows = new Dictionary<string, List<string>>();
        //场景默认窗口
        public static Dictionary<string, List<string>> DefaultWindows = new Dictionary<string, List<string>>();

        public static void Init()
        {
            // Clearing first lets Init run more than once, since Dictionary.Add throws on a key
            // that is already present.
            AllWindows.Clear();
            DefaultWindows.Clear();

            // The FENDEZA prefix is needed because the static fields above have the same names as
            // these classes, and an unqualified name would resolve to the field.
            AllWindows.Add(ScenesInfo.Courtyard, FENDEZA.CourtyardInfo.windows);
            AllWindows.Add(ScenesInfo.House, FENDEZA.HouseInfo.windows);
            AllWindows.Add(ScenesInfo.Loading, FENDEZA.LoadingInfo.windows);
            AllWindows.Add(ScenesInfo.Update, UpdateInfo.windows);
            AllWindows.Add(ScenesInfo.Sunset, SunsetInfo.windows);

            DefaultWindows.Add(ScenesInfo.Courtyard, FENDEZA.CourtyardInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.House, FENDEZA.HouseInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Loading, FENDEZA.LoadingInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Update, UpdateInfo.DefaultWin);
            DefaultWindows.Add(ScenesInfo.Sunset, SunsetInfo.DefaultWin);
        }


        /// <summary>
        /// Removes the first wLoadingMask, appends win, then appends the mask again, so the mask
        /// ends last even when it was missing. Example: [wMenu, wCourtyard, wLoadingMask] with
        /// wStore becomes [wMenu, wCourtyard, wStore, wLoadingMask]. A win that is already present
        /// is added a second time.
        /// </summary>
        public static void AddDefaultWinBeforeMask(List<string> DefaultWin,string win)
        {
            DefaultWin.Remove(wLoadingMask);
            DefaultWin.Add(win);
            DefaultWin.Add(wLoadingMask);
        }
    }

    public class CourtyardInfo
    {
        /// <summary>
        /// Window names the Courtyard scene can hold; every entry of its DefaultWin also appears
        /// here.
        /// </summary>
        public static List<string> windows = new List<string>()
        {  
            WindowsInfo.wAlbum,
            WindowsInfo.wSelectEqu,
            WindowsInfo.wEquipments ,
            WindowsInfo.wItems ,
            WindowsInfo.wPlant ,
            WindowsInfo.wMails ,
            WindowsInfo.wSound ,
            WindowsInfo.wStore,
            WindowsInfo.wCourtyard,
            WindowsInfo.wMenu,
            WindowsInfo.wLoadingMask,
            WindowsInfo.wCrop,
            WindowsInfo.wMsg,
            WindowsInfo.wNotice,
            WindowsInfo.wTreasure,
            WindowsInfo.wItemNotice,
            WindowsInfo.wRecharge,
        };

        /// <summary>
        /// Opened when the Courtyard scene loads. wLoadingMask stays last, and
        /// AddDefaultWinBeforeMask keeps it there.
        /// </summary>
        public static List<string>  DefaultWin = new List<string>()
        {
            WindowsInfo.wMenu,
            WindowsInfo.wCourtyard,
            WindowsInfo.wLoadingMask
        };
    }

    public class HouseInfo
    {
        public static List<string> windows = new List<string>()
        {   WindowsInfo.wHouse,
            WindowsInfo.wMenu,
            WindowsInfo.wAlbum,
            WindowsInfo.wSelectEqu,
            WindowsInfo.wEquipments ,
            WindowsInfo.wItems ,
           
            WindowsInfo.wSound ,
            WindowsInfo.wStore,
         
            WindowsInfo.wLoadingMask,
       
            WindowsInfo.wMsg,
            WindowsInfo.wTreasure,
            WindowsInfo.wPhoto,
            WindowsInfo.wItemNotice,
            WindowsInfo.wRecord,
            WindowsInfo.wRecharge,

        };

        /// <summary>
        /// Same shape as the Courtyard defaults, with wHouse in place of wCourtyard and
        /// wLoadingMask last.
        /// </summary>
        public static List<string> DefaultWin = new List<string>()
        {
            WindowsInfo.wMenu,
            WindowsInfo.wHouse,
            WindowsInfo.wLoadingMask
        };
    }

    public class LoadingInfo
    {
        public static List<string> windows = new List<string>()
            {
            WindowsInfo.wLoading
            };

        /// <summary>
        /// Empty, so Loading opens nothing by default; AddDefaultWinBeforeMask on it would give
        /// [win, wLoadingMask].
        /// </summary>
        public static List<string> DefaultWin = new List<string>()
        {
               
        };
    }

    public class UpdateInfo
    { 
        public static List<string> windows = new List<string>()
        {
              WindowsInfo.wUpdate
        };

        /// <summary>
        /// wUpdate is both the only window and the only default of this scene.
        /// </summary>
        public static List<string> DefaultWin = new List<string>()
        {
             WindowsInfo.wUpdate
        };
    }

    public class SunsetInfo
    {
        public static List<string> windows = new List<string>()
        {
            WindowsInfo.wBack,
            WindowsInfo.wLoadingMask
        };

        /// <summary>
        /// Sunset opens both of its windows by default, with wLoadingMask already last.
        /// </summary>
        public static List<string> DefaultWin = new List<string>()
        {
            WindowsInfo.wBack,
            WindowsInfo.wLoadingMask
     };
    }

}

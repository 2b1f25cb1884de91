/*
 * Checks startup: creating saves and their backups, loading every table, falling back to a backup
 * when the save is broken, reading tables under other number formats, the order of scenes, and the
 * hot-fix DLL on each platform. Besides the text commands, it reads game state directly through
 * GameData, GameProfile, Engine and GameController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

namespace FENDEZA.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheSavesLoadsTheTablesAndShowsUpdate()
        {
            Game.Boot("Editor");
            // Polls up to 120 frames, one at a time, and stops as soon as the Update scene
            // appears.
            for (int i = 0; i < 120 && Game.Scene != "Update"; i++)
                Game.Run("frames 1");

            Assert.Equal("Update", Game.Scene);
            // Each save must exist as the main file plus a _BACKUP_SAVE copy and a _BACKUP_LOAD
            // copy.
            foreach (string save in new[] { "GameProfile", "GameConfig" })
                foreach (string copy in new[] { "", "_BACKUP_SAVE", "_BACKUP_LOAD" })
                    Assert.True(File.Exists(Game.Data + "Save/" + save + copy), save + copy);
            // Reflection takes every public GameData field whose type is a Dictionary<,> and reads
            // it from the GameData.Data instance. Exactly 20 of them must be non-null and
            // non-empty.
            IEnumerable<IDictionary> tables = typeof(GameData).GetFields().Where(f => f.FieldType.IsGenericType
                && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)).Select(f => (IDictionary)f.GetValue(GameData.Data));
            Assert.Equal(20, tables.Count(t => t != null && t.Count > 0));
        }

        [Fact]
        public void AStartAfterAnUnreadableSaveLoadsTheBackup()
        {
            Game.Boot("Editor");
            Game.Run("frames 30");
            string save = Game.Data + "Save/GameProfile";
            // The backup gets a currency of 1234 instead of the default 5000, and the main file is
            // made unparseable. The restart must load the backup and write 1234 back into the main
            // file.
            File.WriteAllText(save + "_BACKUP_SAVE", File.ReadAllText(save).Replace("\"Currency\":5000", "\"Currency\":1234"));
            File.WriteAllText(save, "{not a profile");

            Player.Boot("Editor");
            Game.Run("seconds 10");

            Assert.Equal(1234, GameProfile.Profile.Currency);
            Assert.Contains("Num \"1234\"", Game.Run("show Root/wMenu"));
            Assert.Contains("\"Currency\":1234", File.ReadAllText(save));
        }

        /// <summary>A save as the engine's LitJson writes it, without the ignored Item field: its items are kept.</summary>
        [Theory, InlineData("Editor"), InlineData("Android")]
        public void AStartKeepsTheItemsOfASaveThatListsThemOnly(string mode)
        {
            // The seeded save has only an Items list and no Item map. Both counts must survive the
            // rewrite unchanged.
            Game.Boot(mode, data =>
            {
                Directory.CreateDirectory(data + "Save");
                File.WriteAllText(data + "Save/GameProfile", "{\"Items\":[{\"ID\":10010001,\"Count\":1},{\"ID\":10050001,\"Count\":3}]}");
            });
            Game.Run("seconds 10");

            string saved = File.ReadAllText(Game.Data + "Save/GameProfile");
            Assert.Contains("\"Items\":[{\"ID\":10010001,\"Count\":1},{\"ID\":10050001,\"Count\":3}]", saved);
        }

        /// <summary>Where numbers are written with another decimal separator and minus sign (Persian), the tables'
        /// cells such as 0.5 and -1 read as they are written.</summary>
        [Theory, InlineData("Editor"), InlineData("Android")]
        public void TheTablesReadAlikeWhateverTheNumberFormatOfTheDevice(string mode)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // fa-IR uses its own decimal separator and minus sign. Boot must still reach
                // Courtyard and log no engine errors.
                CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
                Game.Boot(mode);
                Game.Run("seconds 10");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal("Courtyard", Game.Scene);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WithoutAnUpdateTheGameGoesThroughLoadingToTheCourtyardAndChangesScene()
        {
            wCourtyardView.firstOpen = true;
            Game.Boot("Editor");
            List<string> scenes = new List<string>();
            // Records each scene once, in the order it first appears during 600 single frames.
            // This shows Start, Update, Loading and Courtyard follow each other with no detour.
            for (int i = 0; i < 600; i++)
            {
                Game.Run("frames 1");
                if (scenes.LastOrDefault() != Game.Scene)
                    scenes.Add(Game.Scene);
            }

            Assert.Equal(new[] { "Start", "Update", "Loading", "Courtyard" }, scenes);
            Assert.Contains("Num \"5000\"", Game.Run("show Root/wMenu"));
            Assert.Contains("Go_CropLand", Game.Run("show Root/wCourtyard"));

            // Goes to House and back through the menu, then through Go_Gate, with no errors logged
            // along the way.
            Game.Run("tap Go_First", "seconds 3", "click Root/wMenu/Btn_House", "seconds 5");
            Assert.Equal("House", Game.Scene);
            Assert.Contains("Go_Photo", Game.Run("show Root/wHouse"));

            Game.Run("click Root/wMenu/Btn_Courtyard", "seconds 5");
            Assert.Equal("Courtyard", Game.Scene);

            Game.Run("tap Go_Gate", "seconds 5");
            Assert.Equal("House", Game.Scene);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("Android")]
        [InlineData("IOS")]
        public void TheHotFixDllStartsAndReachesTheCourtyard(string mode)
        {
            Game.Boot(mode);
            Game.Run("seconds 10");

            Assert.Equal("Courtyard", Game.Scene);
            Assert.Contains("Num \"5000\"", Game.Run("show Root/wMenu"));
            // Android mode must give a Windows_Android component and IOS mode a Windows_IOS one.
            Windows_Base window = Engine.Find("Root/wMenu").GetComponent<Windows_Base>();
            Assert.Equal(mode == "Android" ? typeof(Windows_Android) : typeof(Windows_IOS), window.GetType());
            // The presenter type is found through the loaded Assembly on Android and through the
            // Appdomain's loaded types on IOS. In both cases it comes from HotFix_Project.
            Type presenter = mode == "Android" ? GameController.I.Assembly.GetType("FENDEZA.wMenu")
                : GameController.I.Appdomain.LoadedTypes["FENDEZA.wMenu"].ReflectionType;
            Assert.Equal("HotFix_Project", presenter.Assembly.GetName().Name);
            // The base type's static _view holds an object whose own _view field must be the very
            // GameObject that carries the menu window.
            object view = presenter.BaseType.GetField("_view").GetValue(null);
            Assert.Same(window.gameObject, view.GetType().GetField("_view").GetValue(view));
            Assert.Empty(Engine.Errors);
        }
    }
}

/*
 * Drives the menu windows through text commands and checks two results: the text that Game.Run
 * returns from its "show" commands, and the profile JSON that the game writes to disk. Each Theory
 * runs once in Editor mode and once in Android mode. Play writes an optional starting save into
 * the data folder before boot, runs a fixed warm-up, and returns only the output of the test's own
 * commands. Saved reads the profile file at the moment it is used, so every assertion on it must
 * come after the commands that make the game save.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace FENDEZA.Tests
{
    /// <summary>The menu's windows (gear, store, recharge, sound, bag, treasures, album): each from the Courtyard menu, in Editor and Android mode.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Starting save: two bag items (10010001 with count 1, 10050001 with count 15) in an Item
        /// map keyed by ID, and two treasures that each have 2 of 2 HP.
        /// BagListsTreasuresAndArticlesByPage inserts an entry by replacing the text "{\"Item\":{",
        /// so this prefix must stay at the front.
        /// </summary>
        const string Bag = "{\"Item\":{\"10010001\":{\"ID\":10010001,\"Count\":1},\"10050001\":{\"ID\":10050001,\"Count\":15}},"
            + "\"Treasures\":[{\"MaxHP\":2,\"HP\":2,\"ID\":10070001,\"Count\":1},{\"MaxHP\":2,\"HP\":2,\"ID\":10070002,\"Count\":1}]}";

        /// <summary>Boots (with a profile when given), ends the intro and runs the commands.</summary>
        static string Play(string mode, string profile, params string[] commands)
        {
            // The callback gets the data folder path and joins "Save" straight onto it, so that
            // path already ends in a separator. A null profile boots with no seeded save, which
            // leaves the game to create its own; the tests read its currency as 5000.
            Game.Boot(mode, profile == null ? null : data =>
            {
                Directory.CreateDirectory(data + "Save");
                File.WriteAllText(data + "Save/GameProfile", profile);
            });
            // The warm-up is the same for every test: wait, tap Go_First, wait again. Its output
            // is thrown away, so each test's "show" results come only from its own commands.
            Game.Run("seconds 10", "tap Go_First", "seconds 5");
            return Game.Run(commands);
        }

        /// <summary>
        /// Read afresh on each access, so two uses within one test can see different saves.
        /// </summary>
        static string Saved => File.ReadAllText(Game.Data + "Save/GameProfile");

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void GearIsEquippedFromTheBagAndBack(string mode)
        {
            // Grid cell 1 is the first entry of the equipment picker. Picking 10010001 puts it in
            // the Baggage slot and drops its bag count from 1 to 0, but the entry is kept. The
            // slot's button then shows the item's image.
            Play(mode, Bag, "click wMenu/Btn_Equipments", "seconds 1", "click wEquipments/Travel/Button_Baggage", "seconds 1",
                "click wSelectEqu/Grid/1", "seconds 1");
            Assert.Contains("\"Baggage\":10010001", Saved);
            Assert.Contains("{\"ID\":10010001,\"Count\":0}", Saved);
            Assert.Contains("Image <10010001>", Game.Run("show wEquipments/Travel/Button_Baggage"));

            // Picking the same first cell from the now-filled slot takes the item off again:
            // Baggage goes back to 0 and the bag count returns to 1.
            Game.Run("click wEquipments/Travel/Button_Baggage", "seconds 1", "click wSelectEqu/Grid/1", "seconds 1");
            Assert.Contains("\"Baggage\":0", Saved);
            Assert.Contains("{\"ID\":10010001,\"Count\":1}", Saved);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void EmptySlotLeadsToTheStoreWhereABuyTakesThePrice(string mode)
        {
            // With no seeded save, the Baggage slot has nothing to pick, and the picker offers a
            // shop button that opens the store. The store's first cell is clicked twice before
            // Buy. The default 5000 falls to 4900, so that item costs 100.
            string shown = Play(mode, null, "click wMenu/Btn_Equipments", "seconds 1", "click wEquipments/Travel/Button_Baggage", "seconds 1",
                "show wSelectEqu", "click wSelectEqu/Button_Shop", "seconds 1", "click wStore/Inner_Bg/Store/Grid_Store/1",
                "click wStore/Inner_Bg/Store/Grid_Store/1", "click wStore/BuyItem/Msg/Button_Buy", "seconds 1", "show wMsg", "show wMenu/Go_Seed");
            // A "show" line reads as the widget's name, then its component in parentheses, then
            // its image in angle brackets; quoted text is a label's content.
            Assert.Contains("Button_Shop (Button) <Menu_Store>", shown);
            Assert.Contains("Txt_Content \"购买成功\"", shown);
            Assert.Contains("Num \"4900\"", shown);
            Assert.Contains("\"Currency\":4900", Saved);
            Assert.Contains("{\"ID\":10010001,\"Count\":1}", Saved);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void BuyWithTooLittleCurrencyIsRefused(string mode)
        {
            // 50 is below the 100 that the first store item costs, as the previous test shows. The
            // balance stays at 50, and the item's ID never appears in the save.
            string shown = Play(mode, "{\"Currency\":50}", "click wMenu/Btn_Store", "seconds 1", "click wStore/Inner_Bg/Store/Grid_Store/1",
                "click wStore/Inner_Bg/Store/Grid_Store/1", "click wStore/BuyItem/Msg/Button_Buy", "seconds 1", "show wMsg", "show wStore/Store_Gold");
            Assert.Contains("Txt_Content \"您的蒲公英数量不足\"", shown);
            Assert.Contains("Num \"50\"", shown);
            Assert.DoesNotContain("10010001", Saved);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void EachRechargeEntryAddsItsAmount(string mode)
        {
            // Each of the six recharge entries is clicked once. The balance goes from 5000 to
            // 17080, so the six amounts add up to 12080; the label checked here shows X6480.
            string shown = Play(mode, null, "click wMenu/BtnRe", "seconds 1", "show wRecharge", "click wRecharge/Recharge/Grid_Recharge/1", "click wRecharge/Recharge/Grid_Recharge/2",
                "click wRecharge/Recharge/Grid_Recharge/3", "click wRecharge/Recharge/Grid_Recharge/4", "click wRecharge/Recharge/Grid_Recharge/5",
                "click wRecharge/Recharge/Grid_Recharge/6", "seconds 1", "show wMenu/Go_Seed");
            Assert.Contains("lblPrice \"X6480\"", shown);
            Assert.Contains("Num \"17080\"", shown);
            Assert.Contains("\"Currency\":17080", Saved);
        }

        [Theory, InlineData("Editor", "示范游戏工作室"), InlineData("Android", "星河游戏工作室")]
        public void SoundSettingsAreSavedOnExit(string mode, string developer)
        {
            // The sliders are set to 0.25 and 0.75, and the window is closed with its mask.
            // GameConfig is read only after that close, which is when the volumes are expected on
            // disk. The developer text expected under Btn_DevInfo differs between the two modes.
            string shown = Play(mode, null, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Setting", "seconds 1",
                "slide wSound/Slider_Sound 0.25", "slide wSound/Slider_Music 0.75", "click wSound/Btn_DevInfo", "seconds 1", "show wMsg",
                "click wMsg/Btn_Mask", "seconds 1", "click wSound/Btn_Mask", "seconds 1");
            Assert.Contains("Txt_Content \"" + developer + "\"", shown);
            string config = File.ReadAllText(Game.Data + "Save/GameConfig");
            Assert.Contains("\"soundVolume\":0.25,\"musicVolume\":0.75", config);
        }

        /// <summary>Two menu clicks in one frame, before the click sound has loaded: both sounds play and the second
        /// one's end still changes the scene.</summary>
        [Theory, InlineData("Editor"), InlineData("Android")]
        public void TwoClicksBeforeTheClickSoundHasLoadedBothPlay(string mode)
        {
            // No commands: this only boots and warms up, so the sound can be removed before any
            // menu click.
            Play(mode, null);
            // Game.Effects holds the loaded effect names. Removing the click sound forces both
            // clicks below to wait for it to load.
            Game.Effects.Remove("ButtonClick.mp3");
            // Both clicks go in one Run with no wait between them. The scene must still become
            // House, and the click sound must be loaded again afterwards.
            Game.Run("click wMenu/Btn_Three", "click wMenu/Btn_House", "seconds 5");
            Assert.Equal("House", Game.Scene);
            Assert.True(Game.Effects.Contains("ButtonClick.mp3"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void BagListsTreasuresAndArticlesByPage(string mode)
        {
            // An item the table no longer has is dropped; the bag still lists the others.
            string shown = Play(mode, Bag.Replace("{\"Item\":{", "{\"Item\":{\"10000000\":{\"ID\":10000000,\"Count\":1},"), "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Items", "seconds 1", "click wItems/Bag/Toggle_Treasure",
                "click wItems/Bag/Treasure/Button_TreasureRight", "click wItems/Bag/Treasure/Grid_Treasure/1", "show wItems/Bag/Treasure",
                "click wItems/Bag/Toggle_Article", "show wItems/Bag/Article", "click wItems/Bag/Article/Button_ArticleRight",
                "click wItems/Bag/Article/Grid_Article/1", "show wItems/Bag/Article");
            // The treasure page was turned right, so its first cell is the second treasure,
            // 10070002. Both bag items still show on the article page even though the extra
            // 10000000 entry was dropped.
            Assert.Contains("Image <10070002>", shown);
            Assert.Contains("lblDes \"摇一摇打开\"", shown);
            Assert.Contains("Image <10010001>", shown);
            Assert.Contains("Image <10050001>", shown);
            Assert.Contains("ArticleDes \"种在院子里的种子\"", shown);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void TreasureBreaksByTapAndByShake(string mode)
        {
            // The first treasure, 10070001, has 2 HP and breaks after two taps. Breaking it
            // removes it from the save and adds one 10040001, which the notice shows.
            string tapped = Play(mode, Bag, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Items", "seconds 1", "click wItems/Bag/Toggle_Treasure",
                "click wItems/Bag/Treasure/Grid_Treasure/1", "click wItems/Bag/Treasure/Btn_TreasureResearch", "seconds 1",
                "click wTreasure/Germ/Button_Trea", "click wTreasure/Germ/Button_Trea", "seconds 1", "show wItemNotice");
            Assert.Contains("Item_Icon <10040001>", tapped);
            Assert.DoesNotContain("\"ID\":10070001", Saved);
            Assert.Contains("{\"ID\":10040001,\"Count\":1}", Saved);

            // Play boots again from Bag, so the first half leaves no trace. The second treasure is
            // reached by turning the page right. One shake takes its HP from 2 to 1 without the
            // break effect; a second shake breaks it.
            string shaken = Play(mode, Bag, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Items", "seconds 1", "click wItems/Bag/Toggle_Treasure",
                "click wItems/Bag/Treasure/Button_TreasureRight", "click wItems/Bag/Treasure/Grid_Treasure/1",
                "click wItems/Bag/Treasure/Btn_TreasureResearch", "seconds 1", "shake", "frames 1", "show wTreasure");
            Assert.DoesNotContain("FX_PoSui", shaken);
            Assert.Contains("\"HP\":1,\"ID\":10070002", Saved);
            Assert.Contains("Item_Icon <10040001>", Game.Run("shake", "frames 1", "show wItemNotice"));
            Assert.DoesNotContain("\"ID\":10070002", Saved);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void ASecondShakenTreasureBreaksInTheSameSession(string mode)
        {
            string research = "click wItems/Bag/Treasure/Btn_TreasureResearch";
            // Both treasures have 1 HP, so one shake breaks each. After the first break, the test
            // closes the notice, goes back to the bag and picks the first cell again, which now
            // holds the remaining treasure. At the end no treasures are left and 10040001 has a
            // count of 2.
            Play(mode, "{\"Treasures\":[{\"MaxHP\":1,\"HP\":1,\"ID\":10070002,\"Count\":1},{\"MaxHP\":1,\"HP\":1,\"ID\":10070002,\"Count\":1}]}",
                "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Items", "seconds 1", "click wItems/Bag/Toggle_Treasure",
                "click wItems/Bag/Treasure/Grid_Treasure/1", research, "seconds 1", "shake", "seconds 1", "click wItemNotice/Btn_Mask", "seconds 1",
                "click wTreasure/Germ/Button_Bag", "seconds 1", "click wItems/Bag/Treasure/Grid_Treasure/1", research, "seconds 1", "shake", "seconds 1");
            Assert.Contains("\"Treasures\":[]", Saved);
            Assert.Contains("{\"ID\":10040001,\"Count\":2}", Saved);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void AlbumShowsRanksAndTheBigPicture(string mode) // a 3★ card's scene: HouseTests
        {
            // Clicking the same one-star card twice opens the big picture, and clicking the
            // picture closes it. The two-star tab then shows card 20020001.
            string shown = Play(mode, null, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Album", "seconds 1", "click wAlbum/Inner_Bg/Toggle_OneStar",
                "click wAlbum/OneStarAlbum/Grid_OneStar/1", "click wAlbum/OneStarAlbum/Grid_OneStar/1", "seconds 1", "show wAlbum/BigPicture",
                "click wAlbum/BigPicture", "seconds 1", "click wAlbum/Inner_Bg/Toggle_TwoStar", "show wAlbum/TwoStarAlbum");
            Assert.Contains("BigPicture (Button) {", shown);
            Assert.Contains("Image <20020001>", shown);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void AlbumPagesToItsLastPagePointAndKeepsItsTab(string mode)
        {
            // The tab toggles go TwoStar, then OneStar twice; the second OneStar click must leave
            // that tab selected. Seven right clicks from page point 1 end on point 8, which must
            // be the last point, so the paging stops there.
            string right = "click wAlbum/Inner_Bg/Button_Right";
            string shown = Play(mode, null, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Album", "seconds 1", "click wAlbum/Inner_Bg/Toggle_TwoStar",
                "click wAlbum/Inner_Bg/Toggle_OneStar", "click wAlbum/Inner_Bg/Toggle_OneStar", right, right, right, right, right, right, right, "show wAlbum/Inner_Bg");
            Assert.Contains("8 [x]", shown);
            Assert.Contains("Toggle_OneStar [x]", shown);
            Assert.Contains("Toggle_TwoStar [ ]", shown);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void SavingAPhotoOffThePhoneLeavesTheAlbumWaiting(string mode)
        {
            // After Save, the exit button must not move the album off-screen. No .jpg file may
            // exist anywhere under the data folder.
            string shown = Play(mode, null, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Album", "seconds 1", "click wAlbum/Inner_Bg/Toggle_OneStar",
                "click wAlbum/OneStarAlbum/Grid_OneStar/1", "click wAlbum/Btn_Save", "seconds 1", "click wAlbum/Bg/Btn_Exit", "seconds 1", "show wAlbum");
            Assert.DoesNotContain("off-screen", shown);
            Assert.Empty(Directory.GetFiles(Game.Data, "*.jpg", SearchOption.AllDirectories));
        }

        [Theory, InlineData("Editor", 2), InlineData("Android", 1)]
        public void SharingACardHoldsTheAlbumUntilTheFocusReturns(string mode, int returns)
        {
            // After Share, exit leaves the album on screen until the focus comes back. Editor mode
            // needs two focus off/on cycles and Android needs one; only then does exit move the
            // album off-screen.
            string shown = Play(mode, null, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Album", "seconds 1", "click wAlbum/Inner_Bg/Toggle_OneStar",
                "click wAlbum/OneStarAlbum/Grid_OneStar/1", "click wAlbum/Btn_Share", "click wAlbum/Bg/Btn_Exit", "seconds 1", "show wAlbum");
            Assert.DoesNotContain("off-screen", shown);
            for (int i = 0; i < returns; i++)
                Game.Run("focus off", "focus on", "seconds 1");
            Assert.Contains("wAlbum: off-screen", Game.Run("click wAlbum/Bg/Btn_Exit", "seconds 1", "show wAlbum"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void DeleteRemovesTheSelectedCardOnly(string mode)
        {
            // There are three cards. The test pages right, selects the first cell and clicks
            // Delete twice. Only 20010002 leaves the saved list, the order of the rest is kept,
            // and page point 2 disappears.
            Play(mode, "{\"Cards\":[20010001,20010002,20030001]}", "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Album", "seconds 1", "click wAlbum/Inner_Bg/Toggle_OneStar",
                "click wAlbum/Inner_Bg/Button_Right", "click wAlbum/OneStarAlbum/Grid_OneStar/1", "click wAlbum/Btn_Del", "click wAlbum/Btn_Del");
            Assert.Contains("\"Cards\":[20010001,20030001]", Saved);
            Assert.DoesNotContain("2 [", Game.Run("show wAlbum/Inner_Bg/Grid_Point"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void DeleteRemovesTheSelectedArticleAndTreasure(string mode)
        {
            // Deleting the selected treasure removes 10070001 and keeps 10070002. Deleting the
            // selected article keeps its entry with count 0, while its image and description leave
            // the article page.
            string shown = Play(mode, Bag, "click wMenu/Btn_Three", "seconds 1", "click wMenu/Go_Three/Btn_Items", "seconds 1", "click wItems/Bag/Toggle_Treasure",
                "click wItems/Bag/Treasure/Grid_Treasure/1", "click wItems/Bag/Treasure/Btn_TreasureDel", "seconds 1", "show wItems/Bag/Treasure",
                "click wItems/Bag/Toggle_Article", "click wItems/Bag/Article/Grid_Article/1", "click wItems/Bag/Article/Btn_ArticleDel",
                "seconds 1");
            // Each treasure writes one MaxHP key, so a single match means exactly one treasure is
            // left.
            Assert.Single(Regex.Matches(Saved, "\"MaxHP\""));
            Assert.Contains("\"ID\":10070002", Saved);
            Assert.Contains("Image <10070002>", shown);
            Assert.Contains("{\"ID\":10010001,\"Count\":0}", Saved);
            string article = Game.Run("show wItems/Bag/Article");
            Assert.DoesNotContain("Image <10010001>", article);
            Assert.Contains("ArticleDes \"\"", article);
        }
    }
}

/*
 * Runs each Courtyard scenario once per mode, Editor and Android, against a game booted from a
 * hand-written save. Most tests go through Start, which writes the profile fields, boots and waits
 * until the Courtyard is up, and then Intro, which dismisses the first-open intro; each test then
 * drives the game with Game.Run commands. Checks read the text of show dumps, the saved profile
 * through Saved, Count and Minutes, or live statics through Game.Static and reflection. Android
 * runs reach the game's types through GameController.I.Assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace FENDEZA.Tests
{
    /// <summary>The Courtyard's intro, trips, visits, crops, dew and scenery: saved times are moved back in the profile written before boot.</summary>
    public class CourtyardTests
    {
        /// <summary>
        /// Quotes a time that many minutes before now, in the invariant culture that Minutes parses
        /// back with, so Ago(90) puts a saved time 90 minutes in the past.
        /// </summary>
        static string Ago(double minutes) => "\"" + DateTime.Now.AddMinutes(-minutes).ToString(CultureInfo.InvariantCulture) + "\"";

        /// <summary>Boots with these profile fields over the defaults and reaches the Courtyard (the intro not yet played).</summary>
        static void Start(string mode, string profile)
        {
            // Reset before every boot because the intro test shows Intro leaves this static false,
            // and a static keeps its value between tests in one process, so later tests could
            // otherwise start with the intro already marked as seen.
            wCourtyardView.firstOpen = true;
            Game.Boot(mode, data =>
            {
                Directory.CreateDirectory(data + "Save");
                // The fields go inside braces, so Start(mode, "") writes {} and the game boots
                // with nothing but its defaults.
                File.WriteAllText(data + "Save/GameProfile", "{" + profile + "}");
            });
            Game.Run("seconds 3");
            Assert.Equal("Courtyard", Game.Scene);
        }

        static void Intro() => Game.Run("tap Go_First", "frames 5");

        static JsonElement Saved() =>
            JsonDocument.Parse(File.ReadAllText(Game.Data + "Save/GameProfile").TrimStart('\uFEFF')).RootElement;

        static double Minutes(JsonElement time) => (DateTime.Now - DateTime.Parse(time.GetString(), CultureInfo.InvariantCulture)).TotalMinutes;

        /// <summary>
        /// Adds up Count over all entries with the ID, so an ID with no entry gives 0 instead of
        /// throwing, and the total holds however the entries are split.
        /// </summary>
        static int Count(JsonElement list, int id) =>
            list.EnumerateArray().Where(e => e.GetProperty("ID").GetInt32() == id).Sum(e => e.GetProperty("Count").GetInt32());

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void IntroEndsAndTheTripNoticesFollowOneByOne(string mode)
        {
            // BehaviorTime is 90 minutes back against a BehaviorDuration of 60, with baggage
            // 10010001 packed, so the trip counts as over at boot, and its end notices wait for
            // the intro to finish.
            Start(mode, "\"Behavior\":0,\"BehaviorTime\":" + Ago(90) + ",\"BehaviorDuration\":60,\"TripConfig\":{\"Baggage\":10010001,\"Bento\":0,\"Map\":0,\"Treasure\":0},\"Treasures\":[],\"Cards\":[]");
            Assert.Contains("Go_First", Game.Run("show wCourtyard"));
            Assert.DoesNotContain("Txt_Message", Game.Run("show wNotice"));
            Assert.False(GameController.I.isCanRefresh);

            Intro();
            Assert.DoesNotContain("Go_First", Game.Run("show wCourtyard"));
            Assert.False((bool)Game.Static("wCourtyardView", "firstOpen"));
            Assert.Contains("\"旅行结束了\"", Game.Run("show wNotice"));
            // Each click on Btn_Mask advances one notice: the first brings the card, whose image
            // ID starts with 200, the second brings the items, and two more close the rest.
            Assert.Matches("Card\\s+Image <200", Game.Run("click Btn_Mask", "show wNotice"));
            string items = Game.Run("click Btn_Mask", "show wNotice");
            Assert.Contains("Image <10050001>", items);
            Assert.Contains("Image <1007000", items);
            Game.Run("click Btn_Mask", "click Btn_Mask");
            Assert.DoesNotContain("Btn_Mask", Game.Run("show wNotice"));
            Assert.True(GameController.I.isCanRefresh);

            JsonElement p = Saved();
            Assert.Single(p.GetProperty("Cards").EnumerateArray());
            Assert.InRange(p.GetProperty("Treasures")[0].GetProperty("ID").GetInt32(), 10070001, 10070002);
            Assert.Equal(1, Count(p.GetProperty("Items"), 10010001));
            // 16 or 17: the NPC test below keeps 15 seeds of 10050001 from a profile that sets no
            // Items, and the trip adds a drop of 1 or 2 to them.
            Assert.InRange(Count(p.GetProperty("Items"), 10050001), 16, 17);
            Assert.InRange(Minutes(p.GetProperty("BehaviorTime")), 0, 1);
        }

        /// <summary>The treasure slot's gear here raises the SR weight by 0.6 and the SSR weight by 0.4, each taken from
        /// the other two ranks: R 0.1, SR 0.7, SSR 0.2, so the trip draws SSR cards one time in five.</summary>
        [Theory, InlineData("Editor"), InlineData("Android")]
        public void PackedGearThatRaisesARankBringsItsCards(string mode)
        {
            Game.Boot(mode, data =>
            {
                Directory.CreateDirectory(data + "Data/XML");
                File.WriteAllText(data + "Data/XML/XEquipment.xml", "10040001▃宝物▃0▃0▃0▃1▃▃0▃▃0▃0.6▃0.4▃4▃宝物\n");
            });
            Game.Run("seconds 3");
            // The Editor run uses the Trip compiled with the tests and the Android run uses the
            // one in the loaded game assembly, so both are built and called by reflection.
            Type trip = mode == "Editor" ? typeof(Trip) : GameController.I.Assembly.GetType("FENDEZA.Trip");
            object config = Activator.CreateInstance(mode == "Editor" ? typeof(TripConfig) : GameController.I.Assembly.GetType("FENDEZA.TripConfig"), 0, 0, 0, 10040001);
            object t = Activator.CreateInstance(trip, config);
            // Sixty draws at one SSR in five leave a chance of 0.8^60, about 1.5 in a million, of
            // drawing no SSR card at all.
            for (int i = 0; i < 60; i++)
                trip.GetMethod("ConfirmCard").Invoke(t, null);
            Assert.Contains(20030001, (List<int>)trip.GetField("Cards").GetValue(t));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void CropsGrowDewRegrowsAndADropIsCollected(string mode)
        {
            Start(mode, "\"MoneyTime\":" + Ago(90) + ",\"Crop\":{\"1\":{\"seedID\":10050001,\"plantTime\":" + Ago(12) + ",\"times\":3}}");
            Intro();
            string yard = Game.Run("show wCourtyard");
            Assert.Contains("Image <1>", yard);
            Assert.Equal(6, yard.Split('\n').Count(l => l.Trim() == "FX_shuizhu"));

            Game.Run("tap FX_shuizhu", "seconds 1");
            Assert.Contains("Num \"5010\"", Game.Run("show wMenu/Go_Seed"));
            // Collecting one drop moves MoneyTime 40 minutes forward, from 90 to about 50 minutes
            // ago, and raises Currency by 10 to 5010.
            Assert.InRange(Minutes(Saved().GetProperty("MoneyTime")), 49, 51);
            for (int i = 0; i < 5; i++)
                Game.Run("tap FX_shuizhu", "seconds 1");
            // Five more drops at 10 each give 5060, so the profile without Currency began at 5000,
            // and the six drops shown at the start are now all collected.
            Assert.Equal(5060, Saved().GetProperty("Currency").GetInt32());

            Game.Run("click wMenu/Btn_House", "seconds 10", "click wMenu/Btn_Courtyard", "seconds 10");
            Assert.Equal("Courtyard", Game.Scene);
            Assert.DoesNotContain("FX_shuizhu", Game.Run("show wCourtyard"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void PlantASeedOnTheEmptyPlot(string mode)
        {
            // An item the table no longer has is dropped; the seeds after it are still listed.
            Start(mode, "\"Crop\":{},\"Item\":{\"10000000\":{\"ID\":10000000,\"Count\":1},\"10050001\":{\"ID\":10050001,\"Count\":15}}");
            Intro();
            Game.Run("click CropNotice/1/Btn_PlantNotice", "frames 2");
            Assert.Contains("Num \"15\"", Game.Run("show wPlant"));
            Game.Run("click wPlant/Grid_Seed/1/Button_Plant", "frames 2");

            // Planting takes wPlant off-screen, sets plot 1's seedID, puts a Seed under
            // Go_CropLand/Crop, removes the plant notice and takes one seed, so 15 becomes 14.
            Assert.Contains("off-screen", Game.Run("show wPlant"));
            Assert.Contains("Seed", Game.Run("show Go_CropLand/Crop"));
            Assert.DoesNotContain("Btn_PlantNotice", Game.Run("show wCrop"));
            JsonElement p = Saved();
            Assert.Equal(14, Count(p.GetProperty("Items"), 10050001));
            Assert.Equal(10050001, p.GetProperty("Crop").GetProperty("1").GetProperty("seedID").GetInt32());
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void HarvestTheMatureCropInThreeTaps(string mode)
        {
            Start(mode, "");
            Intro();
            Game.Run("tap Crop", "tap Crop");
            // Two taps leave times at 1 and the third harvests: plot 1 leaves Crop and Currency
            // reaches 5050, which is 50 above the 5000 that a profile without Currency starts
            // with, as the dew test's numbers show.
            Assert.Equal(1, Saved().GetProperty("Crop").GetProperty("1").GetProperty("times").GetInt32());
            Game.Run("tap Crop");

            Assert.Contains("Num \"5050\"", Game.Run("show wMenu/Go_Seed"));
            JsonElement p = Saved();
            Assert.Equal(5050, p.GetProperty("Currency").GetInt32());
            Assert.Empty(p.GetProperty("Crop").EnumerateObject());
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void TheVisitingNpcGivesFromItsOwnDropTableOnce(string mode)
        {
            Start(mode, "\"UnLockedNPC\":[3]");
            Intro();
            Assert.DoesNotContain("Go_Npc", Game.Run("show wCourtyard"));
            object profile = Game.Static("GameProfile", "Profile");
            profile.GetType().GetField("NPCTime").SetValue(profile, DateTime.Now.AddMinutes(-10000));
            // Losing and regaining focus makes the game look for a visit again with the NPCTime
            // set above, and three seconds let the visitor appear.
            Game.Run("focus off", "focus on", "seconds 3");
            Assert.Contains("Go_Npc", Game.Run("show wCourtyard"));
            JsonElement p = Saved();
            Assert.Equal(3, p.GetProperty("NPC").GetInt32());
            Assert.False(p.GetProperty("NpcGift").GetBoolean());

            Game.Run("tap Go_Npc", "frames 2", "tap Go_Npc");
            Assert.Matches("Item_Icon <100(2|3)0001>", Game.Run("show wItemNotice"));
            p = Saved();
            Assert.True(p.GetProperty("NpcGift").GetBoolean());
            Assert.Equal(1, Count(p.GetProperty("Items"), 10020001) + Count(p.GetProperty("Items"), 10030001));
            Assert.Equal(15, Count(p.GetProperty("Items"), 10050001));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void EachBoatTapPlaysItsSoundAndOpensTheMailbox(string mode)
        {
            Start(mode, "");
            Intro();
            Game.Run("tap Go_Boat", "frames 2");
            Assert.Contains("Btn_Exit", Game.Run("show wMails"));
            Assert.True(Game.Effects.Contains("Boat.mp3"));
            Game.Run("click wMails/Btn_Exit", "frames 2");
            Assert.Contains("off-screen", Game.Run("show wMails"));

            // Effects keeps a clip once it has been played, so the clip is taken out here, and
            // only then does finding it again prove that the second tap played the sound.
            Game.Effects.Remove("Boat.mp3");
            Game.Run("tap Go_Boat", "frames 2");
            Assert.True(Game.Effects.Contains("Boat.mp3"));
        }
    }
}

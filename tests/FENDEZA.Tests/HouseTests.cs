/*
 * Runs the House scenarios once per mode. Most start through ToHouse, which boots, dismisses the
 * intro and walks in through the menu, giving each step ten seconds. Behaving supplies a save
 * whose behavior has just begun, and Part fetches a component of a live object by path. Checks
 * read show dumps, the Effects clip cache, Engine.Errors and the saved profile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

namespace FENDEZA.Tests
{
    public class HouseTests
    {
        /// <summary>Boots and walks from the Courtyard into the House by the menu's House button.</summary>
        static void ToHouse(string mode, Action<string> prepare = null)
        {
            Game.Boot(mode, prepare);
            Game.Run("seconds 10", "tap Go_First", "seconds 10", "click wMenu/Btn_House", "seconds 10");
            Assert.Equal("House", Game.Scene);
        }

        /// <summary>
        /// The behavior starts at the current time with BehaviorDuration 60, so it is still under
        /// way when the House opens; the enum is written as its number.
        /// </summary>
        static Action<string> Behaving(EBehavior behavior) => data =>
        {
            Directory.CreateDirectory(data + "Save");
            File.WriteAllText(data + "Save/GameProfile", $"{{\"Behavior\":{(int)behavior},\"BehaviorTime\":\"{DateTime.Now.ToString(CultureInfo.InvariantCulture)}\",\"BehaviorDuration\":60}}");
        };

        static T Part<T>(string path) => Engine.Find(path).GetComponent<T>();

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void PickingACardOnPageTwoHangsItOnTheWall(string mode)
        {
            ToHouse(mode);
            string page = Game.Run("tap Go_Photo", "seconds 1", "click wPhoto/Button_Right", "show wPhoto/Photo");
            // Grid_Photo/3 is the 3★ card 20030001 seen on page two, and picking it hangs it on
            // the wall, takes wPhoto off-screen and saves it as ChamberPhoto.
            string wall = Game.Run("click wPhoto/Photo/Grid_Photo/3", "seconds 1", "show wHouse/Go_Photo", "show wPhoto");

            Assert.Contains("3 [ ]\n      ItemStar <ThreeStar>\n      Item <20030001>", page);
            Assert.Contains("Photo <20030001>", wall);
            Assert.Contains("wPhoto: off-screen", wall);
            Assert.Contains("\"ChamberPhoto\":20030001", File.ReadAllText(Game.Data + "Save/GameProfile"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void FurnitureSwitchesAndPlays(string mode)
        {
            ToHouse(mode);
            Game.Run("tap Go_Chair", "tap Go_Drawer", "tap Go_Cupboard", "tap Go_Cupboard", "tap Go_Book", "tap Go_Map", "frames 2");

            Assert.True(Game.Effects.Contains("Chair.mp3"));
            Assert.True(Part<Animator>("wHouse/Go_Map").GetCurrentAnimatorStateInfo(0).IsName("Map_Open"));
            // Cleared because Effects keeps a played clip, so the chair's next tap must put it
            // back for the check below to pass.
            Game.Effects.Remove("Chair.mp3");
            Game.Run("tap Go_Chair", "tap Go_Map", "frames 2");
            Assert.True(Game.Effects.Contains("Chair.mp3"));
            Assert.True(Part<Animator>("wHouse/Go_Map").GetCurrentAnimatorStateInfo(0).IsName("Map_Close"));
            // These are the states the taps above leave: the drawer and book, tapped once, end
            // disabled, the cupboard, tapped twice, ends enabled, and the map's second tap closes
            // it.
            Assert.False(Part<SpriteRenderer>("wHouse/Go_Drawer").enabled);
            Assert.True(Part<SpriteRenderer>("wHouse/Go_Cupboard").enabled);
            Assert.False(Part<SpriteRenderer>("wHouse/Go_Book").enabled);
            Assert.Empty(Engine.Errors);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void WhileWritingATapOnTheBookPlaysTheWritingAndLeavesTheBookOpen(string mode)
        {
            ToHouse(mode, Behaving(EBehavior.Write));
            Assert.Contains("  Go_Write", Game.Run("show wHouse"));
            Game.Run("tap Go_Book");

            Assert.True(Game.Effects.Contains("CloseBook.mp3"));
            // While writing, the book tap plays CloseBook.mp3 yet leaves the book's renderer on,
            // unlike the plain tap in the furniture test, which turns it off.
            Assert.True(Part<SpriteRenderer>("wHouse/Go_Book").enabled);
            Assert.Empty(Engine.Errors);
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void SunsetBackReturnsToTheCourtyardWithTheAlbumOpenOnce(string mode)
        {
            Game.Boot(mode);
            Game.Run("seconds 10", "tap Go_First", "seconds 10", "click wMenu/Btn_Three", "click wMenu/Go_Three/Btn_Album",
                "click wAlbum/Inner_Bg/Toggle_ThreeStar");
            // The 3★ card picked, then picked again (a click flips the toggle: on, off, on) opens its scene.
            string card = "click wAlbum/ThreeStarAlbum/Grid_ThreeStar/1";
            Game.Run(card, card, card, "seconds 10");
            Assert.Equal("Sunset", Game.Scene);

            Game.Run("click wBack/Btn_Back", "seconds 10");

            Assert.Equal("Courtyard", Game.Scene);
            Assert.StartsWith("wAlbum\n", Game.Run("show wAlbum"));
            // The album is shown again on return but is no longer listed in
            // CourtyardInfo.DefaultWin, which is the "once" that the test's name checks.
            Assert.DoesNotContain("wAlbum", (List<string>)Game.Static("CourtyardInfo", "DefaultWin"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void TheGateLeadsToTheCourtyard(string mode)
        {
            ToHouse(mode);
            Game.Run("tap Go_Gate", "seconds 10");

            Assert.Equal("Courtyard", Game.Scene);
            Assert.Contains("\n  wCourtyard\n", Game.Run("show"));
        }
    }
}

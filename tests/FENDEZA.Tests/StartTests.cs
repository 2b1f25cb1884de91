using System.IO;
using StandIn;
using Xunit;

namespace FENDEZA.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheSaveAndShowsUpdate()
        {
            Game.Boot("Editor");
            Game.Run("frames 30");

            Assert.True(File.Exists(Game.Data + "Save/GameProfile"));
            Assert.True(File.Exists(Game.Data + "Save/GameConfig"));
            Assert.NotEqual("Start", Game.Scene);
        }
    }
}

/*
 * Checks what a first start writes and shows, and that progress and a reset survive Restart.
 * Restart rebuilds the scene on the same save folder, so only what was written to disk carries
 * over.
 */
using System.IO;
using proBrain2048;
using UnityEngine;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class StartTests
    {
        [Fact]
        public void StartSavesDefaultsShowsStartScreensAndTicks()
        {
            Game game = Game.Start();
            int ticks = 0;
            // One second-tick listener is registered before waiting 1.1 seconds, so exactly one
            // tick is expected.
            MainManager.Instance.RegisterOneSecond(() => ticks++);
            game.Run("wait 1.1");

            // PlayerPrefs are written as a JSON file in the save folder, and ShakeSwitch is stored
            // as the string "true".
            string prefs = File.ReadAllText(Path.Combine(game.Dir, "PlayerPrefs.json"));
            Assert.Contains("\"MyParameter1\": 1", prefs);
            Assert.Contains("\"ShakeSwitch\": \"true\"", prefs);
            Assert.NotNull(game.Find("PanelScrollTip"));
            Assert.Equal("0.00", game.Text("PanelRedPacketMain/RedMoney"));
            // A new board has six boxes, and the sixth, index 5, sits at (0, 0.25, 0).
            Assert.Equal(6, game.BoxCount);
            Assert.Equal(new Vector3(0, 0.25f, 0).ToString(), game.Box(5).localPosition.ToString());
            Assert.True(game.Host.Main.m_auBG.isPlaying);
            Assert.Equal("bg0", game.Host.Main.m_auBG.clip.name);
            Assert.Equal(1, ticks);
        }

        [Fact]
        public void KeyQResetsAndTheNextStartReadsIt()
        {
            Game game = Game.Start().Play();
            game.AddFreeBox(BoxType.num8);
            game.AddFreeBox(BoxType.num8);
            // CurLevel is set to 3 before the reset, so reading 1 after the restart proves the
            // reset wrote it.
            PlayerPrefs.SetInt("CurLevel", 3);
            game.Run("hit 6 7", "key Q");
            Assert.Equal(0, PlayerPrefs.GetInt("MyBest"));

            // After the reset, the next start reads gold 0 and 10 of each item.
            game.Restart();
            Assert.Equal(1, PlayerPrefs.GetInt("CurLevel"));
            Assert.Equal(0, DataManager.Instance.GetGold());
            Assert.Equal(10, DataManager.Instance.GetParameter1());
            Assert.Equal(10, DataManager.Instance.GetParameter2());
        }

        [Fact]
        public void ProgressSurvivesARestart()
        {
            Game game = Game.Start().Play();
            game.Launch();
            // The merge of boxes 0 and 3 makes the tile 4, which is also the score and the best.
            // The bomb click spends the only bomb.
            game.Run("hit 0 3", "click PanelMain/Top/BtnBomb");
            Singleton<HB_DataManager>.Instance.data.TotleRedMoney = 12.5f;
            // TotleRedMoney is changed directly, so it is saved by hand for the restart to read
            // it.
            Singleton<HB_DataManager>.Instance.SaveByJson();

            game = game.Restart().Play();
            Assert.Equal("4", game.Text("PanelMain/Top/Souce/Text"));
            Assert.Equal("4", game.Text("PanelMain/Top/Souce/TheBest"));
            Assert.Equal("0", game.Text("PanelMain/Top/BtnBomb/Num"));
            // One launch moved the gift countdown from 150 to 149.
            Assert.Equal("149", game.Text("PanelMain/Top/RemainingTip/Text"));
            Assert.Equal(12.5f, Singleton<HB_DataManager>.Instance.data.TotleRedMoney);
            // The board: four laid-out boxes left and the launched one, then a new launch box.
            Assert.Equal(6, game.BoxCount);
            // The texture name is the power of two less one: tile 4 is 2^2, so "1".
            Assert.Equal("1", game.BoxTexture(0));
            Assert.False(game.Box(4).GetComponent<Rigidbody>().isKinematic);
            Assert.True(game.Box(5).GetComponent<Rigidbody>().isKinematic);
        }
    }
}

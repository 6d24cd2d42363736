/*
 * Checks the popups that merges and timers open. A first-time tile opens PanelGetting, and the top
 * tile opens PanelMax instead. The gift countdown opens PanelGetGod, and red packets appear only
 * while an ad is ready. Boards are built by laying free boxes and colliding them with "hit a b".
 */
using lygame;
using proBrain2048;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class PopupTests
    {
        /// <summary>
        /// The six start boxes take children 0 to 5, so the two added 16s are 6 and 7. Their merge
        /// makes 32, a tile this run has not reached, which opens the gift popup.
        /// </summary>
        static Game __GiftOpen()
        {
            Game game = Game.Start().Play();
            game.AddFreeBox(BoxType.num16);
            game.AddFreeBox(BoxType.num16);
            game.Run("hit 6 7");
            return game;
        }

        [Fact]
        public void ANewTopTileOpensTheGiftAndNoThanksGivesOne()
        {
            Game game = __GiftOpen();
            Assert.Equal("32", game.Text("PanelGetting/Text"));
            // The texture name is the power of two less one: 32 is 2^5, so its name is "4".
            Assert.Equal("4", game.Find("PanelGetting/box").GetComponent<MeshRenderer>().material.mainTexture.name);
            // The popup freezes the game with timeScale 0 until it closes.
            Assert.Equal(0, Time.timeScale);
            // The gift goes to either the bomb or the double item. The test reads which one from
            // the icon instead of relying on the seeded random.
            bool bomb = game.Find("PanelGetting/Raw2").GetComponent<RawImage>().texture.name == "bomb";

            game.Run("click PanelGetting/BtnNoThank");
            Assert.Null(game.Find("PanelGetting"));
            Assert.Equal(1, Time.timeScale);
            // Both items start at 1, so the gifted one shows 2 and the other still shows 1.
            Assert.Equal(bomb ? "2" : "1", game.Text("PanelMain/Top/BtnBomb/Num"));
            Assert.Equal(bomb ? "1" : "2", game.Text("PanelMain/Top/BtnDouble/Num"));

            // A tile this run has reached already opens nothing.
            game.AddFreeBox(BoxType.num16);
            game.AddFreeBox(BoxType.num16);
            game.Run("hit 7 8");
            Assert.Null(game.Find("PanelGetting"));
        }

        [Fact]
        public void TheGiftWithTheAdGivesTwo()
        {
            Game game = __GiftOpen();
            // The ad is made ready only after the popup opened. The double button then gives two,
            // so the totals are 1 + 1 + 2 = 4.
            LyAds.SetReadyForTest(true);
            game.Run("click PanelGetting/BtnDouble");
            Assert.Null(game.Find("PanelGetting"));
            Assert.Equal(4, DataManager.Instance.GetParameter1() + DataManager.Instance.GetParameter2());
        }

        [Fact]
        public void TheTopTileOpensPanelMaxAndGreatClosesIt()
        {
            Game game = Game.Start().Play();
            // Two 262144s merge into 524288 = 2^19. Its texture is "18", and it opens PanelMax
            // rather than PanelGetting.
            game.AddFreeBox(BoxType.num262144);
            game.AddFreeBox(BoxType.num262144);
            game.Run("hit 6 7");
            Assert.Null(game.Find("PanelGetting"));
            Assert.NotNull(game.Find("PanelMax"));
            game.Run("click PanelMax/BtnGread");
            Assert.Null(game.Find("PanelMax"));
            Assert.Equal("18", game.BoxTexture(6));
        }

        [Fact]
        public void TheGiftCountdownOpensPanelGetGod()
        {
            Game game = Game.Start().Play();
            // Setting the countdown to 1 lets a single launch finish it. PanelGetGod opens with
            // its red packet hidden, since no ad is ready, and the counter shows 150 again.
            Singleton<HB_DataManager>.Instance.data.getGodLv = 1;
            game.Launch();
            Assert.False(game.Find("PanelGetGod/RedPacket").gameObject.activeSelf);
            Assert.Equal("150", game.Text("PanelMain/Top/RemainingTip/Text"));
            game.Run("click PanelGetGod/BtnClose");
            Assert.Null(game.Find("PanelGetGod"));
        }

        [Fact]
        public void RedPacketsComeWhenTheAdIsReadyAndAddToBothTotals()
        {
            Game game = Game.Start().Play();
            // Without a ready ad, ten countdown steps open no red envelope.
            for (int i = 0; i < 10; i++)
            {
                UIManager.Instance.Minus(1);
            }
            Assert.Null(game.Find("PanelRedEnvelope"));

            LyAds.SetReadyForTest(true);
            // The loop stops as soon as the envelope appears, with at most 14 steps allowed.
            Singleton<HB_DataManager>.Instance.data.AccumulativeRedMoney = 60;
            for (int i = 0; i < 14 && game.Find("PanelRedEnvelope") == null; i++)
            {
                UIManager.Instance.Minus(1);
            }
            Assert.Equal("5.00", game.Text("PanelRedEnvelope/Money"));
            game.Run("click PanelRedEnvelope/BtnOpen");
            Assert.Null(game.Find("PanelRedEnvelope"));

            // After the restart the 5 shows in both totals, 60 + 5 = 65 and 0 + 5 = 5, so opening
            // the packet saved them to disk.
            game.Restart();
            HB_JsonData data = Singleton<HB_DataManager>.Instance.data;
            Assert.Equal(65, data.AccumulativeRedMoney, 3);
            Assert.Equal(5, data.TotleRedMoney, 3);
        }
    }
}

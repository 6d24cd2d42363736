/*
 * xUnit tests that drive the whole game through the Game helper: each starts a game, feeds it
 * scripted commands (click, press, move, release, wait, hit) or direct calls, then checks UI
 * texts, box counts, box textures and static engine state. Several checks read static state that
 * outlives one game, such as Time.timeScale, PlayerPrefs, the touch-screen switch of Input and the
 * ready flag of LyAds, so a test that changes the touch-screen switch sets it back before it ends.
 * Worked numbers below are traced from the asserted values.
 */
using lygame;
using proBrain2048;
using UnityEngine;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class BoardTests
    {
        [Fact]
        public void HomeScreenToTheGameAndBack()
        {
            Game game = Game.Start().Play();
            Assert.Null(game.Find("PanelRedPacketMain"));
            Assert.Equal("1", game.Text("PanelMain/Top/BtnDouble/Num"));

            game.Run("click PanelMain/backBtn");
            Assert.Null(game.Find("PanelMain"));
            Assert.NotNull(game.Find("PanelRedPacketMain"));
        }

        [Fact]
        public void LaunchDragsClampsAndBringsTheNextBoxOfTheSequence()
        {
            Game game = Game.Start().Play();
            // The press starts at the middle of the 1080-wide screen and the drag ends at its
            // right edge; the box stops at x 1.5 however far the drag goes.
            game.Run("press 540", "move 1080", "release", "wait 0.1");
            Assert.Equal(1.5f, game.Box(5).localPosition.x);
            Assert.True(game.Box(5).GetComponent<Rigidbody>().velocity.z > 0);
            // Six boxes remain 0.1 s after the release and seven after another 0.2 s, so the next
            // box arrives within that window.
            Assert.Equal(6, game.BoxCount);

            game.Run("wait 0.2");
            Assert.Equal(7, game.BoxCount);
            // The box after the first launch takes the second entry of BoxTypes1; after Again it
            // takes the first entry.
            Assert.Equal(((int)CommonHandle.BoxTypes1[1]).ToString(), game.BoxTexture(6));
            Assert.Equal("9", game.Text("PanelMain/Top/RemainingTip/tipTxt"));
            Assert.Equal("149", game.Text("PanelMain/Top/RemainingTip/Text"));

            // A mouse with no touch screen, as on a desktop, launches the same way.
            Input.SetTouchScreen(false);
            // Dragging to x 0, the left edge, gives the mirrored limit of -1.5.
            game.Run("press 540", "move 0", "release", "wait 0.3");
            Assert.Equal(-1.5f, game.Box(6).localPosition.x);
            Assert.Equal(8, game.BoxCount);
            Input.SetTouchScreen(true);

            // A press on a control launches nothing, and no box comes while the game is paused.
            game.Run("click PanelMain/Top/BtnDouble", "wait 0.3");
            Assert.Equal(8, game.BoxCount);
            // Opening the settings sets timeScale to 0, so the press and the second of waiting
            // bring no box.
            game.Run("click PanelMain/Top/BtnSetting", "press 540", "release", "wait 1");
            Assert.Equal(8, game.BoxCount);
        }

        [Fact]
        public void EqualBoxesMergeOnceAndRaiseGoldAndBest()
        {
            Game game = Game.Start().Play();
            // Merging boxes 0 and 3 leaves 5 boxes, puts 4 on both the score and the best, and
            // shows +4 in the effect group.
            game.Run("hit 0 3");
            Assert.Equal(5, game.BoxCount);
            Assert.Equal("1", game.BoxTexture(0));
            Assert.Equal("4", game.Text("PanelMain/Top/Souce/Text"));
            Assert.Equal("4", game.Text("PanelMain/Top/Souce/TheBest"));
            Assert.Equal("+4", game.Host.Main.m_tranEffectGroup.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(game.Host.Main.m_auFront.isPlaying);

            // Unequal boxes and the box still at the launcher do not merge.
            game.Run("hit 0 3", "hit 3 4");
            Assert.Equal(5, game.BoxCount);
        }

        [Fact]
        public void DoubleRaisesTheBoxItTouches()
        {
            Game game = Game.Start().Play();
            // The "+" shows only once the count is down to zero.
            Assert.False(game.Find("PanelMain/Top/BtnDoubleAdd").gameObject.activeSelf);
            game.Run("click PanelMain/Top/BtnDouble");
            Assert.Equal("0", game.Text("PanelMain/Top/BtnDouble/Num"));
            Assert.True(game.Find("PanelMain/Top/BtnDoubleAdd").gameObject.activeSelf);
            Assert.Equal("19", game.BoxTexture(5));

            // The launch brings the count to 7; hitting box 4 with the doubled box 5 merges them
            // back to 6 and raises the score to 16.
            game.Launch();
            game.Run("hit 4 5");
            Assert.Equal(6, game.BoxCount);
            Assert.Equal("3", game.BoxTexture(4));
            Assert.Equal("16", game.Text("PanelMain/Top/Souce/Text"));
        }

        [Fact]
        public void BombTakesItselfAndTheBoxItTouches()
        {
            Game game = Game.Start().Play();
            game.Run("click PanelMain/Top/BtnBomb");
            game.Launch();
            // After the launch there are 7 boxes; the bomb removes itself and the box it hits,
            // leaving 5, and adds no score.
            game.Run("hit 1 5");
            Assert.Equal(5, game.BoxCount);
            Assert.Equal("0", game.Text("PanelMain/Top/Souce/Text"));
        }

        [Fact]
        public void NoCountAndNoAdShowsTheToastAndChangesNothing()
        {
            Game game = Game.Start().Play();
            // Takes the Double count from 1 to 0, so the click has nothing to spend.
            DataManager.Instance.IncomeExpensesParameter1(-1);
            System.IO.TextWriter console = System.Console.Out;
            System.IO.StringWriter log = new System.IO.StringWriter();
            // The toast is only printed to the console by LyGames, so the console is captured to
            // see it.
            System.Console.SetOut(log);
            game.Run("click PanelMain/Top/BtnDouble");
            System.Console.SetOut(console);
            Assert.StartsWith("toast: ", log.ToString());
            Assert.Equal("0", game.Text("PanelMain/Top/BtnDouble/Num"));
            Assert.Equal("0", game.BoxTexture(5));

            LyAds.SetReadyForTest(true);
            // With an ad ready, the click restores one Double through a watched ad, counts the
            // video, and leaves box 5 as it was.
            game.Run("click PanelMain/Top/BtnDouble");
            Assert.Equal("1", game.Text("PanelMain/Top/BtnDouble/Num"));
            Assert.Equal("0", game.BoxTexture(5));
            Assert.Equal(1, Singleton<HB_DataManager>.Instance.data.vedioCount);
        }

        [Fact]
        public void SettingsSwitchesSaveActAndHoldAfterARestart()
        {
            Game game = Game.Start().Play();
            game.Run("click PanelMain/Top/BtnSetting");
            Assert.Equal(0, Time.timeScale);
            // Flipping the three toggles mutes the background and front audio and saves the shake
            // switch as the string "false".
            game.Run("click PanelSetting/Toggle3", "click PanelSetting/Toggle2", "click PanelSetting/Toggle1");
            Assert.True(game.Host.Main.m_auBG.mute);
            Assert.True(game.Host.Main.m_auFront5.mute);
            Assert.Equal("false", PlayerPrefs.GetString("ShakeSwitch"));
            game.Run("click PanelSetting/BtnComfirm");
            Assert.Null(game.Find("PanelSetting"));
            Assert.Equal(1, Time.timeScale);

            // The mutes come back from the saved PlayerPrefs after the restart, and the setting
            // screen shows the shake toggle still off.
            game = game.Restart().Play();
            Assert.True(game.Host.Main.m_auBG.mute);
            Assert.True(game.Host.Main.m_auFrontLoop.mute);
            game.Run("click PanelMain/Top/BtnSetting", "click PanelSetting/Toggle3");
            Assert.False(game.Host.Main.m_auBG.mute);
            Assert.True(game.Host.Main.m_auBG.isPlaying);
            Assert.False(game.Find("PanelSetting/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn);
        }

        [Fact]
        public void FullBoardFailsCountsDownToTheScoreAndAgainRestarts()
        {
            Game game = Game.Start().Play();
            game.Run("hit 0 3");
            for (int i = 0; i < 16; i++)
            {
                game.Launch();
            }
            Assert.NotNull(game.Find("PanelFail"));
            Assert.False(game.Find("PanelFail/BtnResurgence").gameObject.activeSelf);
            // The resurgence button stays hidden here while no ad is ready.
            Assert.Equal(20, game.BoxCount);
            for (int i = 0; i < 7; i++)
            {
                // Seven one-second ticks leave 3 of the 10 seconds, so the fill is 3 / 10 = 0.3
                // and the text reads 3.
                MainManager.Instance.InvokeOneSecond();
            }
            Assert.Equal(0.3f, game.Find("PanelFail/TimeCircle/Time").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
            Assert.Equal("3", game.Text("PanelFail/Text"));

            // Waiting 3.5 s outlasts the 3 s left, so the fail panel gives way to the score panel
            // with the score of 4 and the game stays paused.
            game.Run("wait 3.5");
            Assert.Null(game.Find("PanelFail"));
            Assert.Equal("4", game.Text("PanelScore/txtScore"));
            Assert.Equal(0, Time.timeScale);

            // Again resumes time, resets the board to 6 boxes and the score to 0, and keeps the
            // best of 4.
            game.Run("click PanelScore/BtnAgain");
            Assert.Null(game.Find("PanelScore"));
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(6, game.BoxCount);
            Assert.Equal("0", game.Text("PanelMain/Top/Souce/Text"));
            Assert.Equal("4", game.Text("PanelMain/Top/Souce/TheBest"));
            Assert.Equal(((int)CommonHandle.BoxTypes1[0]).ToString(), game.BoxTexture(5));
        }

        [Fact]
        public void ReviveByAdKeepsTheTenHighestBoxes()
        {
            Game game = Game.Start().Play();
            for (int i = 0; i < 14; i++)
            {
                game.AddFreeBox(BoxType.num128);
            }
            LyAds.SetReadyForTest(true);
            game.Launch();
            Assert.NotNull(game.Find("PanelFail"));

            game.Run("click PanelFail/BtnResurgence");
            Assert.Null(game.Find("PanelFail"));
            // Ten of the boxes are kept and one more takes the count to 11; the first ten all show
            // texture 6.
            Assert.Equal(11, game.BoxCount);
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal("6", game.BoxTexture(i));
            }
            Assert.Equal(1, Singleton<HB_DataManager>.Instance.data.vedioCount);
            // The countdown no longer runs against the hidden panel.
            game.Run("wait 11");
            Assert.Null(game.Find("PanelScore"));
        }
    }
}

/*
 * Checks that UIManager keeps one panel instance per type, parented under the canvas group named
 * by its panelLevel. Its forwarding setters act only on panels that are open. The tests drive it
 * directly and through host clicks.
 */
using proBrain2048;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class PanelTests
    {
        [Fact]
        public void UIManagerShowsGetsAndHidesOnePanelOfEachType()
        {
            Game game = Game.Start();
            PanelGame panel = UIManager.Instance.ShowPanel<PanelGame>(panelLevel.Tips);
            // Showing an open panel again, even without a level, returns the same instance rather
            // than building a second one.
            Assert.Same(panel, UIManager.Instance.ShowPanel<PanelGame>());
            Assert.Same(panel, UIManager.Instance.GetPanel<PanelGame>());
            Assert.Same(game.Host.Main.m_tranCanvas.Find("Tips"), panel.m_myTran.parent);

            UIManager.Instance.SetTxtValue(7);
            Assert.Equal("7", panel.m_myTran.Find("Text").GetComponent<Text>().text);
            // Hiding destroys the panel's GameObject and detaches its transform, and GetPanel then
            // returns null.
            UIManager.Instance.HidePanel<PanelGame>();
            Assert.Null(UIManager.Instance.GetPanel<PanelGame>());
            Assert.Null(panel.m_myGo);
            Assert.Null(panel.m_myTran.parent);

            // The forwarding calls do nothing while their panel is not open.
            UIManager.Instance.SetTxtValue(8);
            UIManager.Instance.SetRedEnvelopeCur(1);
            UIManager.Instance.IsOpenRedPacket(true);
            UIManager.Instance.SetTest1("x");
            UIManager.Instance.Minus(1);
            // Minus with no game panel open leaves the gift countdown at its default of 150.
            Assert.Equal(150, Singleton<HB_DataManager>.Instance.data.getGodLv);
        }

        [Fact]
        public void ForwardingCallsReachTheOpenPanels()
        {
            // Play clicks the start button, which opens PanelMain, the target of SetTest2.
            Game game = Game.Start().Play();
            UIManager.Instance.SetTest2("two");
            Assert.Equal("two", game.Text("PanelMain/Text2"));
            UIManager.Instance.ShowPanel<PanelGetGod>();
            UIManager.Instance.IsOpenRedPacket(true);
            Assert.True(game.Find("PanelGetGod/RedPacket").gameObject.activeSelf);
            UIManager.Instance.ShowPanel<PanelRedEnvelope>();
            // The amount is shown with two decimals, so 1.5 becomes "1.50".
            UIManager.Instance.SetRedEnvelopeCur(1.5f);
            Assert.Equal("1.50", game.Text("PanelRedEnvelope/Money"));
            // The panel's own close button removes it, the same as HidePanel would.
            game.Run("click PanelRedEnvelope/BtnClose");
            Assert.Null(game.Find("PanelRedEnvelope"));

            PanelDividends dividends = UIManager.Instance.ShowPanel<PanelDividends>();
            // The panel is passed back to UIManager to be filled, giving four rows in List. The
            // third row is checked for its name and bomb icon.
            UIManager.Instance.SetPanelDividendsData(dividends);
            Transform list = dividends.m_myTran.Find("List");
            Assert.Equal(4, list.childCount);
            Assert.Equal("Tom", list.GetChild(2).Find("Name").GetComponent<Text>().text);
            Assert.Equal("bomb", list.GetChild(2).Find("Icon").GetComponent<RawImage>().texture.name);
        }
    }
}

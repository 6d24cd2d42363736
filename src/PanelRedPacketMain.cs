using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    /// <summary>
    /// The start screen: shows the red-packet total; its start button opens the game.
    /// </summary>
    public class PanelRedPacketMain : BasePanel
    {
        private Button m_btnStart;
        private Text m_txtRedMoney;

        public PanelRedPacketMain()
        {
            ABpath("Panel/PanelRedPacketMain");
        }

        protected override void _OnInit()
        {
            m_btnStart = m_myTran.Find("BtnStart").GetComponent<Button>();
            m_txtRedMoney = m_myTran.Find("RedMoney").GetComponent<Text>();
            m_txtRedMoney.text = Singleton<HB_DataManager>.Instance.data.TotleRedMoney.ToString("0.00");
        }

        protected override void _AddEvent()
        {
            m_btnStart.onClick.AddListener(__OnStart);
        }

        private void __OnStart()
        {
            UIManager.Instance.ShowPanel<PanelMain>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelRedPacketMain>();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    public class PanelWithdraw : BasePanel
    {
        private Button m_btnClose;

        public PanelWithdraw()
        {
            ABpath("Panel/PanelWithdraw");
        }

        protected override void _OnInit()
        {
            m_btnClose = m_myTran.Find("BtnClose").GetComponent<Button>();
        }

        protected override void _AddEvent()
        {
            m_btnClose.onClick.AddListener(__OnClose);
        }

        private void __OnClose()
        {
            UIManager.Instance.HidePanel<PanelWithdraw>();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    /// <summary>
    /// The gift that PanelMain opens when its gift countdown runs out; its red-packet part shows
    /// only when PanelMain says so.
    /// </summary>
    public class PanelGetGod : BasePanel
    {
        private Button m_btnClose;
        private GameObject m_objRedPacket;

        public void IsOpenRedPacket(bool isOpen)
        {
            m_objRedPacket.SetActive(isOpen);
        }

        public PanelGetGod()
        {
            ABpath("Panel/PanelGetGod");
        }

        protected override void _OnInit()
        {
            m_btnClose = m_myTran.Find("BtnClose").GetComponent<Button>();
            m_objRedPacket = m_myTran.Find("RedPacket").gameObject;
            m_objRedPacket.SetActive(false);
        }

        protected override void _AddEvent()
        {
            m_btnClose.onClick.AddListener(__OnClose);
        }

        private void __OnClose()
        {
            UIManager.Instance.HidePanel<PanelGetGod>();
        }
    }
}

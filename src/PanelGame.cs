using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    public class PanelGame : BasePanel
    {
        private Text m_txtValue;

        public void SetTxtValue(int num)
        {
            m_txtValue.text = num.ToString();
        }

        public PanelGame()
        {
            ABpath("Panel/PanelGame");
        }

        protected override void _OnInit()
        {
            m_txtValue = m_myTran.Find("Text").GetComponent<Text>();
        }
    }
}

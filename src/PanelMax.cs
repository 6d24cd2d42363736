/*
 * Panel that opens ad slot 6 as soon as it initialises and hides itself when its one button is
 * pressed; it subscribes to no events, so teardown has nothing to undo.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;
using static proBrain2048.CommonHandle;
using static proBrain2048.PanelEvent;
using static proBrain2048.UsedTools;
namespace proBrain2048
{
    public class PanelMax : BasePanel
    {
        Button m_btnGread;

        public PanelMax()
        {
            ABpath("Panel/PanelMax");
        }
        protected override void _OnInit()
        {
            // The ad is opened without callbacks, so nothing here reacts to its result.
            LyAds.openAd(Singleton<Const>.Instance.AdList[6]);
            m_btnGread = m_myTran.Find("BtnGread").GetComponent<Button>();
        }
        protected override void _AddEvent()
        {
            m_btnGread.onClick.AddListener(__OnGread);
            
        }

        void __OnGread()
        {
            UIManager.Instance.HidePanel<PanelMax>();
        }

        protected override void _RemoveAtAll()
        {
           
        }
        protected override void _OnDestroy()
        {
            base._OnDestroy();
        }
    }
}

using lygame;
using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    /// <summary>
    /// A red packet: watching the ad adds its amount to the red-packet totals.
    /// </summary>
    public class PanelRedEnvelope : BasePanel
    {
        private Button m_btnOpen;
        private Button m_btnClose;
        private Text m_txtMoney;
        private float m_fCurGet;

        public void SetCurGet(float money)
        {
            m_fCurGet = money;
            m_txtMoney.text = money.ToString("0.00");
        }

        public PanelRedEnvelope()
        {
            ABpath("Panel/PanelRedEnvelope");
        }

        protected override void _OnInit()
        {
            m_btnOpen = m_myTran.Find("BtnOpen").GetComponent<Button>();
            m_btnClose = m_myTran.Find("BtnClose").GetComponent<Button>();
            m_txtMoney = m_myTran.Find("Money").GetComponent<Text>();
        }

        protected override void _AddEvent()
        {
            m_btnOpen.onClick.AddListener(__OnOpen);
            m_btnClose.onClick.AddListener(__OnClose);
        }

        private void __OnOpen()
        {
            OpenAdResultCallback resultCallback = (isSuccess) => {
                if (!isSuccess)
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            };
            OnAdCloseCallback closeCallback = (isReward) => {
                if (isReward)
                {
                    HB_JsonData data = Singleton<HB_DataManager>.Instance.data;
                    data.vedioCount++;
                    data.AccumulativeRedMoney += m_fCurGet;
                    data.TotleRedMoney += m_fCurGet;
                    Singleton<HB_DataManager>.Instance.SaveByJson();
                    UIManager.Instance.HidePanel<PanelRedEnvelope>();
                }
            };
            LyAds.openAd(Singleton<Const>.Instance.AdList[7], resultCallback, closeCallback);
        }

        private void __OnClose()
        {
            UIManager.Instance.HidePanel<PanelRedEnvelope>();
        }
    }
}

/*
 * Failure panel that offers a revive through a rewarded ad and counts down ten seconds. Init finds
 * the child UI, hooks the countdown onto MainManager's one-second tick and shows the revive button
 * only when that ad is ready. A rewarded ad hides the panel and calls MainManager's resurgence.
 * Declining, or letting the timer run out, swaps to the score panel.
 */
using lygame;
using UnityEngine;
using UnityEngine.UI;
using static proBrain2048.CommonHandle;
using static proBrain2048.PanelEvent;

namespace proBrain2048
{
    public class PanelFail : BasePanel
    {
        private Button m_btnResurgence;
        private Button m_btnNoThank;
        private Text m_txtSecond;
        private Image m_imgSecond;
        
        float m_fTime;




        public PanelFail()
        {
            ABpath("Panel/PanelFail");
        }
        protected override void _OnInit()
        {

            m_btnResurgence = m_myTran.Find("BtnResurgence").GetComponent<Button>();
            m_btnNoThank = m_myTran.Find("BtnNoThank").GetComponent<Button>();
            m_txtSecond = m_myTran.Find("Text").GetComponent<Text>();
            m_imgSecond = m_myTran.Find("TimeCircle/Time").GetComponent<Image>();
            // The countdown starts full: ten ticks, with the ring filled to 1.
            m_fTime = 10;
            m_imgSecond.fillAmount = 1.0f;
            MainManager.Instance.RegisterOneSecond(__OnSecond);
            if (LyAds.isAdReady(Singleton<Const>.Instance.AdList[4]))
            {
                if (m_btnResurgence.gameObject.activeSelf == false)
                {
                    m_btnResurgence.gameObject.SetActive(true);

                }
            }
            else
            {
                if (m_btnResurgence.gameObject.activeSelf == true)
                {
                    m_btnResurgence.gameObject.SetActive(false);

                }
            }

        }
        void __OnSecond()
        {
            if (m_fTime>0)
            {
                m_fTime--;
                // The fill drops a tenth per tick, so after three ticks m_fTime is 7 and the ring
                // is 0.7 full. At zero the panel moves on as if declined, and the outer check
                // keeps later ticks from acting.
                m_imgSecond.fillAmount = m_fTime / 10.0f;
                m_txtSecond.text = m_fTime.ToString();
                if (m_fTime <= 0)
                {
                    __OnNoThank();
                }
            }
            
        }
       
        protected override void _AddEvent()
        {
            m_btnResurgence.onClick.AddListener(__OnResurgence);
            m_btnNoThank.onClick.AddListener(__OnNoThank);
        }

        void __OnResurgence()
        {
            OpenAdResultCallback resultCallback = (isSuccess) => {
                if (!isSuccess)
                {
                    // The result callback only handles a failed ad open, shown as a toast; a
                    // successful open waits for the close callback.
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            };
            OnAdCloseCallback closeCallback = (isReward) => {
                // Only a close that earned the reward counts: the view count is saved before the
                // revive runs.
                if (isReward)
                {
                    Singleton<HB_DataManager>.Instance.data.vedioCount++;
                    Singleton<HB_DataManager>.Instance.SaveByJson();
                    UIManager.Instance.HidePanel<PanelFail>();
                    MainManager.Instance.OnResurgence();
                }
            };
            LyAds.openAd(Singleton<Const>.Instance.AdList[4], resultCallback, closeCallback);

        }
        void __OnNoThank()
        {
            UIManager.Instance.HidePanel<PanelFail>();
            UIManager.Instance.ShowPanel<PanelScore>(panelLevel.Normal);
        }
       
        protected override void _RemoveAtAll()
        {
            // The tick handler is removed on teardown, so it stops once the panel is gone.
            MainManager.Instance.UnregisterOneSecond(__OnSecond);
        }

        protected override void _OnDestroy()
        {
            base._OnDestroy();
        }
       
    }
}

/*
 * Main in-game HUD. It shows money as the score, the best score, the Double and Bomb counters and
 * two countdowns, and it can turn the current box into a power-up. Init reads values from
 * DataManager and the shared HB_JsonData. _AddEvent subscribes to DataManager's money and counter
 * events, and _RemoveAtAll removes them. Minus, called from elsewhere, advances the countdowns
 * that open the gift panel and red envelopes. Using a power-up spends one of that counter; with
 * none left, a rewarded ad adds one instead.
 */
using lygame;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static proBrain2048.CommonHandle;
using static proBrain2048.PanelEvent;
using static proBrain2048.UsedTools;
using Random = UnityEngine.Random;

namespace proBrain2048
{
    public class PanelMain : BasePanel
    {
        private Button m_btnDouble;
        private Button backBtn;
        private Button m_btnBomb;
        private Button m_btnSetting;
        private Text m_txtDouble;
        private Text m_txtBomb;
        private Text m_txtBest;
        private Text m_txtScore;
        private Text m_txtRemaining;
        private Text m_txtGetGodTip;
        private GameObject m_objAddDouble;
        private GameObject m_objAddBomb;
        /// <summary>
        /// Cached best, compared with each new money value so the best only rises.
        /// </summary>
        private int m_intBest;
        /// <summary>
        /// Steps left before the next red-envelope check; it is reset to a random 10 to 14 each
        /// time it runs out.
        /// </summary>
        private int m_Remaining;
        /// <summary>
        /// Sets the debug texts Text1 to Text3; _OnInit must have run first, since the Text fields
        /// are found there.
        /// </summary>
        public void SetTest1(string str)
        {
            m_txtTest1.text = str;
        }
        public void SetTest2(string str)
        {
            m_txtTest2.text = str;
        }
        public void SetTest3(string str)
        {
            m_txtTest3.text = str;
        }
        public void Minus(int num)
        {
            __Minus(num);
        }
        private Text m_txtTest1;
        private Text m_txtTest2;
        private Text m_txtTest3;
        /// <summary>
        /// Taken from HB_DataManager at init; the gift countdown and ad view count are edited here
        /// and saved with SaveByJson.
        /// </summary>
        HB_JsonData data;
        public PanelMain()
        { 
            ABpath("Panel/PanelMain"); 
        }
        protected override void _OnInit()
        {
            data = Singleton<HB_DataManager>.Instance.data;
            m_btnDouble = m_myTran.Find("Top/BtnDouble").GetComponent<Button>();
            m_btnBomb= m_myTran.Find("Top/BtnBomb").GetComponent<Button>();
            m_btnSetting = m_myTran.Find("Top/BtnSetting").GetComponent<Button>();
            backBtn = m_myTran.Find("backBtn").GetComponent<Button>();
            m_txtDouble = m_myTran.Find("Top/BtnDouble/Num").GetComponent<Text>();
            m_txtBomb= m_myTran.Find("Top/BtnBomb/Num").GetComponent<Text>();
            m_txtBest = m_myTran.Find("Top/Souce/TheBest").GetComponent<Text>();
            m_txtScore= m_myTran.Find("Top/Souce/Text").GetComponent<Text>();
            m_txtTest1 = m_myTran.Find("Text1").GetComponent<Text>();
            m_txtTest2 = m_myTran.Find("Text2").GetComponent<Text>();
            m_txtTest3 = m_myTran.Find("Text3").GetComponent<Text>();

            m_txtRemaining = m_myTran.Find("Top/RemainingTip/tipTxt").GetComponent<Text>();
            m_txtGetGodTip = m_myTran.Find("Top/RemainingTip/Text").GetComponent<Text>();

            m_objAddDouble = m_myTran.Find("Top/BtnDoubleAdd").gameObject;
            m_objAddBomb= m_myTran.Find("Top/BtnBombAdd").gameObject;

            m_txtScore.text = DataManager.Instance.GetGold().ToString();
            m_intBest = DataManager.Instance.GetBest();
            m_txtBest.text = m_intBest.ToString();
            m_txtDouble.text = DataManager.Instance.GetParameter1().ToString();
            m_txtBomb.text = DataManager.Instance.GetParameter2().ToString();

            // The red-envelope countdown restarts at 10 on each init and is kept only in this
            // panel, unlike the gift countdown in data.getGodLv.
            m_Remaining = 10;

            m_txtRemaining.text = m_Remaining.ToString();

            m_txtGetGodTip.text = data.getGodLv.ToString();
        }

     


        protected override void _AddEvent()
        {
            base._AddEvent();
            backBtn.onClick.AddListener(()=> {
                UIManager.Instance.ShowPanel<PanelRedPacketMain>(panelLevel.Normal);
                UIManager.Instance.HidePanel<PanelMain>();
            });
            m_btnDouble.onClick.AddListener(__OnDouble);
            m_btnBomb.onClick.AddListener(__OnBomb);
            m_btnSetting.onClick.AddListener(__OnSetting);
            // These subscriptions keep the texts in step when other code changes DataManager
            // values; _RemoveAtAll must remove the same three.
            DataManager.Instance.RegisterMoneyChange(__MoneyChange);
            DataManager.Instance.RegisterParameter1Change(__DoubleChange);
            DataManager.Instance.RegisterParameter2Change(__BombChange);
        }
        public void UpdateData()
        {
            __UpdateData();
        }

      

        void __UpdateData()
        {
            m_txtScore.text = DataManager.Instance.GetGold().ToString();
            m_intBest = DataManager.Instance.GetBest();
            m_txtBest.text = m_intBest.ToString();
            m_txtDouble.text = DataManager.Instance.GetParameter1().ToString();
            m_txtBomb.text = DataManager.Instance.GetParameter2().ToString();
        }
        private void __OnSetting()
        {
            UIManager.Instance.ShowPanel<PanelSetting>(panelLevel.Normal);
        }

        private void __MoneyChange(string  str)
        {
            int money = DataManager.Instance.GetGold();
            if (m_txtScore != null)
            {
                m_txtScore.text = money.ToString();
            }
            // Money doubles as the score, so a balance above the best raises the best and stores
            // it through DataManager; e.g. best 120 and money 150 set both to 150.
            if (money > m_intBest)
            {
                m_intBest = money;
                m_txtBest.text = m_intBest.ToString();
                DataManager.Instance.SetBest(money);
            }
        }
        private void __DoubleChange(int num)
        {
            m_txtDouble.text = num.ToString();
            // The add marker is shown exactly when the count is zero or below, which is when a
            // press takes the ad path instead of spending; the active check avoids redundant
            // SetActive calls.
            bool Isnew = num <= 0;
            if (m_objAddDouble.activeSelf!= Isnew)
            {
                m_objAddDouble.SetActive(Isnew);
            }
        }
        private void __BombChange(int num)
        {
            m_txtBomb.text = num.ToString();
            bool Isnew = num <= 0;
            if (m_objAddBomb.activeSelf != Isnew)
            {
                m_objAddBomb.SetActive(Isnew);
            }
        }
        private  void __OnDouble()
        {
            // Power-ups act on the box currently held, so with no current box a press does
            // nothing.
            if (MainManager.Instance.GetCurBox() != null)
            {
                // Only types below numDouble can become a power-up, so a power-up box cannot be
                // changed again.
                if (MainManager.Instance.GetCurBox().GetType() < BoxType.numDouble)
                {
                    // A failed spend leaves the count unchanged and returns false, leading to the
                    // ad; a rewarded ad adds only one, so the player must press again to use it.
                    if (DataManager.Instance.IncomeExpensesParameter1(-1))
                    {
                        MainManager.Instance.ChangeToCurBox(BoxType.numDouble);

                    }
                    else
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
                                data.vedioCount++;
                                Singleton<HB_DataManager>.Instance.SaveByJson();
                                DataManager.Instance.IncomeExpensesParameter1(1);
                            }
                        };
                        LyAds.openAd(Singleton<Const>.Instance.AdList[3], resultCallback, closeCallback);
                    }

                }
            }
            
        }

        private void __OnBomb()
        {

            if (MainManager.Instance.GetCurBox() != null)
            {
                // Same gate as the Double button: boxes at numDouble or above are left as they
                // are.
                if (MainManager.Instance.GetCurBox().GetType() < BoxType.numDouble)
                {
                    if (DataManager.Instance.IncomeExpensesParameter2(-1))
                    {
                        MainManager.Instance.ChangeToCurBox(BoxType.numBomb);
                    }
                    else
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
                                data.vedioCount++;
                                Singleton<HB_DataManager>.Instance.SaveByJson();
                                DataManager.Instance.IncomeExpensesParameter2(1);
                            }
                        };
                        // Bomb uses ad slot 2, while Double uses slot 3.
                        LyAds.openAd(Singleton<Const>.Instance.AdList[2], resultCallback, closeCallback);
                    }
                }
            }
        }
        protected override void _RemoveAtAll()
        {
            DataManager.Instance.UnregisterMoneyChange(__MoneyChange);
            DataManager.Instance.UnregisterParameter1Change(__DoubleChange);
            DataManager.Instance.UnregisterParameter2Change(__BombChange);
        }
        protected void __OpenWithdrawPanel()
        {
            UIManager.Instance.ShowPanel<PanelWithdraw>(panelLevel.Normal);
        }

        private void __Minus(int num)
        {
            // The red-envelope count goes down only while positive; m_Remaining 1 with num 3 gives
            // -2, which still counts as run out below.
            if (m_Remaining > 0)
            {
                m_Remaining-= num;
            }

            // The gift countdown always drops by num; at zero or below it resets to 150 and opens
            // the gift panel.
            data.getGodLv -= num;
            if (data.getGodLv <= 0)
            {
                ///生成天降好礼
                data.getGodLv = 150;
                UIManager.Instance.ShowPanel<PanelGetGod>(panelLevel.Normal);
                //判断是否生成红包
                if (m_Remaining <= 0)
                {
                    m_Remaining = UnityEngine.Random.Range(10, 15);
                    UIManager.Instance.IsOpenRedPacket(true);
                }
            }
            else
            {
                if(m_Remaining<=0)
                {
                    m_Remaining = UnityEngine.Random.Range(10,15);
                    // An envelope is offered only while the total is below 99.2, the save data
                    // allows it and ad slot 7 is ready; the count resets even if one of these
                    // fails, so the next chance is 10 to 14 steps away.
                    if (data.TotleRedMoney < 99.2f)
                    {
                        if (data.isOpenRedPacket)
                        {
                              if(LyAds.isAdReady(Singleton<Const>.Instance.AdList[7]))
                              {
                                float hbNum = 0;
                                UIManager.Instance.ShowPanel<PanelRedEnvelope>(panelLevel.Normal);
                                // The amount shrinks as the accumulated total grows. Below 8.88 it
                                // is exactly 8.88, and below 53 it is random from 5 to 12. Below
                                // 65 it tops the total up to 65, e.g. 60 gives 5. After that the
                                // ranges are 0.8 to 1.5, then 0.3 to 0.6, and finally 0.04 to
                                // 0.08.
                                if (data.AccumulativeRedMoney < 8.88)
                                {
                                    hbNum = 8.88f;
                                }
                                else if (data.AccumulativeRedMoney < 53)
                                {
                                    hbNum = Random.Range(5f, 12f);
                                }
                                else if (data.AccumulativeRedMoney < 65 )
                                {
                                    hbNum = 65 - (float)data.AccumulativeRedMoney;
                                }
                                else if (data.AccumulativeRedMoney < 75 )
                                {
                                    hbNum = Random.Range(0.8f, 1.5f);
                                }
                                else if (data.AccumulativeRedMoney < 85 )
                                {
                                    hbNum = Random.Range(0.3f, 0.6f);
                                }
                                else
                                {
                                    hbNum = Random.Range(0.04f, 0.08f);
                                }
                                UIManager.Instance.SetRedEnvelopeCur(hbNum);
                              }
                           
                        }
                       
                    }
                }
            }

            // Saves after every call, so the gift countdown survives restarts.
            Singleton<HB_DataManager>.Instance.SaveByJson();
            m_txtGetGodTip.text = data.getGodLv.ToString();
            m_txtRemaining.text = m_Remaining.ToString();
        }
        void _CheckIsOpenHB()
        {
           
        }

    }
}

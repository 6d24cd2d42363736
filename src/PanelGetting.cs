/*
 * Reward panel that shows a box and grants one of two randomly drawn items, a bomb paid as
 * Parameter2 or a heart paid as Parameter1. Init finds the children, draws the item and pauses the
 * game by setting the time scale to 0, and _OnDestroy sets it back to 1. SetType chooses the box
 * texture and number. Declining grants one of the item, while a rewarded ad grants two.
 */
using lygame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static proBrain2048.CommonHandle;
using static proBrain2048.PanelEvent;
using static proBrain2048.UsedTools;
namespace proBrain2048
{
    public class PanelGetting: BasePanel
    {
        private Button m_btnDouble;
        private Button m_btnNoThank;
        private RawImage m_rawUp;
        private RawImage m_rawDown;
        private BoxType m_curType;
        private bool m_isBomb;
        private Transform m_tranBox;
        private Material m_matBox;
        private Text m_txtBoxNum;

        public void SetType(BoxType type)
        {
            __SetType(type);
        }
        public PanelGetting()
        {
            ABpath("Panel/PanelGetting");
        }
        protected override void _OnInit()
        {
            m_btnDouble = m_myTran.Find("BtnDouble").GetComponent<Button>();
            m_btnNoThank = m_myTran.Find("BtnNoThank").GetComponent<Button>();
            m_rawUp = m_myTran.Find("Raw1").GetComponent<RawImage>();
            m_rawDown = m_myTran.Find("Raw2").GetComponent<RawImage>();
            m_tranBox = m_myTran.Find("box");
            m_txtBoxNum = m_myTran.Find("Text").GetComponent<Text>();
            m_matBox = m_tranBox.GetComponent<MeshRenderer>().material;
            __CountGift();
            // A time scale of 0 freezes time-scaled play while the panel is up; _OnDestroy
            // restores it.
            Time.timeScale = 0;
        }
        
        private void __CountGift()
        {
            // A 50/50 draw: values above 50 pick the bomb, otherwise the heart.
            m_isBomb = UnityEngine.Random.Range(0.0f, 100.0f) > 50;

            m_rawDown.texture = ToolsManager.Instance.ResourcesLoadTexture(m_isBomb ? "UI/bomb": "UI/heart");

        }
        protected override void _AddEvent()
        {
            m_btnDouble.onClick.AddListener(__OnDouble);
            m_btnNoThank.onClick.AddListener(__OnNoThank);
        }
        private void __SetType(BoxType type)
        {
            m_curType = type;
            __SwitchModel(type);
            // The shown number is 2 to the power of the type index plus one; e.g. index 0 shows 2
            // and index 3 shows 16.
            m_txtBoxNum.text = ((int)Mathf.Pow(2,(int)type+1)).ToString();
        }
        private void __SwitchModel(BoxType cur)
        {
            if (m_tranBox == null)
            {
                return;
            }
            // Textures are loaded by type index from the Num folder, e.g. index 2 loads "Num/2".
            m_matBox.SetTexture("_MainTex", ToolsManager.Instance.ResourcesLoadTexture("Num/" + (int)cur));
        }
        private void __OnDouble()
        {

            OpenAdResultCallback resultCallback = (isSuccess) =>
            {
                if (!isSuccess)
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            };
            OnAdCloseCallback closeCallback = (isReward) =>
            {
                if (isReward)
                {
                    // On a rewarded close the panel hides and two of the drawn item are granted
                    // instead of one.
                    UIManager.Instance.HidePanel<PanelGetting>();
                    Singleton<HB_DataManager>.Instance.data.vedioCount++;
                    Singleton<HB_DataManager>.Instance.SaveByJson();
                    if (m_isBomb)
                    {
                        DataManager.Instance.IncomeExpensesParameter2(2);
                    }
                    else
                    {
                        DataManager.Instance.IncomeExpensesParameter1(2);
                    }
                }
            };
            LyAds.openAd(Singleton<Const>.Instance.AdList[1], resultCallback, closeCallback);

            
        }
        private void __OnNoThank()
        {
            UIManager.Instance.HidePanel<PanelGetting>();
            if (m_isBomb)
            {
                DataManager.Instance.IncomeExpensesParameter2(1);
            }
            else
            {
                DataManager.Instance.IncomeExpensesParameter1(1);
            }
        }
        
        

        protected override void _RemoveAtAll()
        {
           
        }
        protected override void _OnDestroy()
        {
            // Setting the time scale back to 1 undoes the pause from _OnInit.
            Time.timeScale = 1;
            base._OnDestroy();
        }
    }
}

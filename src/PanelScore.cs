/*
 * Shows the game-over score panel. On init it opens an ad, finds its button and texts, pauses time
 * and shows the gold and best values from DataManager. The again button hides this panel and
 * restarts the game, and _RemoveAtAll sets time back to normal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using lygame;

namespace proBrain2048 {
    public class PanelScore:BasePanel {
        Button m_btnAgain;

        Text m_txtScore;
        Text m_txtBest;

        public PanelScore() {
            ABpath("Panel/PanelScore");
        }

        protected override void _OnInit() {
            LyAds.openAd(Singleton<Const>.Instance.AdList[6]);
            m_btnAgain = m_myTran.Find("BtnAgain").GetComponent<Button>();

            m_txtScore = m_myTran.Find("txtScore").GetComponent<Text>();
            m_txtBest = m_myTran.Find("txtBest").GetComponent<Text>();
            // A time scale of 0 stops time-scaled updates while the panel is up; in this class
            // only _RemoveAtAll sets it back to 1.
            Time.timeScale = 0;
            m_txtScore.text = DataManager.Instance.GetGold().ToString();
            m_txtBest.text = DataManager.Instance.GetBest().ToString();
        }

        protected override void _AddEvent() {
            m_btnAgain.onClick.AddListener(__OnAgain);
        }

        private void __OnAgain() {
            UIManager.Instance.HidePanel<PanelScore>();

            MainManager.Instance.RestartGame();

        }


        protected override void _RemoveAtAll() {
            Time.timeScale = 1;
        }

        protected override void _OnDestroy() {
            base._OnDestroy();
        }
    }
}

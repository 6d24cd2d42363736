/*
 * Settings panel whose sound, background music and vibration toggles are saved to PlayerPrefs as
 * the strings true and false. _OnInit finds the controls, hooks their listeners and pauses time.
 * BasePanel then calls _AddEvent, which loads the saved states into the toggles; Unity fires
 * onValueChanged when isOn changes, so the listeners run for any value that differs. Destroying
 * the panel restores the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using lygame;
namespace proBrain2048 {
    public class PanelSetting : BasePanel {
        Toggle m_togSound;
        Toggle m_togBgSound;
        Toggle m_togShake;
        Button m_btnConfirm;

        public PanelSetting() {
            ABpath("Panel/PanelSetting");
        }

        protected override void _OnInit() {
            // The object names do not follow the toggle order: Toggle2 is sound, Toggle3 is
            // background music and Toggle1 is vibration.
            m_togSound = m_myTran.Find("Toggle2").GetComponent<Toggle>();
            m_togBgSound = m_myTran.Find("Toggle3").GetComponent<Toggle>();
            m_togShake = m_myTran.Find("Toggle1").GetComponent<Toggle>();
            m_btnConfirm = m_myTran.Find("BtnComfirm").GetComponent<Button>();
            CountIsOn();
            MyAddEvent();
            Time.timeScale = 0;
        }

        private void CountIsOn() {
        }

        protected override void _AddEvent() {
            // A missing key reads as an empty string, so each setting defaults to on; only the
            // exact string false turns it off.
            m_togSound.isOn = PlayerPrefs.GetString("FMouseSwitch") != "false";
            m_togBgSound.isOn = PlayerPrefs.GetString("BGSoundSwitch") != "false";
            m_togShake.isOn = PlayerPrefs.GetString("ShakeSwitch") != "false";
        }

        private void MyAddEvent() {
            m_togSound.onValueChanged.AddListener(__OnSound);
            m_togBgSound.onValueChanged.AddListener(__OnBgSound);
            m_togShake.onValueChanged.AddListener(__OnShake);
            m_btnConfirm.onClick.AddListener(__OnConfirm);
        }

        private void __OnReset() {
            LyAds.openAd(Singleton<Const>.Instance.AdList[5]);
            MainManager.Instance.RestartGame();
            UIManager.Instance.ShowPanel<PanelRedPacketMain>(panelLevel.Normal);
            UIManager.Instance.HidePanel<PanelMain>();
            UIManager.Instance.HidePanel<PanelSetting>();
        }

        private void __OnSound(bool bo) {
            if(bo)
                PlayerPrefs.SetString("FMouseSwitch", "true");
            else
                PlayerPrefs.SetString("FMouseSwitch", "false");

            ToolsManager.Instance.SwitchAudio(bo);
        }

        private void __OnBgSound(bool bo) {
            ToolsManager.Instance.SwitchBgAudio(bo);
            // Turning music on also asks ToolsManager to play background audio 0; turning it off
            // only switches the audio and saves the flag.
            if(bo) {
                PlayerPrefs.SetString("BGSoundSwitch", "true");
                ToolsManager.Instance.PlayBgAudio(0, false);
            }
            else {
                PlayerPrefs.SetString("BGSoundSwitch", "false");
            }
        }

        private void __OnShake(bool bo) {
            if(bo)
                PlayerPrefs.SetString("ShakeSwitch", "true");
            else
                PlayerPrefs.SetString("ShakeSwitch", "false");

        }

        private void __OnConfirm() {
            UIManager.Instance.HidePanel<PanelSetting>();
        }

        protected override void _RemoveAtAll() {
        }

        protected override void _OnDestroy() {
            // Undoes the pause from _OnInit when the panel is destroyed.
            Time.timeScale = 1;
            base._OnDestroy();
        }
    }
}

/*
 * Runs the level lifecycle on top of one SingleLevelHandle. Init creates that handler and passes
 * it the current MainMono, so SetCom must run before Init for the handler to get a non-null
 * reference. The current level is kept in PlayerPrefs under "CurLevel". Entering a game reads that
 * level. Advancing stores level plus one and re-enters, while restarting exits and re-enters at
 * the same level. Box creation requests are forwarded to the handler.
 */
using lygame;
using Newtonsoft.Json;
using UnityEngine;
using static proBrain2048.CommonHandle;
using Random = UnityEngine.Random;


namespace proBrain2048
{
    public class CustomsHandle
    {
        private SingleLevelHandle SLH;
        private MainMono Com;

        int m_intCurLevel;
        public void SetCom(MainMono com)
        {
            __SetCom(com);
        }
        public void Init()
        {
            __Init();
        }
        public void ExitGame()
        {
            __ExitGame();
        }
        public void EnterGame()
        {
            __EnterGame();
        }
        public void EnterNext()
        {
            __EnterNext();
        }
        public void RestartGame()
        {
            __RestartGame();
        }
        public void RemoveAtAll()
        {
            __RemoveAtAll();
        }
        public void ToWin(bool bo)
        {
            __ToWin(bo);
        }
        public void ToFailed()
        {
            __ToFailed();
        }
        public void CountToCreateBox()
        {
            __CountToCreateBox();
        }
        private void __Init()
        {
            SLH = new SingleLevelHandle();
            SLH.Init();
            SLH.SetCom(Com);
        }
        private void __SetCom(MainMono com)
        {
            Com = com;
        }
        private void __EnterGame()
        {
            // MainManager's entry setup runs before the handler's EnterGame, which at once creates
            // the first box through MainManager.
            MainManager.Instance.InitEnterGame();
            int level = __GetCurLevel();
            SLH.EnterGame(level);
        }
        private void __EnterNext()
        {
            int level = __GetCurLevel();
            // The next level is stored before re-entering, so __EnterGame reads it back; e.g. from
            // level 3 it stores 4 and the new game starts at 4.
            PlayerPrefs.SetInt("CurLevel", level + 1);
            SLH.ExitGame();
            __EnterGame();
        }
        private void __RestartGame()
        {
           
            SLH.ExitGame();
            __EnterGame();
        }
        private void __ExitGame()
        {
            SLH.ExitGame();
        }
        private int __GetCurLevel()
        {
            // GetInt yields 0 for a key never set, so a first run, or any stored value of zero or
            // below, is treated as level 1 and written back.
            int cur = PlayerPrefs.GetInt("CurLevel");
            if (cur <= 0)
            {
                cur= 1;
                PlayerPrefs.SetInt("CurLevel",cur);
            }
            return cur;
        }
        private void __ToWin(bool bo)
        {
            
        }
        private void __ToFailed()
        {
           
        }
       
        private void __CountToCreateBox()
        {
            // Skips the request when Init has not yet created the handler.
            if (SLH != null)
            {
                SLH.CountToCreateBox();
            }
        }
        
        private void __RemoveAtAll()
        {
            SLH.RemoveAtAll();
            
        }
    }
}

/*
 * Creates the boxes for one run. Each request picks a type, has MainManager create the box at the
 * launch point and hands it to the mouse handler for aiming. A launch counter decides the type:
 * early launches follow the fixed BoxTypes1 sequence, and later ones are random. Exiting zeroes
 * the gold, then calls MainManager's RemoveJson and RemoveAtAll.
 */
using UnityEngine;
using static proBrain2048.CommonHandle;

namespace proBrain2048
{
    public class SingleLevelHandle
    {
        private MainMono Com;
        int CurLaunch=0;
     
        public void SetCom(MainMono com)
        {
            __SetCom(com);
        }
        public void Init()
        {
            __Init();
        }
        public void EnterGame(int level)
        {
            __EnterGame(level);
        }
      
        public void ExitGame()
        {
            __ExitGame();
        }
        public void CountToCreateBox()
        {
            __CountToCreateBox();
        }
        
        public void RemoveAtAll()
        {
            __RemoveAtAll();
        }
        private void __Init()
        {
           
        }
        private void __SetCom(MainMono com)
        {
            Com = com;
        }
        private void __EnterGame(int level)
        {
            // The count is reset before the first box, so every run starts the sequence anew.
            CurLaunch = 0;
            __CountToCreateBox();
        }

        private void __RemoveAtAll()
        {
            
        }
        private void __CountToCreateBox()
        {

            BoxType _type =  __CountType();
            // The spawn height of 0.25 matches the height MousePosHandle keeps the box at while
            // dragging.
            SingleBoxHandle _box = MainManager.Instance.CreateBox(new Vector3(0, 0.25f, 0), _type);
            MainManager.Instance.MouseSetBox(_box);
            CurLaunch++;
        }

        private BoxType __CountType()
        {
            if (CurLaunch < BoxTypes1.Length)
            {
                return BoxTypes1[CurLaunch];
            }
            // Past the fixed sequence, launches 25 to 44 draw from the first four types and the
            // others from the first three; e.g. launch 50 gets index 0, 1 or 2.
            int max = 3;
            if (CurLaunch >= 25 && CurLaunch < 45)
            {
                max = 4;
            }

            float temNum = Random.Range(0.0f, 100.0f);
            
            // Random.Range on ints leaves the max out.
            return (BoxType)Random.Range(0, Mathf.Min(max, 4));
        }


        private void __ExitGame()
        {
            DataManager.Instance.SetGold(0);
            MainManager.Instance.RemoveJson();
            MainManager.Instance.RemoveAtAll();
          
        }
    }
}

/*
 * Template handler with the same SetCom, Init and RemoveAtAll lifecycle as the other handlers;
 * Init routes to an event hook that registers nothing, and teardown does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using static proBrain2048.CommonHandle;
using static proBrain2048.PanelEvent;
using static proBrain2048.UsedTools;

namespace proBrain2048
{
    public class Example
    {
        private MainMono Com;
        public void SetCom(MainMono com)
        {
            Com = com;
        }
        public void Init()
        {
            __Init();
        }

        public void RemoveAtAll()
        {
            __RemoveAtAll();
        }

        private void __Init()
        {
            __AddEvent();
        }

        private void __AddEvent()
        {
        }
        private  void __RemoveAtAll()
        {
           
        }
    }
}

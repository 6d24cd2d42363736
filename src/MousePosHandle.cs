/*
 * Turns a mouse or touch press into aiming and launching the current box. Init registers a
 * per-frame update with MainManager and records the screen size, and SetMouseBox supplies the box
 * to steer. A press that starts over UI is ignored until release. Otherwise, dragging moves the
 * box sideways, and release launches and drops it. About 0.2 seconds later MainManager is asked
 * for the next box. RemoveAtAll unregisters the update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace proBrain2048
{
    public class MousePosHandle
    {
        private MainMono Com;

        private Vector2 m_v2Scene;
        private Vector3 targetScreenPoint;
        private float m_fMousePosX;
        private SingleBoxHandle m_curBox;
        private bool m_isEnterUI = false;
        public void Init()
        {
            __Init();
        }
        public void SetCom(MainMono com)
        {
            __SetCom(com);
        }
      
        public void RemoveAtAll()
        {
            __RemoveAtAll();
        }
        public void SetMouseBox(SingleBoxHandle box)
        {
            __SetMouseBox(box);
        }
        public void __Init()
        {
            MainManager.Instance.RegisterUpdate(__Update);
            // The screen size is read once here, so drag scaling keeps using the size from Init
            // time.
            m_v2Scene = new Vector2(Screen.width, Screen.height);
        }
        public void __SetCom(MainMono com)
        {
            Com = com;
        }


        void __Update()
        {
            __ClickHandle();
        }
        void __ClickHandle()
        {
            if (Input.GetMouseButtonDown(0))
            {
                
                __EnterUICheck();
                if (m_isEnterUI == false )
               {

                    MainManager.Instance.SwitchCurBoxLight(true);

                    // The press x is the drag origin; offsets are measured from it, not from the
                    // box's position.
                    m_fMousePosX = Input.mousePosition.x;
                    if (m_curBox != null)
                    {
                        m_curBox.SwitchFree(false);
                        m_curBox.SetState(boxState.Picking);
                    }
                    
                }
               
            }
            if (Input.GetMouseButton(0))
            {
                if ( m_isEnterUI == false && m_curBox!=null)
                {
                    //计算x轴
                    float sizeX = Input.mousePosition.x - m_fMousePosX;
                    // A drag across the full screen width maps to 6 units, clamped to ±1.5; on a
                    // 1080-wide screen a 270-pixel drag gives 270/1080*6 = 1.5, and anything
                    // further stays at the edge.
                    float posX = sizeX / m_v2Scene.x * 6;
                    posX = Mathf.Clamp(posX, -1.5f, 1.5f);
                    if (m_curBox != null)
                    {
                        m_curBox.SetPos(new Vector3(posX, 0.25f, 0));
                    }

                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (m_curBox != null && m_isEnterUI == false)
                {
                    MainManager.Instance.SwitchCurBoxLight(false);
                    m_curBox.SetState(boxState.Free);
                    m_curBox.SwitchFree(false);
                    m_curBox.Launch();
                    m_curBox = null;
                    // The box reference is cleared first, so presses during the delay cannot steer
                    // or relaunch it until a new box is set; __CallCreate then clears
                    // MainManager's current box and requests a new one.
                    ToolsManager.Instance.DelayCall(0.2f, __CallCreate);
                    
                }
                // The UI flag is reset on every release, so a press that began over UI does not
                // block the next one.
                m_isEnterUI = false;
            }
        }
        void __EnterUICheck()
        {
            // Touch 0 where there is one, else the mouse's pointer (-1).
            int temFingerId = Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1;
            if (EventSystem.current.IsPointerOverGameObject(temFingerId))
            {
                m_isEnterUI = true;

            }
            else
            {
                m_isEnterUI = false;
            }
           
        }
        void __CallCreate()
        {
            MainManager.Instance.SetCurBox(null);
            MainManager.Instance.CountToCreateBox();
        }
        void __SetMouseBox(SingleBoxHandle box)
        {
            m_curBox = box;
        }
       

        void __RemoveAtAll()
        {
            
            MainManager.Instance.UnregisterUpdate(__Update);
            m_fMousePosX = 0;
            
            m_curBox = null;
        }
        
    }
}

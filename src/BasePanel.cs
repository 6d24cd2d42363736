/*
 * Base for UI panels: a subclass sets its prefab path, then Create builds the GameObject through
 * UIManager and runs the init, show and event-hook steps in that order. The overridable hooks are
 * empty here. DestroyMyself runs the destroy hook, destroys the object and clears m_myGo, so a
 * later Create builds a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace proBrain2048 {
    public class BasePanel:IBasePanel {
        //本面板的物体
        public GameObject m_myGo;
        //本面板的变换组件
        public Transform m_myTran;



        //和MAIN交互的脚本
        protected MainMono Com;
        //本面板的路径
        protected string m_path;
        protected panelLevel m_level;



        //设置路径
        public void ABpath(string str) {
            m_path = str;
        }

        //设置层级
        public void SetLevel(panelLevel _level) {
            m_level = _level;
        }

        //创建自己
        public void Create(panelLevel _level) {
            __CreateMyself(m_path, _level);
        }

        //完全移除
        public void RemoveAtAll() {
            _RemoveAtAll();
        }

        //移除自己
        public void DestroyMyself() {
            _DestroyMyself();
        }

        //设置控制类
        public void SetCom(MainMono com) {
            Com = com;
        }

        //显示面板
        public void OnShow() {
            _OnShow();
        }

        //创建物体
        protected virtual void __CreateMyself(string str, panelLevel level) {
            // An existing object is reused, yet the three hooks below still run on each call.
            if(m_myGo == null) {
                m_myGo = UIManager.Instance.CreatePanel(str, level);
                m_myTran = m_myGo.transform;
            }
            // Init runs first because the shown subclasses find their controls there before
            // _AddEvent uses them.
            _OnInit();
            _OnShow();
            _AddEvent();
        }

        //初始化控件等
        protected virtual void _OnInit() {

        }

        //渲染数据等
        protected virtual void _OnShow() {

        }

        //完全移除
        protected virtual void _RemoveAtAll() {

        }


        //初始化时做的事
        protected virtual void _AddEvent() {

        }


        //取消时或者销毁时
        protected virtual void _OnDestroy() {

        }

        //销毁时或者取消时
        protected virtual void _DestroyMyself() {

            // The hook runs while m_myGo still exists; clearing it afterwards lets the null check
            // in __CreateMyself rebuild the panel.
            _OnDestroy();
            GameObject.Destroy(m_myGo);
            m_myGo = null;
        }


    }
}

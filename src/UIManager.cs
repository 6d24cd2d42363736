/*
 * Lazily created singleton that creates, caches, shows and removes UI panels, keeping at most one
 * panel per type in a static dictionary. ShowPanel builds a panel the first time and later
 * reactivates the cached one. HidePanel destroys the panel and drops it, so the next ShowPanel
 * builds a new one. Prefabs are instantiated under the MainMono canvas, so SetComponent must run
 * before any panel is created. Most other public methods find one panel type and forward a value
 * to it, doing nothing when that panel is not cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using proBrain2048;

namespace proBrain2048
{
    public class UIManager
    {
        /// <summary>
        /// Keys come from Type.ToString, such as proBrain2048.PanelMain, giving one entry per panel
        /// class; being static, the cache is shared rather than tied to one UIManager object.
        /// </summary>
        static Dictionary<string, BasePanel> m_dicPanelList = new Dictionary<string, BasePanel>();

        public MainMono Com;

        static UIManager instance = null;

        public void Init()
        {

        }

        public void RemoveAtAll()
        {

        }

        public void SetComponent(MainMono com)
        {
            Com = com;
        }

        /// <summary>
        /// 显示面板
        /// </summary>
        /// <returns></returns>
        public T ShowPanel<T>(panelLevel level = panelLevel.Normal) where T : BasePanel, new()
        {
            __ShowPanelHandle<T>();
            return __ShowPanel<T>(level);
        }

        /// <summary>
        /// 隐藏面板
        /// </summary>
        public void HidePanel<T>() where T : BasePanel, new()
        {
            __HidePanel<T>();
        }

        /// <summary>
        /// 获得面板对象
        /// </summary>
        /// <returns></returns>
        public T GetPanel<T>() where T : BasePanel, new()
        {

            return __GetPanel<T>();
        }

        /// <summary>
        /// 创建面板
        /// </summary>
        /// <param name="str"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public GameObject CreatePanel(string str, panelLevel level = panelLevel.Normal)
        {
            return __CreatePanel(str, level);
        }

        /// <summary>
        /// 更新主panel
        /// </summary>
        public void UpdatePanelMain()
        {
            __UpdatePanelMain();
        }

        public void SetTest1(string str)
        {
            // These forwarders act only while PanelMain is cached; if it was never shown or has
            // been hidden, the value is dropped silently.
            PanelMain panel = __GetPanel<PanelMain>();
            if (panel != null)
            {
                panel.SetTest1(str);
            }
        }

        public void SetTest2(string str)
        {
            PanelMain panel = __GetPanel<PanelMain>();
            if (panel != null)
            {
                panel.SetTest2(str);
            }
        }


        public void SetTest3(string str)
        {
            PanelMain panel = __GetPanel<PanelMain>();
            if (panel != null)
            {
                panel.SetTest3(str);
            }
        }

        public void Minus(int num)
        {
            __Minus(num);
        }

        public void SetRedEnvelopeCur(float Money) {
            __SetRedEnvelopeCur(Money);
        }

        public void SetTxtValue(int num)
        {
            __SetTxtValue(num);
        }


  

        public void IsOpenRedPacket(bool isOpen)
        {
            __isOpenRedPacket(isOpen);
        }
        



        GameObject __CreatePanel(string str, panelLevel level = panelLevel.Normal)
        {
            UnityEngine.Object obj = Resources.Load(str);
            GameObject go = null;
            if (obj != null)
            {
                // Instantiated under the canvas first and then moved into the child named after
                // the level; a level other than Normal or Tips stays directly under the canvas.
                go = GameObject.Instantiate(obj, Vector3.zero, new Quaternion(), Com.m_tranCanvas) as GameObject;
                switch (level)
                {
                    case panelLevel.Normal:
                        go.transform.SetParent(Com.m_tranCanvas.Find("Normal"));
                        break;
                    case panelLevel.Tips:
                        go.transform.SetParent(Com.m_tranCanvas.Find("Tips"));
                        break;
                }

                // Zeroing the anchored position puts the panel on its anchors in the new parent;
                // the prefab must carry a RectTransform or this access throws.
                RectTransform rect = go.GetComponent<RectTransform>();
                rect.anchoredPosition = Vector2.zero;
            }
            else
            {
                // A missing prefab is only logged, and null is returned.
                Debug.Log("UIManager __Createpanel :" + str + " is not find");
            }

            return go;
        }

        T __ShowPanel<T>(panelLevel level = panelLevel.Normal) where T : BasePanel, new()
        {
            Type _Type = typeof(T);

            // For a cached panel the level argument is ignored, and OnShow runs only when the
            // panel was inactive; showing a panel that is already visible returns it unchanged.
            if (m_dicPanelList.ContainsKey(_Type.ToString()))
            {

                BasePanel panel = m_dicPanelList[_Type.ToString()];
                if (panel != null && panel.m_myGo != null && !panel.m_myGo.activeSelf)
                {
                    panel.m_myGo.SetActive(true);
                    panel.OnShow();
                }


                return panel as T;
            }

            // A new panel gets the canvas owner before Create and is then cached; the ContainsKey
            // check above keeps Add from throwing on a duplicate key.
            T t = new T();
            t.SetCom(Com);
            t.Create(level);
            m_dicPanelList.Add(_Type.ToString(),t);
         
            return t;
        }
        /// <summary>
        /// 跳转页面
        /// </summary>
        /// <param name="level"></param>
        void __SwitchPage(panelLevel level)
        {
            
        }

        void __HidePanel<T>() where T : BasePanel, new()
        {
            string _Type = typeof(T).ToString();
            if (m_dicPanelList.ContainsKey(_Type))
            {
                // Hiding means destroying: the panel is torn down, its entry removed and unused
                // assets unloaded, so any state it held is lost.
                m_dicPanelList[_Type].DestroyMyself();
                m_dicPanelList[_Type].RemoveAtAll();
                m_dicPanelList[_Type] = null;
                m_dicPanelList.Remove(_Type);
                Resources.UnloadUnusedAssets();
            }
        }

        public T __GetPanel<T>(T t = null) where T : BasePanel, new()
        {
            Type _Type = typeof(T);

            // Returns null when the panel has not been shown or has since been hidden.
            if (m_dicPanelList.ContainsKey(_Type.ToString()))
            {
                return m_dicPanelList[_Type.ToString()] as T;
            }
            return null;
        }

        void __ShowPanelHandle<T>() where T : BasePanel, new()
        {
        }


        void __UpdatePanelMain()
        {
            PanelMain panel = __GetPanel<PanelMain>();
            if (panel != null)
            {
                panel.UpdateData();
            }
        }

        void __Minus(int num)
        {

            PanelMain panel = __GetPanel<PanelMain>();
            if (panel != null)
            {
                panel.Minus(num);
            }
        }
        
        void __SetRedEnvelopeCur(float money) {
            // Like the PanelMain forwarders, these go through GetPanel and do nothing unless the
            // target panel is cached.
            PanelRedEnvelope panel = GetPanel<PanelRedEnvelope>();
            if (panel != null) {
                panel.SetCurGet(money);
            }
        }

        void __SetTxtValue(int num)
        {
            PanelGame panel = GetPanel<PanelGame>();
            if (panel != null)
            {
                panel.SetTxtValue(num);
            }
        }

        public void SetPanelDividendsData(PanelDividends panel)
        {
            // Unlike the other forwarders, the caller passes the panel itself, which receives the
            // name and icon text assets from MainMono.
            if (panel != null) {
                panel.SetData(Com.m_txtDataName, Com.m_txtDataIcon);
            }
        }


        void __isOpenRedPacket(bool isOpen)
        {
            PanelGetGod panel = GetPanel<PanelGetGod>();
            if (panel != null)
            {
                panel.IsOpenRedPacket(isOpen);
            }
        }

        private UIManager()
        {
        }



        /// <summary>
        /// Created on first access; the private constructor blocks other instances, while the panel
        /// cache itself is static.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UIManager();
                }

                return instance;
            }
        }

    }
}

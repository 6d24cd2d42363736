using System;
using System.Collections.Generic;
using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// One pending delay: the scaled seconds left and what runs when they are gone.
    /// </summary>
    public class strDelay
    {
        public float time;
        public Action callback;
    }

    /// <summary>
    /// Runs callbacks after scaled game time, ticked from MainManager's update list, so delays
    /// stand still while Time.timeScale is 0.
    /// </summary>
    public class DelayHandle
    {
        List<strDelay> m_listDelay = new List<strDelay>();

        public void Init()
        {
            __Init();
        }

        public strDelay DelayCall(float time, Action callback)
        {
            return __DelayCall(time, callback);
        }

        public void RemoveAllDelay(strDelay data)
        {
            m_listDelay.Remove(data);
        }

        public void RemoveAtAll()
        {
            m_listDelay.Clear();
        }

        void __Init()
        {
            MainManager.Instance.RegisterUpdate(__Update);
        }

        strDelay __DelayCall(float time, Action callback)
        {
            strDelay data = new strDelay { time = time, callback = callback };
            m_listDelay.Add(data);
            return data;
        }

        void __Update()
        {
            foreach (strDelay data in m_listDelay.ToArray())
            {
                data.time -= Time.deltaTime;
                // A delay cancelled by an earlier callback in this pass does not fire.
                if (data.time <= 0 && m_listDelay.Remove(data))
                {
                    data.callback();
                }
            }
        }
    }
}

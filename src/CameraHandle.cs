/*
 * Drives Camera.main from FixedUpdate, which must be called every fixed step. It has two move
 * modes, follow and timed move, and a separate field-of-view change. Every move call first clears
 * all modes through RemoveAtAll, which also stops a running view change and drops a pending
 * callback. Follow eases a share of the remaining gap each step and never ends on its own. A timed
 * move interpolates from its starting point and fires its callback once on arrival.
 */
using System;
using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// Moves Camera.main: at once, eased toward a target on each fixed step, or over a set time
    /// with a callback; and changes its field of view over time.
    /// </summary>
    public class CameraHandle
    {
        //每个固定帧向目标靠近的比例
        const float EASE = 0.1f;

        private MainMono Com;
        private bool m_isFollow;
        private bool m_isMove;
        private bool m_isView;
        private Vector3 m_v3Target;
        private Vector3 m_v3From;
        private float m_fMoveTime;
        private float m_fMovePassed;
        private Action m_callback;
        private float m_fViewFrom;
        private float m_fViewTo;
        private float m_fViewTime;
        private float m_fViewPassed;

        public void SetCom(MainMono com)
        {
            Com = com;
        }

        public void SetMandatoryCamera(Vector3 pos)
        {
            // Clearing first keeps a follow or move in progress from pulling the camera away on
            // the next step.
            RemoveAtAll();
            Camera.main.transform.position = pos;
        }

        public void SetMandatoryCameraRota(Vector3 rota)
        {
            // Unlike SetMandatoryCamera, this leaves any running mode in place.
            Camera.main.transform.eulerAngles = rota;
        }

        public void SetCameraPos(Vector3 pos)
        {
            RemoveAtAll();
            m_isFollow = true;
            m_v3Target = pos;
        }

        public void AnimSetToPos2(Vector3 pos)
        {
            SetCameraPos(pos);
        }

        public void AnimSetToPos(Vector3 pos, float time, Action callback)
        {
            RemoveAtAll();
            m_v3From = Camera.main.transform.position;
            m_v3Target = pos;
            m_fMoveTime = time;
            m_fMovePassed = 0;
            m_callback = callback;
            m_isMove = true;
        }

        public void SetFieldOfView(float view, float time)
        {
            // Starts from the current field of view and leaves the move modes alone, so it can run
            // alongside one. Any later move setter stops it, through RemoveAtAll.
            m_fViewFrom = Camera.main.fieldOfView;
            m_fViewTo = view;
            m_fViewTime = time;
            m_fViewPassed = 0;
            m_isView = true;
        }

        public void RemoveAtAll()
        {
            m_isFollow = false;
            m_isMove = false;
            m_isView = false;
            m_callback = null;
        }

        public void FixedUpdate()
        {
            __Move();
            __View();
        }

        void __Move()
        {
            Transform tran = Camera.main.transform;
            if (m_isFollow)
            {
                // Each step closes 10% of the remaining gap: 10 units away becomes 9, then 8.1,
                // and never exactly reaches the target.
                tran.position = Vector3.Lerp(tran.position, m_v3Target, EASE);
            }
            else if (m_isMove)
            {
                // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the elapsed time
                // grows by one step per call.
                m_fMovePassed += Time.deltaTime;
                tran.position = Vector3.Lerp(m_v3From, m_v3Target, __Part(m_fMovePassed, m_fMoveTime));
                if (m_fMovePassed >= m_fMoveTime)
                {
                    // The callback is taken and cleared before it runs, so it may start a new move
                    // without that move being cancelled.
                    Action callback = m_callback;
                    m_isMove = false;
                    m_callback = null;
                    callback?.Invoke();
                }
            }
        }

        void __View()
        {
            if (m_isView)
            {
                m_fViewPassed += Time.deltaTime;
                float t = __Part(m_fViewPassed, m_fViewTime);
                Camera.main.fieldOfView = m_fViewFrom + (m_fViewTo - m_fViewFrom) * t;
                // Ends once the share reaches 1. For example, 0.5 s into a 1 s change from 60 to
                // 40, the view is 50.
                m_isView = t < 1;
            }
        }

        //已过时间占总时间的比例, 0到1
        float __Part(float passed, float time)
        {
            // A zero or negative time gives 1, so the move or view jumps to its end on the first
            // step.
            return time > 0 ? Mathf.Clamp(passed / time, 0, 1) : 1;
        }
    }
}

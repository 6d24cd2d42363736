using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// One numbered box on the board, made from the Resources prefab "Box" and tagged Box. A new
    /// box is Picking (held at the launcher) until it is launched and set Free.
    /// </summary>
    public class SingleBoxHandle
    {
        //发射时向前的力
        const float LAUNCH_FORCE = 1200;

        private GameObject m_objBox;
        private Transform m_tranBox;
        private Material m_matBox;
        private Rigidbody m_rigBox;
        private GameObject m_objLight;
        private BoxType m_curType;
        private boxState m_curState = boxState.Picking;

        public void Init(Transform parent, Vector3 pos, BoxType type)
        {
            __Init(parent, pos, type);
        }

        public new BoxType GetType()
        {
            return m_curType;
        }

        public void SetType(BoxType type)
        {
            __SetType(type);
        }

        public Transform GetTran()
        {
            return m_tranBox;
        }

        public void SetPos(Vector3 pos)
        {
            m_tranBox.localPosition = pos;
        }

        public void SetRota(Vector3 rota)
        {
            m_tranBox.localEulerAngles = rota;
        }

        public boxState GetState()
        {
            return m_curState;
        }

        public void SetState(boxState state)
        {
            m_curState = state;
        }

        /// <summary>
        /// false holds the box still (kinematic); true lets physics move it.
        /// </summary>
        public void SwitchFree(bool bo)
        {
            m_rigBox.isKinematic = !bo;
        }

        public void Launch()
        {
            m_rigBox.isKinematic = false;
            m_rigBox.AddForce(Vector3.forward * LAUNCH_FORCE);
        }

        public void SwitchLight(bool bo)
        {
            m_objLight.SetActive(bo);
        }

        public void RemoveAtAll()
        {
            ToolsManager.Instance.DestroyObj(m_objBox);
        }

        void __Init(Transform parent, Vector3 pos, BoxType type)
        {
            m_objBox = ToolsManager.Instance.ResourcesLoad("Box", Vector3.zero, Quaternion.identity, parent);
            m_objBox.tag = "Box";
            m_tranBox = m_objBox.transform;
            m_matBox = m_objBox.GetComponent<MeshRenderer>().material;
            m_rigBox = m_objBox.GetComponent<Rigidbody>();
            m_objLight = m_tranBox.Find("Light").gameObject;
            m_objBox.AddComponent<MyBoxCollider>().SetBox(this);
            SetPos(pos);
            SwitchFree(false);
            SwitchLight(false);
            __SetType(type);
        }

        void __SetType(BoxType type)
        {
            m_curType = type;
            m_matBox.SetTexture("_MainTex", ToolsManager.Instance.ResourcesLoadTexture("Num/" + (int)type));
        }
    }
}

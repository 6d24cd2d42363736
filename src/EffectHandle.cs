/*
 * Loads effect prefabs through ToolsManager and parents them under the given transform, or else
 * under MainMono's effect group. Each one is tracked in a list, so RemoveAtAll can destroy every
 * effect still shown. SetCom must run before any show call. A positive life schedules HideEffect
 * through ToolsManager's delay. A life of zero leaves the effect until it is hidden by hand or by
 * RemoveAtAll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    /// <summary>
    /// Shows effect prefabs from Resources, by default under the effect group, and destroys them
    /// after their life.
    /// </summary>
    public class EffectHandle
    {
        private MainMono Com;
        private List<GameObject> m_listEffect = new List<GameObject>();

        public void SetCom(MainMono com)
        {
            Com = com;
        }

        public void Init()
        {
            m_listEffect.Clear();
        }

        public GameObject ShowEffect(string str, Vector3 pos, Vector3 rota, float lifeSeconds = 0, Transform parent = null)
        {
            return __ShowEffect(str, pos, rota, lifeSeconds, parent);
        }

        public GameObject ShowTextEffect(string str, Vector3 pos, Vector3 rota, float lifeSeconds = 0, Transform parent = null, string parameter = "")
        {
            GameObject obj = __ShowEffect(str, pos, rota, lifeSeconds, parent);
            if (obj != null)
            {
                // GetComponent gives null for a prefab without Text at its root, and this line
                // then throws.
                obj.GetComponent<Text>().text = parameter;
            }
            return obj;
        }

        public void HideEffect(GameObject obj)
        {
            // Removing comes before destroying. A delayed hide that fires after RemoveAtAll finds
            // nothing to remove but still makes the destroy call.
            m_listEffect.Remove(obj);
            ToolsManager.Instance.DestroyObj(obj);
        }

        public void RemoveAtAll()
        {
            // Iterates a copy, because HideEffect removes from the list as it goes.
            foreach (GameObject obj in m_listEffect.ToArray())
            {
                HideEffect(obj);
            }
        }

        GameObject __ShowEffect(string str, Vector3 pos, Vector3 rota, float lifeSeconds, Transform parent)
        {
            GameObject obj = ToolsManager.Instance.ResourcesLoad(str, pos, Quaternion.Euler(rota), parent != null ? parent : Com.m_tranEffectGroup);
            if (obj == null)
            {
                return null;
            }
            m_listEffect.Add(obj);
            if (lifeSeconds > 0)
            {
                ToolsManager.Instance.DelayCall(lifeSeconds, () => HideEffect(obj));
            }
            return obj;
        }
    }
}

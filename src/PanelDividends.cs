using UnityEngine;
using UnityEngine.UI;

namespace proBrain2048
{
    /// <summary>
    /// A list of names, each beside its icon: line i of the names beside the icon on line i of
    /// the icons, an icon being a Resources texture path.
    /// </summary>
    public class PanelDividends : BasePanel
    {
        private Transform m_tranList;
        private GameObject m_objItem;

        public void SetData(TextAsset names, TextAsset icons)
        {
            __SetData(names.text.Split('\n'), icons.text.Split('\n'));
        }

        public PanelDividends()
        {
            ABpath("Panel/PanelDividends");
        }

        protected override void _OnInit()
        {
            m_tranList = m_myTran.Find("List");
            m_objItem = m_tranList.Find("Item").gameObject;
            m_objItem.SetActive(false);
        }

        private void __SetData(string[] names, string[] icons)
        {
            for (int i = 0; i < names.Length && i < icons.Length; i++)
            {
                if (names[i].Trim() == "")
                {
                    continue;
                }
                GameObject item = GameObject.Instantiate(m_objItem, Vector3.zero, new Quaternion(), m_tranList) as GameObject;
                item.transform.Find("Name").GetComponent<Text>().text = names[i].Trim();
                item.transform.Find("Icon").GetComponent<RawImage>().texture = ToolsManager.Instance.ResourcesLoadTexture(icons[i].Trim());
                item.SetActive(true);
            }
        }
    }
}

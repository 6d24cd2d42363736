/*
 * Owns the boxes on the board and the rules for merging them. The next-box step goes to
 * CustomsHandle, and the launcher box goes to MousePosHandle. SetComponent, then Init, must come
 * before everything else, because Init builds both handles. Only boxes in the Free state merge,
 * count toward the fail limit and get saved. The board is written to PlayerPrefs as JSON after
 * each launch step, merge and bomb, so a later start can lay it out again. It also keeps the
 * per-frame and per-second action lists that other handlers register with.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using static proBrain2048.CommonHandle;

namespace proBrain2048
{
    /// <summary>
    /// The board: its boxes, the box at the launcher, the merge rules, the saved board, and the
    /// update and one-second lists that MainMono ticks. SetComponent must run before Init.
    /// </summary>
    public class MainManager
    {
        //存档中棋盘的键
        const string BOX_KEY = "BoxJson";
        //棋盘上自由的箱子达到此数即失败
        const int FAIL_COUNT = 20;
        //复活后留下的箱子数
        const int RESURGENCE_COUNT = 10;

        public MainMono Com;

        CustomsHandle CH = null;
        MousePosHandle MPH = null;

        List<SingleBoxHandle> m_listBox = new List<SingleBoxHandle>();
        SingleBoxHandle m_curBox = null;
        //本局出现过的最大类型
        BoxType m_maxType = BoxType.num2;

        /// <summary>
        /// InvokeUpdate runs these in registration order; DelayHandle ticks its delays from here.
        /// </summary>
        List<Action> m_listUpdate = new List<Action>();
        List<Action> m_listOneSecond = new List<Action>();

        static MainManager instance = null;

        public void SetComponent(MainMono com)
        {
            Com = com;
        }

        public void Init()
        {
            CH = new CustomsHandle();
            CH.SetCom(Com);
            CH.Init();
            MPH = new MousePosHandle();
            MPH.SetCom(Com);
            MPH.Init();
        }

        public void EnterGame()
        {
            CH.EnterGame();
        }

        public void RestartGame()
        {
            CH.RestartGame();
        }

        public void RegisterUpdate(Action action)
        {
            m_listUpdate.Add(action);
        }

        public void UnregisterUpdate(Action action)
        {
            m_listUpdate.Remove(action);
        }

        public void InvokeUpdate()
        {
            __Invoke(m_listUpdate);
        }

        public void RegisterOneSecond(Action action)
        {
            m_listOneSecond.Add(action);
        }

        public void UnregisterOneSecond(Action action)
        {
            m_listOneSecond.Remove(action);
        }

        public void InvokeOneSecond()
        {
            __Invoke(m_listOneSecond);
        }

        /// <summary>
        /// Lays out the saved board, or else the current level's boxes.
        /// </summary>
        public void InitEnterGame()
        {
            __InitEnterGame();
        }

        public SingleBoxHandle CreateBox(Vector3 pos, BoxType type)
        {
            return __CreateBox(pos, type);
        }

        public void MouseSetBox(SingleBoxHandle box)
        {
            MPH.SetMouseBox(box);
            m_curBox = box;
        }

        public SingleBoxHandle GetCurBox()
        {
            return m_curBox;
        }

        public void SetCurBox(SingleBoxHandle box)
        {
            m_curBox = box;
        }

        public void SwitchCurBoxLight(bool bo)
        {
            if (m_curBox != null)
            {
                m_curBox.SwitchLight(bo);
            }
        }

        public void ChangeToCurBox(BoxType type)
        {
            if (m_curBox != null)
            {
                m_curBox.SetType(type);
            }
        }

        /// <summary>
        /// One step, once per launch: the countdowns, the board saved, then the fail screen or the
        /// next box.
        /// </summary>
        public void CountToCreateBox()
        {
            __CountToCreateBox();
        }

        public void CheckBox(SingleBoxHandle box, Transform other)
        {
            __CheckBox(box, other);
        }

        public void OnResurgence()
        {
            __OnResurgence();
        }

        public void RemoveJson()
        {
            PlayerPrefs.DeleteKey(BOX_KEY);
        }

        public void RemoveAtAll()
        {
            __RemoveAtAll();
        }

        void __Invoke(List<Action> list)
        {
            // Over a copy, so a handler may unregister itself while the list runs.
            foreach (Action action in list.ToArray())
            {
                action();
            }
        }

        void __InitEnterGame()
        {
            string json = PlayerPrefs.GetString(BOX_KEY);
            // A saved board wins over the level layout; without one, the level's list is used.
            IEnumerable<InitBoxData> list = string.IsNullOrEmpty(json) ? __GetLevelBoxList() : JsonConvert.DeserializeObject<List<InitBoxData>>(json);
            foreach (InitBoxData data in list)
            {
                SingleBoxHandle box = __CreateBox(data.pos, data.type);
                box.SetRota(data.rota);
                // Every laid-out box starts Free, so it can merge at once and counts toward the
                // fail limit.
                box.SetState(boxState.Free);
                box.SwitchFree(true);
            }
            UIManager.Instance.UpdatePanelMain();
        }

        /// <summary>
        /// Levels go round the four layouts: level 5 lays out the first again.
        /// </summary>
        InitBoxData[] __GetLevelBoxList()
        {
            // A level below 1, including an unset one read as 0, is taken as 1. For example, level
            // 6 gives (6-1)%4 = 1, the second layout.
            int level = Mathf.Max(PlayerPrefs.GetInt("CurLevel"), 1);
            InitBoxData[][] lists = { InitBoxList1, InitBoxList2, InitBoxList3, InitBoxList4 };
            return lists[(level - 1) % lists.Length];
        }

        SingleBoxHandle __CreateBox(Vector3 pos, BoxType type)
        {
            SingleBoxHandle box = new SingleBoxHandle();
            box.Init(Com.m_tranBoxGroup, pos, type);
            m_listBox.Add(box);
            // Only types below numMax count toward the record, and creating a box records it
            // without showing any panel. __Upgrade then compares against this record.
            if (type < BoxType.numMax && type > m_maxType)
            {
                m_maxType = type;
            }
            return box;
        }

        void __CountToCreateBox()
        {
            UIManager.Instance.Minus(1);
            // The save comes before the fail check, so the board is stored even when the fail
            // panel shows.
            __SaveJson();
            // The game fails at 20 or more free boxes; at 19, the next box still comes.
            if (m_listBox.FindAll(b => b.GetState() == boxState.Free).Count >= FAIL_COUNT)
            {
                UIManager.Instance.ShowPanel<PanelFail>(panelLevel.Normal);
                return;
            }
            CH.CountToCreateBox();
        }

        SingleBoxHandle __FindBox(Transform tran)
        {
            return m_listBox.Find(b => b.GetTran() == tran);
        }

        /// <summary>
        /// Each touching pair comes twice, once from each side; the first call takes a box off the
        /// board, so the second finds it gone and does nothing.
        /// </summary>
        void __CheckBox(SingleBoxHandle box, Transform other)
        {
            SingleBoxHandle otherBox = __FindBox(other);
            // Both boxes must still be on the board and Free. A box in any other state touches
            // without merging.
            if (otherBox == null || !m_listBox.Contains(box) || box.GetState() != boxState.Free || otherBox.GetState() != boxState.Free)
            {
                return;
            }
            BoxType type = box.GetType();
            BoxType otherType = otherBox.GetType();
            // Equal numbers merge into box, the one that reported the hit: two equal boxes leave
            // one box of the next type where box was.
            if (type == otherType && type < BoxType.numMax)
            {
                __RemoveBox(otherBox);
                __Upgrade(box);
            }
            else if (type == BoxType.numDouble && otherType < BoxType.numMax)
            {
                __RemoveBox(box);
                __Upgrade(otherBox);
            }
            else if (otherType == BoxType.numDouble && type < BoxType.numMax)
            {
                __RemoveBox(otherBox);
                __Upgrade(box);
            }
            else if ((type == BoxType.numBomb && otherType < BoxType.numMax) || (otherType == BoxType.numBomb && type < BoxType.numMax))
            {
                __RemoveBox(box);
                __RemoveBox(otherBox);
                __SaveJson();
            }
        }

        /// <summary>
        /// The box becomes the next type and its value, 2^(type+1), goes to gold.
        /// </summary>
        void __Upgrade(SingleBoxHandle box)
        {
            BoxType type = box.GetType() + 1;
            box.SetType(type);
            // For example, a new type whose value is 3 gives 2^4 = 16 gold, and the same number
            // floats up as the text effect.
            int value = (int)Mathf.Pow(2, (int)type + 1);
            DataManager.Instance.IncomeExpensesMoney(value);
            ToolsManager.Instance.ShowTextEffect("Effect/TextEffect", box.GetTran().position, Vector3.zero, 1.0f, null, "+" + value);
            ToolsManager.Instance.PlayAudio(0);
            // Vibration is on unless ShakeSwitch was saved as false, the same reading the sound
            // switches use.
            if (PlayerPrefs.GetString("ShakeSwitch") != "false")
            {
                Handheld.Vibrate();
            }
            __SaveJson();

            // Reaching numMax shows PanelMax. Otherwise, a type above num16 that beats this game's
            // record shows PanelGetting. The record is raised only after these checks, so they
            // compare against the old value.
            if (type == BoxType.numMax)
            {
                UIManager.Instance.ShowPanel<PanelMax>(panelLevel.Normal);
            }
            else if (type > BoxType.num16 && type > m_maxType)
            {
                UIManager.Instance.ShowPanel<PanelGetting>(panelLevel.Normal).SetType(type);
            }
            if (type > m_maxType)
            {
                m_maxType = type;
            }
        }

        void __RemoveBox(SingleBoxHandle box)
        {
            m_listBox.Remove(box);
            box.RemoveAtAll();
        }

        /// <summary>
        /// Takes the boxes of the lowest numbers off until 10 remain, then brings the next box.
        /// </summary>
        void __OnResurgence()
        {
            // Sorting puts the lowest types first, so removing index 0 again and again keeps the
            // 10 highest. Boxes in every state are counted, not only Free ones, and m_listBox
            // stays in this order for later saves.
            m_listBox.Sort((a, b) => a.GetType().CompareTo(b.GetType()));
            while (m_listBox.Count > RESURGENCE_COUNT)
            {
                __RemoveBox(m_listBox[0]);
            }
            __SaveJson();
            CH.CountToCreateBox();
        }

        /// <summary>
        /// Every free box's local position, Euler angles and type.
        /// </summary>
        void __SaveJson()
        {
            List<InitBoxData> list = new List<InitBoxData>();
            foreach (SingleBoxHandle box in m_listBox)
            {
                if (box.GetState() == boxState.Free)
                {
                    // Local position and angles are stored. __InitEnterGame later hands them back
                    // to __CreateBox and SetRota.
                    list.Add(new InitBoxData(box.GetTran().localPosition, box.GetTran().localEulerAngles, box.GetType()));
                }
            }
            // Unity's Vector3.normalized returns a Vector3 again, which Json.NET takes for a reference loop.
            PlayerPrefs.SetString(BOX_KEY, JsonConvert.SerializeObject(list, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }

        void __RemoveAtAll()
        {
            // Clears the board in memory only. The saved JSON stays until RemoveJson.
            foreach (SingleBoxHandle box in m_listBox)
            {
                box.RemoveAtAll();
            }
            m_listBox.Clear();
            m_curBox = null;
            // Resets the record, so a new game's first high box can show PanelGetting again.
            m_maxType = BoxType.num2;
        }

        private MainManager()
        {
        }

        public static MainManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainManager();
                }

                return instance;
            }
        }
    }
}

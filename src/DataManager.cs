/*
 * Fronts the saved gold, best score and two power-up counts, which live in the GoldHandle built by
 * Init. Every getter and income call goes through GH, so calling one before Init throws. It also
 * holds three listener lists, one per value, filled by the Register calls and run by the matching
 * Invoke. Nothing in this class calls the Invoke methods, so the code that changes a value must
 * raise them. One shared instance is made on first access.
 */
using System;
using System.Collections.Generic;

namespace proBrain2048
{
    /// <summary>
    /// Gold (the score), best score and the two power-up counts, kept by its GoldHandle, and the
    /// lists of listeners told when they change. SetComponent must run before Init.
    /// </summary>
    public class DataManager
    {
        public MainMono Com;

        public GoldHandle GH = null;

        //本局累计收入
        public int MoneyExp = 0;
        public int Parameter1Exp = 0;
        public int Parameter2Exp = 0;

        List<Action<string>> m_listMoneyChange = new List<Action<string>>();
        List<Action<int>> m_listParameter1Change = new List<Action<int>>();
        List<Action<int>> m_listParameter2Change = new List<Action<int>>();

        static DataManager instance = null;

        public void SetComponent(MainMono com)
        {
            Com = com;
        }

        /// <summary>
        /// Reads the saved gold, best and counts.
        /// </summary>
        public void Init()
        {
            GH = new GoldHandle();
            GH.Init();
        }

        public int GetGold()
        {
            return GH.GetGold();
        }

        public void SetGold(int i)
        {
            GH.SetGold(i);
        }

        public int GetBest()
        {
            return GH.GetMyBest();
        }

        public void SetBest(int source)
        {
            GH.SetMyBest(source);
        }

        public int GetParameter1()
        {
            return GH.GetParameter1();
        }

        public int GetParameter2()
        {
            return GH.GetParameter2();
        }

        public bool IncomeExpensesMoney(int InEx)
        {
            return GH.IncomeExpensesMoney(InEx);
        }

        public bool IncomeExpensesParameter1(int InEx)
        {
            return GH.IncomeExpensesParameter1(InEx);
        }

        public bool IncomeExpensesParameter2(int InEx)
        {
            return GH.IncomeExpensesParameter2(InEx);
        }

        public void RegisterMoneyChange(Action<string> action)
        {
            m_listMoneyChange.Add(action);
        }

        public void UnregisterMoneyChange(Action<string> action)
        {
            // Remove takes out only the first equal delegate, so an action registered twice needs
            // two calls. Removing one never registered does nothing.
            m_listMoneyChange.Remove(action);
        }

        public void RegisterParameter1Change(Action<int> action)
        {
            m_listParameter1Change.Add(action);
        }

        public void UnregisterParameter1Change(Action<int> action)
        {
            m_listParameter1Change.Remove(action);
        }

        public void RegisterParameter2Change(Action<int> action)
        {
            m_listParameter2Change.Add(action);
        }

        public void UnregisterParameter2Change(Action<int> action)
        {
            m_listParameter2Change.Remove(action);
        }

        /// <summary>
        /// The Invoke calls run over a copy, so a listener may unregister while they run.
        /// </summary>
        public void InvokeMoneyChange(string str)
        {
            __Invoke(m_listMoneyChange, str);
        }

        public void InvokeParameter1Change(int num)
        {
            __Invoke(m_listParameter1Change, num);
        }

        public void InvokeParameter2Change(int num)
        {
            __Invoke(m_listParameter2Change, num);
        }

        void __Invoke<T>(List<Action<T>> list, T value)
        {
            // The ToArray snapshot means a listener added during a pass waits for the next pass. A
            // listener removed during the pass is still called in this one.
            foreach (Action<T> action in list.ToArray())
            {
                action(value);
            }
        }

        private DataManager()
        {
        }

        public static DataManager Instance
        {
            get
            {
                // Made lazily, and the private constructor leaves this property as the only way to
                // get an instance.
                if (instance == null)
                {
                    instance = new DataManager();
                }

                return instance;
            }
        }
    }
}

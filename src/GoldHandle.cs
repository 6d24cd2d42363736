/*
 * Holds the player's money, best score and two counters, Parameter1 and Parameter2, in memory and
 * mirrors each of them to PlayerPrefs. Init must be called first, since it loads all four values
 * from storage; until then they keep their field defaults. Changes go through the IncomeExpenses
 * methods. These add gains, refuse spends larger than the balance, notify DataManager listeners
 * and persist the changed value. A separate formatter turns money into short strings with K and M
 * suffixes.
 */
using UnityEngine;

namespace proBrain2048
{
    public class GoldHandle
    { 
        private int m_myMoney=0;
        private int m_myBest;
        private int m_myParameter1=0;
        private int m_myParameter2=0;
        public int GetParameter1()
        {
            return __GetParameter1();
        }
        public bool IncomeExpensesParameter1(int InEx)
        {
            return __IncomeExpensesParameter1(InEx);
        }
        public int GetParameter2()
        {
            return __GetParameter2();
        }
        public bool IncomeExpensesParameter2(int InEx)
        {
            return __IncomeExpensesParameter2(InEx);
        }

        public int GetMyBest()
        {
            return m_myBest;
        }
        public void SetMyBest(int source)
        {
            __SetBest(source);
        }

        public int GetGold()
        {
            return __GetMoney();
        }
        public void SetGold(int i)
        {
            __SetGold(i);
        }
        public bool IncomeExpensesMoney(int InEx)
        {
            return __IncomeExpensesMoney(InEx);
        }
        
      
        public string GetStrGold()
        {
            return __GetStrGold();
        }
        public  void Init()
        {
            __Init();
        }

        int __GetMoney()
        {
            return m_myMoney;
        }
        void __SetGold(int i)
        {
            // Setting gold also saves both counters, not just money; the best score is saved only
            // through SetMyBest.
            m_myMoney = i;
            __SaveMoneyData();
        }
       int __GetParameter1()
        {
            return m_myParameter1;
        }
       void __SetParameter1(int Parameter1)
        {
            m_myParameter1 = Parameter1;
        }
        void __SetParameter2(int Parameter2)
        {
            m_myParameter2 = Parameter2;
        }
        int __GetParameter2()
        {
            return m_myParameter2;
        }

        string __GetStrGold()
        {
           return __CountStringGold(m_myMoney);
        }
        public string CountStringGold(int money)
        {
           return __CountStringGold(money);
        }
        
        public void SaveMoneyData()
        {
            __SaveMoneyData();
        }
       
        void __SaveMoneyData()
        {
            __SaveMyMoney();
            __SaveMyParameter1();
            __SaveMyParameter2(); 
        }
        bool __IncomeExpensesMoney(int InEx)
        {
            // Zero or positive amounts always succeed and are also added to DataManager's MoneyExp
            // total; spends are not counted there.
            if (InEx >= 0)
            {
                m_myMoney += InEx;
                DataManager.Instance.MoneyExp += InEx;
                DataManager.Instance.InvokeMoneyChange(__GetStrGold());
                __SaveMyMoney();
            }
            else 
            {
                // A spend succeeds only if the balance covers it: money 50 with InEx -30 leaves
                // 20, while InEx -60 changes nothing and returns false. Listeners are notified
                // either way, so displays are refreshed on failure too.
                if (m_myMoney >= Mathf.Abs(InEx))
                {
                    m_myMoney += InEx;
                    DataManager.Instance.InvokeMoneyChange(__GetStrGold());
                    __SaveMyMoney();
                }
                else
                {
                    DataManager.Instance.InvokeMoneyChange(__GetStrGold());
                    return false;
                }
               
            }
            
           
            return true;
        }
        bool __IncomeExpensesParameter1(int InEx)
        {
            // Same rule as money, but gains go to Parameter1Exp and listeners receive the raw
            // count rather than a formatted string.
            if (InEx >= 0)
            {
                m_myParameter1 += InEx;
                DataManager.Instance.Parameter1Exp += InEx;
                DataManager.Instance.InvokeParameter1Change(m_myParameter1);
                __SaveMyParameter1();
            }
            else
            {
                if (m_myParameter1 >= Mathf.Abs(InEx))
                {

                    m_myParameter1 += InEx;

                    DataManager.Instance.InvokeParameter1Change(m_myParameter1);
                    __SaveMyParameter1();
                }
                else
                {
                    DataManager.Instance.InvokeParameter1Change(m_myParameter1);
                    return false;
                }
            }
          
            return true;
        }
      
       
        bool __IncomeExpensesParameter2(int InEx)
        {
            // Mirrors the Parameter1 logic for the second counter, with its own DataManager total
            // and change event.
            if (InEx >= 0)
            {
                m_myParameter2 += InEx;
                DataManager.Instance.Parameter2Exp += InEx;
                DataManager.Instance.InvokeParameter2Change(m_myParameter2);
                __SaveMyParameter2();
            }
            else
            {
                if (m_myParameter2 >= Mathf.Abs(InEx))
                {

                    m_myParameter2 += InEx;

                    DataManager.Instance.InvokeParameter2Change(m_myParameter2);
                    __SaveMyParameter2();
                }
                else
                {
                    DataManager.Instance.InvokeParameter2Change(m_myParameter2);
                    return false;
                }
            }
            return true;
        }
        void __Init()
        {
            __ReadMyData();
        }
        void __SetBest(int source)
        {
            m_myBest = source;
            // The best score is written to storage at once, while money is saved inside each
            // change method.
            PlayerPrefs.SetInt("MyBest", m_myBest);
        }
        void __SaveMyMoney()
        {
            PlayerPrefs.SetInt("MyMoney", m_myMoney);
        }
        void __SaveMyParameter1()
        {
            PlayerPrefs.SetInt("MyParameter1", m_myParameter1);
        }
      
        void __SaveMyParameter2()
        {
            PlayerPrefs.SetInt("MyParameter2", m_myParameter2);
        }
      
        void __ReadMyData()
        {
            // Keys never written read back as 0, so a fresh install starts with zero money, best
            // and counters.
            m_myMoney = PlayerPrefs.GetInt("MyMoney");
            m_myBest = PlayerPrefs.GetInt("MyBest");
            m_myParameter1 = PlayerPrefs.GetInt("MyParameter1");
            m_myParameter2 = PlayerPrefs.GetInt("MyParameter2");
        }

        public string __CountStringGold(int _money)
        {
            float temMoney = _money;

            string temStr = temMoney.ToString();

            // Up to 1000 the plain number is shown. Above that, the amount is truncated to
            // hundreds and scaled: 12345 gives (int)123.45 = 123, times 0.1, so "12.3K". From
            // 500000 the same truncation works on hundred-thousands: 1234567 gives 12, so "1.2M".
            if (temMoney > 1000 && temMoney < 500000)
            {
                temStr = (((int)(temMoney / 100)) * 0.1f).ToString("0.0") + "K";
            }
            else if (temMoney >= 500000)
            {
                temStr = (((int)(temMoney / 100000)) * 0.1f).ToString("0.0") + "M";
            }
            return temStr;
        }
    }
}

/*
 * Checks the DataManager counters for gold, the double item and the bomb item, and the gold text.
 * A spend goes through only when the balance covers it. Every registered listener still hears the
 * current value after a refused change. Each test starts from a fresh scene through Game.Start, so
 * the counters begin at their saved defaults.
 */
using System.Collections.Generic;
using proBrain2048;
using Xunit;

namespace proBrain2048.Tests
{
    [DeleteSaves]
    public class DataTests
    {
        [Fact]
        public void SpendingTakesWhatIsThereRefusesMoreAndTellsListenersEitherWay()
        {
            Game.Start();
            List<string> told = new List<string>();
            DataManager.Instance.RegisterMoneyChange(s => told.Add("gold " + s));
            DataManager.Instance.RegisterParameter1Change(n => told.Add("double " + n));
            DataManager.Instance.RegisterParameter2Change(n => told.Add("bomb " + n));

            // Gold starts at 0 and goes 1500 ("1.5K"), then 1000. The -1001 is refused but the
            // listener is still told 1000, which is why "gold 1000" appears twice.
            Assert.True(DataManager.Instance.IncomeExpensesMoney(1500));
            Assert.True(DataManager.Instance.IncomeExpensesMoney(-500));
            Assert.False(DataManager.Instance.IncomeExpensesMoney(-1001));
            // The double item starts at 1: -2 is refused with "double 1" sent, then -1 leaves 0.
            // The bomb item also starts at 1, so +2 gives 3 and -4 is refused.
            Assert.False(DataManager.Instance.IncomeExpensesParameter1(-2));
            Assert.True(DataManager.Instance.IncomeExpensesParameter1(-1));
            Assert.True(DataManager.Instance.IncomeExpensesParameter2(2));
            Assert.False(DataManager.Instance.IncomeExpensesParameter2(-4));

            Assert.Equal(new[] { "gold 1.5K", "gold 1000", "gold 1000", "double 1", "double 0", "bomb 3", "bomb 3" }, told);
            Assert.Equal(1000, DataManager.Instance.GetGold());
            // MoneyExp stays at 1500 after the 500 spend, so only income adds to it.
            Assert.Equal(1500, DataManager.Instance.MoneyExp);
            Assert.Equal(0, DataManager.Instance.GetParameter1());
            Assert.Equal(3, UnityEngine.PlayerPrefs.GetInt("MyParameter2"));
        }

        [Fact]
        public void AListenerMayUnregisterWhileTold()
        {
            Game.Start();
            int calls = 0;
            System.Action<int> once = null;
            // The first raise calls both listeners, 1 + 10 = 11. The second raise reaches only the
            // remaining one, giving 21, so removal during a call skips no other listener.
            once = n => { calls++; DataManager.Instance.UnregisterParameter1Change(once); };
            DataManager.Instance.RegisterParameter1Change(once);
            DataManager.Instance.RegisterParameter1Change(n => calls += 10);
            DataManager.Instance.IncomeExpensesParameter1(1);
            DataManager.Instance.IncomeExpensesParameter1(1);
            Assert.Equal(21, calls);
        }

        /// <summary>
        /// 499999 gives "499.9K", truncated rather than rounded, and 500000 is already shown in M.
        /// </summary>
        [Theory]
        [InlineData(1000, "1000")]
        [InlineData(499999, "499.9K")]
        [InlineData(500000, "0.5M")]
        public void GoldTextSwitchesToKAndM(int gold, string text)
        {
            Assert.Equal(text, new GoldHandle().CountStringGold(gold));
        }
    }
}

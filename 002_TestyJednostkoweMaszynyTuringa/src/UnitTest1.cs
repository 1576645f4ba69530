/*
 * Unit tests for TuringHelper.CzyInstrukcjaJestPoprawna that check which short strings count as
 * valid instructions; of the inputs tried, only qQQq is expected to pass.
 */
using MaszynaTuringa;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestyJednostkoweMaszynyTuringa
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMetodyCzyInstrukcjaJestPoprawna()
        {
            Assert.IsTrue(TuringHelper.CzyInstrukcjaJestPoprawna("qQQq"));
            // A string one character short is expected to be rejected.
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("qQQ"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("QQQq"));
            // Each of these swaps the case of a single letter, so each one tests a single
            // position.
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("qqQq"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("qQqq"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("qQqQ"));
            // A digit or # in either of the first two positions is expected to be rejected.
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("1QQq"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("q1Qq"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("#QQq"));
            Assert.IsFalse(TuringHelper.CzyInstrukcjaJestPoprawna("q#Qq"));
        }
    }
}

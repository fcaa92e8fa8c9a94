/*
 * Checks two rules with no scene loaded: that aesClass encoding is repeatable and reversible, and
 * that kategoriAlgoritma.Getir returns valid category rows. It also turns off test parallelism for
 * the whole assembly.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sorula.Tests
{
    public class RuleTests
    {
        [Fact]
        public void EncryptionIsDeterministicAndReversible()
        {
            string answer = "Mimar Sinan";
            Assert.Equal(aesClass.Sifrele(answer), aesClass.Sifrele(answer));
            Assert.NotEqual(answer, aesClass.Sifrele(answer));
            Assert.Equal(answer, aesClass.Coz(aesClass.Sifrele(answer)));
            // The round trip also covers non-ASCII text.
            Assert.Equal("Çığ•ş", aesClass.Coz(aesClass.Sifrele("Çığ•ş")));
        }

        [Fact]
        public void CategoryRowHasFiveDifferentKnownKeys()
        {
            string[] known = { "Bilim", "Cografya", "Eglence", "GKultur", "Muzik", "Sanat", "Spor", "Tarih" };
            // Fifty draws are checked, so the rule must hold on every call, not just on one.
            for (int i = 0; i < 50; i++)
            {
                string[] row = kategoriAlgoritma.Getir();
                Assert.Equal(5, row.Length);
                Assert.Equal(5, row.Distinct().Count());
                Assert.All(row, k => Assert.Contains(k, known));
            }
        }
    }
}

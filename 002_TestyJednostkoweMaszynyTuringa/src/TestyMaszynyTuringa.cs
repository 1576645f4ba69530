/*
 * Tests a Turing machine by writing a program and a tape into a fresh temporary folder, loading
 * them, then checking the final tape, the step count or the reported code errors. Przygotuj
 * creates the folder, Wczytaj fills and loads it, and Posprzątaj deletes it with its contents.
 */
using System.IO;
using System.Threading.Tasks;
using MaszynaTuringa;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static MaszynaTuringa.ProgramTuringa;

namespace TestyJednostkoweMaszynyTuringa
{
    [TestClass]
    public class TestyMaszynyTuringa
    {
        private string folder;

        [TestInitialize]
        public void Przygotuj()
        {
            // A random name keeps each test's files apart.
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
        }

        [TestCleanup]
        public void Posprzątaj()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes both files to the test's folder and loads them as Program does.
        /// </summary>
        private Turing Wczytaj(string program, string taśma)
        {
            string ścieżkaProgramu = Path.Combine(folder, "program.txt");
            string ścieżkaTaśmy = Path.Combine(folder, "taśma.txt");
            File.WriteAllText(ścieżkaProgramu, program);
            File.WriteAllText(ścieżkaTaśmy, taśma);
            return new Turing(ścieżkaProgramu, ścieżkaTaśmy);
        }

        [TestMethod]
        public async Task PoprawnyProgramZapisujeIPrzesuwaGłowicę()
        {
            // Expected trace, with the state letter just before the head's symbol: aAA, then aABb
            // gives bBA, bBRc gives BcA, and cALd gives dBA.
            Turing turing = Wczytaj("aABb\nbBRc\ncALd", "aAA");
            int liczbaKroków = 0;
            // Counts WykonanieInstrukcji events, expected once per applied instruction.
            turing.Stan.WykonanieInstrukcji += (sender, e) => liczbaKroków++;

            Assert.AreEqual("dBA", await turing.WykonajAsync());
            Assert.AreEqual(3, liczbaKroków);
        }

        /// <summary>
        /// Moving right past the last symbol, or left past the first, stops the run and leaves the
        /// state letter at that edge.
        /// </summary>
        [TestMethod]
        [DataRow("aARa", "aAA", "AAa")]
        [DataRow("aALa", "AaA", "aAA")]
        public async Task GłowicaNaKrańcuTaśmyZatrzymujeMaszynę(string program, string taśma, string stanKońcowy)
        {
            Assert.AreEqual(stanKońcowy, await Wczytaj(program, taśma).WykonajAsync());
        }

        [TestMethod]
        [DataRow("aABa\nABCd", 2u, BłądWKodzie.PierwszyZnakCzwórkiNieJestMałąLiterą)]
        [DataRow("aABa\naACb", 0u, BłądWKodzie.ProgramNieJestJednoznaczny)]
        [DataRow("aABa\naB", 2u, BłądWKodzie.CzwórkaNieMaCzterechZnaków)]
        public async Task ProgramZBłędemWymieniaGoINieJestWykonywany(string program, uint numerLinii, BłądWKodzie rodzajBłędu)
        {
            Turing turing = Wczytaj(program, "aA");

            CollectionAssert.AreEqual(new[] { new Błąd { numerLinii = numerLinii, rodzajBłędu = rodzajBłędu } }, turing.Program.Błędy);
            await Assert.ThrowsExactlyAsync<TuringException>(() => turing.WykonajAsync());
        }

        [TestMethod]
        [DataRow("", "aA")]
        [DataRow("aABa", "aA\n")]
        public void PlikKtóregoNieDaSięWczytaćZgłaszaBłądMaszyny(string program, string taśma)
        {
            // An empty program or a tape ending in a newline makes the constructor itself throw,
            // before any run.
            Assert.ThrowsExactly<TuringException>(() => Wczytaj(program, taśma));
        }
    }
}

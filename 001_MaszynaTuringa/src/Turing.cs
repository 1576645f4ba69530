/*
 * Loads a program and a tape from two files and runs the tape on the program, refusing to run
 * while the program has any recorded errors.
 */
using System.Threading.Tasks;

namespace MaszynaTuringa
{
    public class Turing
    {
        public ProgramTuringa Program { get; private set; }
        public StanMaszynyTuringa Stan { get; private set; }

        public Turing(string ścieżkaPlikuProgramu, string ścieżkaPlikuStanuMaszyny)
        {
            Program = ProgramTuringa.Wczytaj(ścieżkaPlikuProgramu);
            Stan = StanMaszynyTuringa.Wczytaj(ścieżkaPlikuStanuMaszyny);
        }

        public string Wykonaj()
        {
            if (Program.Błędy.Length == 0)
            {
                Stan.Wykonaj(Program);
                return Stan.TaśmaZGłowicą;
            }
            throw new TuringException("Program posiada błędy. Wpierw je popraw, a potem spróbuj ponownie", null);
        }

        public Task<string> WykonajAsync()
        {
            // Runs the whole blocking execution on a thread-pool thread; exceptions surface when
            // the task is awaited.
            return Task.Run(() => Wykonaj());
        }
    }
}

/*
 * Holds the tape, the head position and the head state, loaded from a file where one lowercase
 * letter placed before a cell gives both the state and the position. Wykonaj repeatedly looks up
 * the matching instruction in a ProgramTuringa, then moves the head or writes a symbol and pauses.
 * After each step it raises WykonanieInstrukcji with the positions and states from before and
 * after the step. TaśmaZGłowicą writes the state back into the tape in the same format as the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace MaszynaTuringa
{
    public class StanMaszynyTuringa
    {
        public char StanGłowicy { get; private set; }
        public int PozycjaGłowicy { get; private set; }
        public string Taśma { get { return taśma.ToString(); } }
        public char BieżącaWartośćNaTaśmie
        {
            get { return taśma[PozycjaGłowicy]; }
            private set { taśma[PozycjaGłowicy] = value; }
        }

        /// <summary>
        /// Stores the tape without the head letter, so indices are cell positions.
        /// </summary>
        StringBuilder taśma = new StringBuilder();

        private StanMaszynyTuringa() { }

        /// <summary>
        /// The tape must hold only letters and exactly one lowercase letter, which marks the head.
        /// </summary>
        private static bool czyZapisPoprawny(string taśmaZGłowicą)
        {
            // A trailing newline or space counts as a non-letter and makes the whole tape invalid.
            bool czyJestGłowica = false;
            for (int indeks = 0; indeks < taśmaZGłowicą.Length; indeks++)
            {
                char znak = taśmaZGłowicą[indeks];
                if (char.IsLower(znak))
                {
                    if (!czyJestGłowica)
                        czyJestGłowica = true;
                    else
                        return false;
                }
                if (!(char.IsUpper(znak) || char.IsLower(znak)))
                    return false;
            }
              

            return czyJestGłowica;
        }

        /// <summary>
        /// Relies on czyZapisPoprawny having found exactly one lowercase letter. For "ABcDE", the
        /// head is in state c at position 2 over D, and the stored tape is "ABDE".
        /// </summary>
        private static StanMaszynyTuringa parsujTaśmęIGłowicę(string taśmaZGłowicą)
        {
            int pozycjaGłowicy = -1;
            for (int indeks = 0; indeks < taśmaZGłowicą.Length; indeks++)
            {
                char znak = taśmaZGłowicą[indeks];
                if (char.IsLower(znak))
                {
                    pozycjaGłowicy = indeks;
                    break;
                }
            }

            return new StanMaszynyTuringa()
            {
                StanGłowicy = taśmaZGłowicą[pozycjaGłowicy],
                PozycjaGłowicy = pozycjaGłowicy,
                taśma = new StringBuilder(taśmaZGłowicą.Remove(pozycjaGłowicy, 1))
            };
        }

        /// <summary>
        /// Throws a TuringException for an invalid tape.
        /// </summary>
        public static StanMaszynyTuringa Wczytaj(string ścieżkaPliku)
        {
            string zawartość = File.ReadAllText(ścieżkaPliku);
            if (!czyZapisPoprawny(zawartość))
                throw new TuringException("Błąd przy wczytywaniu taśmy");

            return parsujTaśmęIGłowicę(zawartość);
        }

        /// <summary>
        /// Runs until no instruction matches the current state and symbol, the head stands past the
        /// last cell, or an instruction would move it left of the first; a program that always
        /// matches never stops.
        /// </summary>
        public void Wykonaj(ProgramTuringa program)
        {
            while (true)
            {
                // After a move right, the position may equal the tape length, where reading the
                // cell would be out of range. In that case no lookup is made and the run stops.
                var instrukcjaZnaleziona = PozycjaGłowicy < taśma.Length
                    ? program.ZnajdźPasującąInstrukcję(StanGłowicy, BieżącaWartośćNaTaśmie)
                    : null;
                if (instrukcjaZnaleziona == null
                    || (instrukcjaZnaleziona.Value.NowaWartośćNaTaśmieLubInstrukcja == 'L' && PozycjaGłowicy == 0))
                    return;

                var poprzedniaPozycjaGłowicy = PozycjaGłowicy;
                var poprzedniStanGłowicy = StanGłowicy;
                StanGłowicy = instrukcjaZnaleziona.Value.NowyStanGłowicy;
                // In a program without errors the third character is uppercase, so 'L' and 'R' act
                // as moves and are never written to the tape.
                switch (instrukcjaZnaleziona.Value.NowaWartośćNaTaśmieLubInstrukcja)
                {
                    case 'L':
                        // The tape never grows: the loop halts before a move left of the first
                        // cell, and on the cell past the last one, which holds no symbol.
                        PozycjaGłowicy--;
                        break;

                    case 'R':
                        PozycjaGłowicy++;
                        break;

                    default:
                        BieżącaWartośćNaTaśmie =
                            instrukcjaZnaleziona.Value.NowaWartośćNaTaśmieLubInstrukcja;
                        break;

                }

                // Each step takes at least 100 ms and blocks the thread that runs Wykonaj.
                Thread.Sleep(100);

                var args = new WykonanieInstrukcjiEventArgs
                {
                    BieżącaPozycjaGłowicy = PozycjaGłowicy,
                    BieżącyStanGłowicy = StanGłowicy,
                    PoprzedniaPozycjaGłowicy = poprzedniaPozycjaGłowicy,
                    PoprzedniStanGłowicy = poprzedniStanGłowicy,
                    Taśma = Taśma
                };
                // Handlers run synchronously on the thread running Wykonaj before the next step
                // starts; that is a pool thread when the run is started through
                // Turing.WykonajAsync.
                WykonanieInstrukcji?.Invoke(this, args);
            }
        }

        /// <summary>
        /// Reverses parsujTaśmęIGłowicę: the state letter goes before the head cell, or after the
        /// last cell when the head stands past it.
        /// </summary>
        public string TaśmaZGłowicą => Taśma.Insert(PozycjaGłowicy, StanGłowicy.ToString());

        public class WykonanieInstrukcjiEventArgs :EventArgs
        {
            public int PoprzedniaPozycjaGłowicy;
            public int BieżącaPozycjaGłowicy;
            public char PoprzedniStanGłowicy;
            public char BieżącyStanGłowicy;
            public string Taśma;
        }

        public event EventHandler<WykonanieInstrukcjiEventArgs> WykonanieInstrukcji;

    }
}

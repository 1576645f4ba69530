/*
 * Holds a Turing machine program as an array of four-character instructions, together with the
 * errors found while reading it. Wczytaj reads a file line by line, validates each line and parses
 * every line into a Czwórka whether or not it passed. It then adds one whole-program error when
 * two instructions share the same starting state and tape symbol. During a run, the machine asks
 * ZnajdźPasującąInstrukcję for the instruction matching its current state and symbol. Both public
 * arrays are handed out as copies, so callers cannot change the stored program.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MaszynaTuringa
{
    public class ProgramTuringa
    {
        private Czwórka[] program;
        private Błąd[] błędy;

        public Błąd[] Błędy
        {
            get { return (Błąd[])błędy.Clone(); }
        }

        public Czwórka[] Instrukcje
        {
            get => (Czwórka[])program.Clone();
        }

        /// <summary>
        /// Rejects null and empty programs; the error array is stored as given.
        /// </summary>
        public ProgramTuringa(Czwórka[] program, Błąd[] błędy = null)
        {
            if (program == null)
                throw new ArgumentNullException("Brak obiektu programu");
            if (program.Length == 0)
                throw new ArithmeticException("Program nie zawiera żadnych linii poleń");
            this.program = program;
            this.błędy = błędy;
        }

        public struct Czwórka
        {
            public char StanGłowicyZastany;
            public char WartośćNaTaśmieZastana;
            /// <summary>
            /// Holds either a symbol to write or a move: the executing code treats 'L' and 'R' as
            /// moves and any other character as a write.
            /// </summary>
            public char NowaWartośćNaTaśmieLubInstrukcja;
            public char NowyStanGłowicy;

            /// <summary>
            /// Takes the first four characters without checking; a shorter line is padded with
            /// spaces, so Wczytaj lists its error instead of failing.
            /// </summary>
            public static Czwórka Parsuj(string linia)
            {
                linia = linia.PadRight(4);
                return new Czwórka
                {
                    StanGłowicyZastany = linia[0],
                    WartośćNaTaśmieZastana = linia[1],
                    NowaWartośćNaTaśmieLubInstrukcja = linia[2],
                    NowyStanGłowicy = linia[3]
                };
            }

            public override string ToString()
            {
                return $"{StanGłowicyZastany}{WartośćNaTaśmieZastana}{NowaWartośćNaTaśmieLubInstrukcja}{NowyStanGłowicy}";
            }

            /// <summary>
            /// Two instructions collide when they start from the same state on the same symbol; for
            /// example, "aBCb" and "aBRc" both apply in state a on B.
            /// </summary>
            public static bool CzyCzwórkiOdpowiadająTemuSamemuStanu(Czwórka czwórka1, Czwórka czwórka2)
            {
                return czwórka1.StanGłowicyZastany == czwórka2.StanGłowicyZastany
                    && czwórka1.WartośćNaTaśmieZastana == czwórka2.WartośćNaTaśmieZastana;
            }
        }

        public enum BłądWKodzie
        {
            OK,
            CzwórkaNieMaCzterechZnaków,
            PierwszyZnakCzwórkiNieJestMałąLiterą,
            DrugiZnakCzwórkiNieJestDużąLiterą,
            TrzeciZnakCzwórkiNieJestDużąLiterą,
            CzwartyZnakCzwórkiNieJestMałąLiterą,
            ProgramNieJestJednoznaczny
        }

        public struct Błąd
        {
            /// <summary>
            /// One-based line number; 0 marks the ProgramNieJestJednoznaczny error, which belongs
            /// to no single line.
            /// </summary>
            public uint numerLinii;
            public BłądWKodzie rodzajBłędu;
        }

        /// <summary>
        /// Checks the length first so the index reads below stay in range, then reports only the
        /// first failing position. A valid line looks like "aBCb": a lowercase state, an uppercase
        /// symbol, an uppercase write or move, and a lowercase next state.
        /// </summary>
        internal static BłądWKodzie czyLiniaKoduJestPoprawna(string instrukcja)
        {
            if (instrukcja.Length != 4) return BłądWKodzie.CzwórkaNieMaCzterechZnaków;
            if (!char.IsLower(instrukcja[0])) return BłądWKodzie.PierwszyZnakCzwórkiNieJestMałąLiterą;
            if (!char.IsUpper(instrukcja[1])) return BłądWKodzie.DrugiZnakCzwórkiNieJestDużąLiterą;
            if (!char.IsUpper(instrukcja[2])) return BłądWKodzie.TrzeciZnakCzwórkiNieJestDużąLiterą;
            if (!char.IsLower(instrukcja[3])) return BłądWKodzie.CzwartyZnakCzwórkiNieJestMałąLiterą;
            return BłądWKodzie.OK;
        }

        /// <summary>
        /// Compares every pair once, so the cost grows with the square of the instruction count;
        /// the first colliding pair ends the search.
        /// </summary>
        private static bool czyProgramJednoznaczny(Czwórka[] instrukcje)
        {
            for (int i = 0; i < instrukcje.Length; i++)
            {
                for (int j = i + 1; j < instrukcje.Length; j++)
                {
                    if (Czwórka.CzyCzwórkiOdpowiadająTemuSamemuStanu(instrukcje[i], instrukcje[j]))
                        return false;

                }
            }
            return true;
        }

        public static ProgramTuringa Wczytaj(string ścieżkaPliku)
        {
            try
            {
                var linie = File.ReadAllLines(ścieżkaPliku);
                var listaBłędów = new List<Błąd>();
                var instrukcje = new Czwórka[linie.Length];
                for (uint numerLinii = 0; numerLinii < linie.Length; numerLinii++)
                {
                    var rodzajBłędu = czyLiniaKoduJestPoprawna(linie[numerLinii]);
                    var błąd = new Błąd { numerLinii = numerLinii + 1, rodzajBłędu = rodzajBłędu };
                    if (rodzajBłędu != BłądWKodzie.OK)
                        listaBłędów.Add(błąd);

                    // Parsed even when the line failed validation, so a bad line stays in the
                    // instruction list.
                    instrukcje[numerLinii] = Czwórka.Parsuj(linie[numerLinii]);
                }

                // The check also covers lines that failed validation, since those are in the array
                // too.
                if (!czyProgramJednoznaczny(instrukcje))
                {
                    var błąd = new Błąd { numerLinii = 0, rodzajBłędu = BłądWKodzie.ProgramNieJestJednoznaczny };
                    listaBłędów.Add(błąd);
                }
                
                return new ProgramTuringa(instrukcje, listaBłędów.ToArray());
            }
            catch (Exception e)
            {
                // Any failure, including a missing file or the empty-program exception from the
                // constructor, reaches the caller as a TuringException with the cause as its inner
                // exception.
                throw new TuringException("Błąd przy wczytywaniu programu", e);
            }
        }

        /// <summary>
        /// Returns the first instruction in file order whose state and symbol both match, or null
        /// when none does; each call scans a fresh copy of the array.
        /// </summary>
        public Czwórka? ZnajdźPasującąInstrukcję(char stanGłowicy, char wartośćNaTaśmie)
        {
            foreach(var instrukcja in Instrukcje)
            {
                if (instrukcja.StanGłowicyZastany == stanGłowicy && instrukcja.WartośćNaTaśmieZastana == wartośćNaTaśmie)
                    return instrukcja;
            }
            return null;
        }
    }
}

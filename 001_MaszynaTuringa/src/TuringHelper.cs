/*
 * Console helpers for a Turing program and machine state, written as extension methods, plus a
 * public wrapper over the internal line check.
 */
using System;

namespace MaszynaTuringa
{
    public static class TuringHelper
    {
        /// <summary>
        /// True when the line passes the same check that ProgramTuringa.Wczytaj applies to each
        /// line of a program file.
        /// </summary>
        public static bool CzyInstrukcjaJestPoprawna(string instrukcja)
        {
            return ProgramTuringa.czyLiniaKoduJestPoprawna(instrukcja) == ProgramTuringa.BłądWKodzie.OK;
        }

        public static void WyświetlBłędy(this ProgramTuringa program)
        {
            if (program.Błędy.Length != 0)
            {
                foreach (var błąd in program.Błędy)
                    Console.WriteLine($"Błąd w linii {błąd.numerLinii}: {błąd.rodzajBłędu}");
            }    
        }

        /// <summary>
        /// Each instruction prints through Czwórka.ToString as its four characters, so short lines
        /// show their padding spaces.
        /// </summary>
        public static void WyświetlProgram(this ProgramTuringa program)
        {
            Console.WriteLine();
            if (program.Instrukcje.Length == 0)
                Console.WriteLine("Brak programu");
            else
            {
                Console.WriteLine("Program:");
                foreach (var instrukcja in program.Instrukcje)
                    Console.WriteLine(instrukcja);
            }
        }

        /// <summary>
        /// Prints the tape without the head letter, with the state and position on their own lines;
        /// WyświetlTaśmęZGłowicą shows the combined form.
        /// </summary>
        public static void WyświetlStanMaszyny(this StanMaszynyTuringa stan)
        {
            Console.WriteLine();
            Console.WriteLine("Stan maszyny");
            Console.WriteLine($"Stan głowicy: {stan.StanGłowicy}");
            Console.WriteLine($"Pozycja głowicy: {stan.PozycjaGłowicy}");
            Console.WriteLine("Taśma: " + stan.Taśma);
        }

        public static void WyświetlTaśmęZGłowicą(this StanMaszynyTuringa stan)
        {
            Console.WriteLine(stan.TaśmaZGłowicą);
        }
    }
}

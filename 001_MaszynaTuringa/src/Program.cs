/*
 * Loads program.txt and taśma.txt through Turing, then prints the program, its errors and the
 * starting state. It then runs the machine and prints the tape with the head after every step
 * through the WykonanieInstrukcji event. Machine errors print in yellow and any other exception in
 * red on standard error, and each handler restores the previous console colour.
 */
using System;

namespace MaszynaTuringa
{
    class Program
    {
        private static async void Do()
        {
            try
            {
                Turing turing = new Turing("program.txt", "taśma.txt");
                turing.Program.WyświetlProgram();
                turing.Program.WyświetlBłędy();
                turing.Stan.WyświetlStanMaszyny();

                turing.Stan.WykonanieInstrukcji += (sender, e) =>
                {
                    turing.Stan.WyświetlTaśmęZGłowicą();
                };

                // Do returns to Main at this await, so the run continues on a pool thread while
                // Main prints its next line and blocks on ReadLine.
                string stanKońcowy = await turing.WykonajAsync();
                Console.WriteLine("\nStan końcowy: " + stanKońcowy);
                turing.Stan.WyświetlStanMaszyny();
            }
            catch (TuringException exc)
            {
                var kolor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.Error.WriteLine("Błąd maszyny turinga: " + exc.Message);
                Console.ForegroundColor = kolor;
            }
            catch (Exception exc)
            {
                var kolor = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.Error.WriteLine("Nierozpoznany błąd: " + exc.Message);
                Console.ForegroundColor = kolor;
            }
        }

        static void Main(string[] args)
        {
            Console.WriteLine("Przed Do");
            Do();
            Console.WriteLine("Po Do");
            Console.ReadLine();
            Console.WriteLine("OK.");
        }
    }
}

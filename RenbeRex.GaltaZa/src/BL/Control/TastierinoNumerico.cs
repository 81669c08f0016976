using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{

    /// <summary>
    /// Numeric keypad laid out as a 3x4 grid: digits 1–9 fill rows 0–2, left to right, and 0 sits
    /// in the middle column of row 3. The buttons have no Clicked handlers, so pressing them
    /// produces no input. The class is internal, so it can be used only inside this assembly.
    /// </summary>
    class TastierinoNumerico : ContentView
    {

        public TastierinoNumerico()
        {
            Grid grid = new Grid();

            // Pulsante 1
            Button button1 = new Button { Text = "1" };

            // Aggiunge il pulsante alla prima cella della prima riga
            grid.Children.Add(button1, 0, 0);

            // Pulsante 2
            Button button2 = new Button { Text = "2" };

            // Aggiunge il pulsante alla seconda cella della prima riga
            grid.Children.Add(button2, 1, 0);


            // Pulsante 3
            Button button3 = new Button { Text = "3" };

            // Aggiunge il pulsante alla terza cella della prima riga
            grid.Children.Add(button3, 2, 0);

            // Pulsante 4
            Button button4 = new Button { Text = "4" };

            // Aggiunge il pulsante alla prima cella della seconda riga
            grid.Children.Add(button4, 0, 1);

            // Pulsante 5
            Button button5 = new Button { Text = "5" };

            // Aggiunge il pulsante alla seconda cella della seconda riga
            grid.Children.Add(button5, 1, 1);

            // Pulsante 6
            Button button6 = new Button { Text = "6" };

            // Aggiunge il pulsante alla terza cella della seconda riga
            grid.Children.Add(button6, 2, 1);

            // Pulsante 7
            Button button7 = new Button { Text = "7" };

            // Aggiunge il pulsante alla prima cella della terza riga
            grid.Children.Add(button7, 0, 2);

            // Pulsante 8
            Button button8 = new Button { Text = "8" };

            // Aggiunge il pulsante alla seconda cella della terza riga
            grid.Children.Add(button8, 1, 2);

            // Pulsante 9
            Button button9 = new Button { Text = "9" };

            // Aggiunge il pulsante alla terza cella della terza riga
            grid.Children.Add(button9, 2, 2);

            // Pulsante 0
            Button button0 = new Button { Text = "0" };

            // Aggiunge il pulsante alla seconda cella della quarta riga
            grid.Children.Add(button0, 1, 3);


            // Imposta la griglia come contenuto del controllo
            Content = grid;

        }
    }
}

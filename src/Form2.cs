namespace Tetris
{
    /// <summary>
    /// The window that Game2 draws through: Form1 on 30 px cells.
    /// </summary>
    public class Form2 : Form1
    {
        public Form2() : base(30, 30F, 26F, 21F)
        {
            Text = "Tetris 30 px";
        }

        protected override dynamic New_game()
        {
            return new Game2(this);
        }
    }
}

namespace Tetris
{
    /// <summary>
    /// The window that Game3 draws through: Form1 on 24 px cells.
    /// </summary>
    public class Form3 : Form1
    {
        public Form3() : base(24, 30F, 24F, 20F)
        {
            Text = "Tetris 24 px";
        }

        protected override dynamic New_game()
        {
            return new Game3(this);
        }
    }
}

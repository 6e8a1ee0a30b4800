using System;
using System.Windows.Forms;

namespace Tetris
{
    static class Program
    {
        /// <summary>
        /// Holds the open window. Choosing a board size from the menu makes the new window its
        /// MainForm, so closing whichever window is open ends the program.
        /// </summary>
        public static ApplicationContext context = new ApplicationContext();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            context.MainForm = new Form1();
            Application.Run(context);
        }
    }
}

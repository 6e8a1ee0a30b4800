using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tetris.Tests
{
    /// <summary>
    /// Drives a window as a player would, from the thread that made it.
    /// </summary>
    static class Play
    {
        public static T Open<T>(T form) where T : Form1
        {
            form.Show();
            return form;
        }

        /// <summary>
        /// Clicks Start and keeps the new game's timer from ticking, so the test moves the piece.
        /// </summary>
        public static dynamic Start(Form1 form)
        {
            form.button1.PerformClick();
            dynamic game = form.game;
            game.delay_value = int.MaxValue;
            game.myTimer.Interval = int.MaxValue;
            return game;
        }

        /// <summary>
        /// Clicks Start at the fastest speed, a tick every 300 ms, and lets the game tick.
        /// </summary>
        public static dynamic Ticking(Form1 form)
        {
            form.trackBar1.Value = 10;
            form.button1.PerformClick();
            return form.game;
        }

        /// <summary>
        /// Handles window messages, and so the game's ticks, until done or ms have passed.
        /// </summary>
        public static bool Pump(Func<bool> done, int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Presses key while the Pause button has the focus.
        /// </summary>
        public static void Key(Form1 form, Keys key)
        {
            Message msg = Message.Create(form.button2.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            form.button2.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Makes the falling piece col with the cells (x, y) given in pairs.
        /// </summary>
        public static void Place(dynamic game, string col, params int[] cells)
        {
            game.col = col;
            game.x1 = cells[0]; game.y1 = cells[1];
            game.x2 = cells[2]; game.y2 = cells[3];
            game.x3 = cells[4]; game.y3 = cells[5];
            game.x4 = cells[6]; game.y4 = cells[7];
            game.coord_transform();
        }

        /// <summary>
        /// Fills the rows from..to but for column gap.
        /// </summary>
        public static void Fill(dynamic game, int from, int to, int gap)
        {
            for (int y = from; y <= to; y++)
            {
                for (int x = 0; x < 10; x++)
                {
                    game.arr[x, y] = x == gap ? null : "green";
                }
            }
        }

        public static Color Pixel(Image image, int x, int y)
        {
            return ((Bitmap)image).GetPixel(x, y);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tetris
{
    /// <summary>
    /// The window that Game draws through, on 35 px cells. Form2 and Form3 are the same window on
    /// smaller cells, each with its own game.
    /// </summary>
    public partial class Form1 : Form
    {
        public Graphics g, g1;
        public SolidBrush brush_yellow = new SolidBrush(Color.Yellow);
        public SolidBrush brush_pink = new SolidBrush(Color.Pink);
        public SolidBrush brush_blue = new SolidBrush(Color.Blue);
        public SolidBrush brush_orange = new SolidBrush(Color.Orange);
        public SolidBrush brush_tomato = new SolidBrush(Color.Tomato);
        public SolidBrush brush_green = new SolidBrush(Color.Green);
        public SolidBrush brush_sandybrown = new SolidBrush(Color.SandyBrown);
        public SolidBrush brush_white = new SolidBrush(Color.White);
        public SolidBrush background = new SolidBrush(Color.FromArgb(9, 2, 83));
        public float dpiX;

        /// <summary>
        /// The game in progress: a Game, Game2 or Game3, made anew by each Start.
        /// </summary>
        public dynamic game;

        public Form1() : this(35, 36F, 29F, 23F)
        {
        }

        /// <summary>
        /// cell is the board's cell in px. The score starts in the font that the game's Flashing
        /// restores: font_100 up to 100 dpi, font_120 up to 120 dpi and font_more above.
        /// </summary>
        protected Form1(int cell, float font_100, float font_120, float font_more)
        {
            InitializeComponent();
            using (Graphics screen = CreateGraphics())
            {
                dpiX = screen.DpiX;
            }
            label4.Font = new Font("Microsoft Sans Serif", dpiX <= 100 ? font_100 : dpiX <= 120 ? font_120 : font_more, FontStyle.Bold);
            // The board shows rows 2 to 24 of the game's 10 x 25 array; the preview is 4 x 3 cells.
            pictureBox1.Size = new Size(10 * cell, 23 * cell);
            pictureBox2.Size = label8.Size = new Size(4 * cell, 3 * cell);
            ClientSize = new Size(pictureBox1.Right + 12 + panel1.Width, pictureBox1.Bottom + 12);
            pictureBox1.Image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            pictureBox2.Image = new Bitmap(pictureBox2.Width, pictureBox2.Height);
            g = Graphics.FromImage(pictureBox1.Image);
            g1 = Graphics.FromImage(pictureBox2.Image);
            Reset_Panel();
        }

        protected virtual dynamic New_game()
        {
            return new Game(this);
        }

        /// <summary>
        /// Shows what the game has drawn on g and g1.
        /// </summary>
        public void Renew()
        {
            pictureBox1.Refresh();
            pictureBox2.Refresh();
        }

        /// <summary>
        /// Clears the board and the preview, and hides the game-over text.
        /// </summary>
        public void Reset_Panel()
        {
            g.Clear(background.Color);
            g1.Clear(background.Color);
            label3.Visible = false;
            label5.Visible = false;
            Renew();
        }

        public void over_visible()
        {
            label3.Visible = true;
        }

        public void button1_enable()
        {
            button1.Enabled = true;
        }

        public void button1_disable()
        {
            button1.Enabled = false;
        }

        public void button2_enable()
        {
            button2.Enabled = true;
        }

        public void button2_disable()
        {
            button2.Enabled = false;
        }

        public void button3_enable()
        {
            button3.Enabled = true;
        }

        public void button3_disable()
        {
            button3.Enabled = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The game reads trackBar1 only when it is made, so each start makes a new one.
            game = New_game();
            game.Start();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            label2.Visible = !label2.Visible;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // A disposed timer can't be enabled again, not even by a tick still running.
            game.myTimer.Dispose();
            label2.Visible = false;
            menuStrip1.Enabled = true;
            button1_enable();
            button2_disable();
            button3_disable();
            checkBox1.Enabled = true;
            checkBox2.Enabled = true;
            trackBar1.Enabled = true;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            label8.Visible = !checkBox2.Checked;
            pictureBox2.Visible = checkBox2.Checked;
        }

        /// <summary>
        /// The arrow keys move the piece whichever control has the focus, while a game runs (Stop
        /// is enabled), isn't paused and no tick is being processed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!button3.Enabled || label2.Visible || game.event_working)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            if (keyData == Keys.Left)
            {
                game.Left();
            }
            else if (keyData == Keys.Right)
            {
                game.Right();
            }
            else if (keyData == Keys.Up)
            {
                game.Rotate();
            }
            else if (keyData == Keys.Down)
            {
                game.Descent();
                if (!game.down_possible)
                {
                    game.Bundle();
                }
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return true;
        }

        private void cells35ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open(new Form1());
        }

        private void cells30ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open(new Form2());
        }

        private void cells24ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open(new Form3());
        }

        /// <summary>
        /// Shows form in place of this window.
        /// </summary>
        private void Open(Form1 form)
        {
            Program.context.MainForm = form;
            form.Show();
            Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (game != null)
            {
                game.myTimer.Dispose();
            }
        }
    }
}

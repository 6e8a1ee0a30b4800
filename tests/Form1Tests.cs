using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tetris.Tests
{
    /// <summary>
    /// One test a job of the 35 px window, through Form1 and Game as the program joins them.
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void Start_makes_a_new_game_whose_piece_falls_a_row_each_tick()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Ticking(form);
            int row = game.y1;
            Color cell = Play.Pixel(form.pictureBox1.Image, game.X1 + 5, game.Y1 + 5);
            SolidBrush brush = (SolidBrush)typeof(Form1).GetField("brush_" + game.col).GetValue(form);
            Assert.Equal(brush.Color.ToArgb(), cell.ToArgb());
            Assert.Equal("0", form.label4.Text);
            Assert.False(form.button1.Enabled || form.menuStrip1.Enabled || form.trackBar1.Enabled);
            Assert.True(Play.Pump(() => game.y1 == row + 1, 2000));
            Assert.True(Play.Pump(() => game.y1 == row + 2, 2000));

            form.button3.PerformClick();
            form.button1.PerformClick();
            Assert.NotSame(game, form.game);
            form.Close();
        }

        [Fact]
        public void Pause_skips_ticks_and_keys_until_pressed_again()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Ticking(form);
            form.button2.PerformClick();
            Play.Pump(() => false, 200);
            int row = game.y1, column = game.x1;
            Assert.True(form.label2.Visible);
            Assert.False(Play.Pump(() => game.y1 != row, 1000));
            Play.Key(form, Keys.Right);
            Assert.Equal(column, game.x1);

            form.button2.PerformClick();
            Assert.False(form.label2.Visible);
            Assert.True(Play.Pump(() => game.y1 != row, 2000));
            form.Close();
        }

        [Fact]
        public void Stop_ends_the_game_for_good_and_gives_the_controls_back()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Ticking(form);
            form.button3.PerformClick();
            Play.Pump(() => false, 200);
            int row = game.y1;
            Assert.False(Play.Pump(() => game.y1 != row, 1000));
            Play.Key(form, Keys.Down);
            Assert.Equal(row, game.y1);
            Assert.True(form.button1.Enabled && form.menuStrip1.Enabled && form.trackBar1.Enabled);
            Assert.True(form.checkBox1.Enabled && form.checkBox2.Enabled);
            Assert.False(form.button2.Enabled || form.button3.Enabled);
            form.Close();
        }

        [Fact]
        public void Arrow_keys_move_turn_and_drop_the_piece_whichever_control_has_the_focus()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Start(form);
            Play.Place(game, "blue", 3, 10, 4, 10, 5, 10, 6, 10);
            Play.Key(form, Keys.Left);
            Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { game.x1, game.x2, game.x3, game.x4 });
            Play.Key(form, Keys.Right);
            Assert.Equal(3, game.x1);
            Play.Key(form, Keys.Up);
            Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { game.x1, game.x2, game.x3, game.x4 });
            Assert.Equal(new[] { 8, 9, 10, 11 }, new[] { game.y1, game.y2, game.y3, game.y4 });
            Play.Key(form, Keys.Down);
            Assert.Equal(9, game.y1);

            // On the floor, Down locks the piece and the next one appears.
            Play.Place(game, "blue", 3, 24, 4, 24, 5, 24, 6, 24);
            string next = game.col_next;
            Play.Key(form, Keys.Down);
            Assert.Equal("blue", game.arr[3, 24]);
            Assert.Equal(next, game.col);
            Assert.True(game.y1 <= 3);
            form.Close();
        }

        [Fact]
        public void Arrow_keys_do_nothing_while_a_tick_is_processed()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Start(form);
            Play.Place(game, "blue", 3, 10, 4, 10, 5, 10, 6, 10);
            game.event_working = true;
            Play.Key(form, Keys.Left);
            Play.Key(form, Keys.Down);
            Assert.Equal(3, game.x1);
            Assert.Equal(10, game.y1);
            form.Close();
        }

        [Theory]
        [InlineData(true, 424)]
        [InlineData(false, 428)]
        public void TrackBar1_sets_the_tick_and_checkBox1_shortens_it_a_row(bool speed_up, int delay)
        {
            Form1 form = Play.Open(new Form1());
            form.trackBar1.Value = 7;
            form.checkBox1.Checked = speed_up;
            form.button1.PerformClick();
            Game game = form.game;
            form.label2.Visible = true;
            Assert.Equal(428, game.myTimer.Interval);

            Play.Fill(game, 24, 24, 0);
            Play.Place(game, "blue", 0, 21, 0, 22, 0, 23, 0, 24);
            game.Descent();
            game.Bundle();
            Assert.Equal(delay, game.myTimer.Interval);
            form.Close();
        }

        [Fact]
        public void CheckBox2_shows_the_next_piece_or_label8_in_its_place()
        {
            Form1 form = Play.Open(new Form1());
            form.checkBox2.Checked = false;
            Assert.True(form.label8.Visible);
            Assert.False(form.pictureBox2.Visible);
            Game game = Play.Start(form);
            Assert.Equal(Color.FromArgb(9, 2, 83).ToArgb(), Play.Pixel(form.pictureBox2.Image, game.X1_next + 5, game.Y1_next + 5).ToArgb());
            form.button3.PerformClick();

            form.checkBox2.Checked = true;
            Assert.False(form.label8.Visible);
            game = Play.Start(form);
            Assert.NotEqual(Color.FromArgb(9, 2, 83).ToArgb(), Play.Pixel(form.pictureBox2.Image, game.X1_next + 5, game.Y1_next + 5).ToArgb());
            form.Close();
        }

        [Fact]
        public void A_blocked_spawn_shows_the_score_and_a_new_start_hides_it()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Start(form);
            form.label4.Text = "1200";
            Play.Fill(game, 2, 3, -1);
            game.Bundle();
            Assert.True(form.label3.Visible && form.label5.Visible);
            Assert.Equal("Your  Score:\n\n1200", form.label5.Text);
            Assert.False(game.myTimer.Enabled);
            Assert.True(form.button1.Enabled && form.menuStrip1.Enabled && form.trackBar1.Enabled);
            Assert.False(form.button2.Enabled || form.button3.Enabled);

            Play.Start(form);
            Assert.False(form.label3.Visible || form.label5.Visible);
            Assert.Equal("0", form.label4.Text);
            form.Close();
        }

        [Fact]
        public void Main_opens_Form1_and_the_program_ends_when_it_is_closed()
        {
            Thread main = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            main.Start();
            Assert.True(Play.Pump(() => Program.context.MainForm != null && Program.context.MainForm.Visible, 5000));
            Form1 form = Assert.IsType<Form1>(Program.context.MainForm);
            form.Invoke((MethodInvoker)form.Close);
            Assert.True(main.Join(5000));
        }

        [Fact]
        public void Closing_the_window_leaves_no_tick_running()
        {
            Form1 form = Play.Open(new Form1());
            form.button1.PerformClick();
            Game game = form.game;
            form.Close();
            Assert.Throws<ObjectDisposedException>(() => game.myTimer.Enabled = true);
        }
    }
}

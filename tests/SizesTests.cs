/*
 * Checks that the 30 px and 24 px forms build images and games sized to their cells and clear rows
 * the same way, and that the size menu items replace the running main form with the chosen one.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Tetris.Tests
{
    /// <summary>
    /// The 30 px and 24 px boards, and the menu that chooses among the sizes.
    /// </summary>
    public class SizesTests
    {
        [Theory]
        [InlineData(typeof(Form2), "Game2", 30)]
        [InlineData(typeof(Form3), "Game3", 24)]
        public void Each_size_plays_its_own_game_on_its_cells(Type window, string kind, int cell)
        {
            Form1 form = Play.Open((Form1)Activator.CreateInstance(window));
            System.Drawing.Font font = form.label4.Font;
            Assert.Equal(new System.Drawing.Size(10 * cell, 23 * cell), form.pictureBox1.Image.Size);
            // dynamic lets the same reads of x1 and arr work on whichever game type the form
            // starts.
            dynamic game = Play.Start(form);
            Assert.Equal(kind, game.GetType().Name);
            Play.Place(game, "blue", 4, 21, 4, 22, 4, 23, 4, 24);
            Play.Key(form, Keys.Right);
            Assert.Equal(5, game.x1);

            // Rows 23 and 24 are filled except column 5, where the bar now stands, so Down clears
            // two rows for 300 and drops the pink cell from row 22 to 24, drawn at pixel row
            // 22*cell+5.
            Play.Fill(game, 23, 24, 5);
            game.arr[0, 22] = "pink";
            Play.Key(form, Keys.Down);
            Assert.Equal("300", form.label4.Text);
            Assert.Equal("pink", game.arr[0, 24]);
            Assert.Equal(form.brush_pink.Color.ToArgb(), Play.Pixel(form.pictureBox1.Image, 5, 22 * cell + 5).ToArgb());
            Assert.Equal(font.Size, form.label4.Font.Size);
            form.Close();
        }

        [Fact]
        public void The_menu_opens_the_chosen_size_in_place_of_the_window()
        {
            Form1 form = Play.Open(new Form1());
            // The menu works through Program.context.MainForm, so the test sets it first; each
            // click must leave the new form visible as main form and dispose the old one.
            Program.context.MainForm = form;
            form.cells30ToolStripMenuItem.PerformClick();
            Form1 next = (Form1)Program.context.MainForm;
            Assert.IsType<Form2>(next);
            Assert.True(next.Visible);
            Assert.True(form.IsDisposed);

            next.cells24ToolStripMenuItem.PerformClick();
            Assert.IsType<Form3>(Program.context.MainForm);
            ((Form1)Program.context.MainForm).cells35ToolStripMenuItem.PerformClick();
            Assert.IsType<Form1>(Program.context.MainForm);
            Program.context.MainForm.Close();
        }
    }
}

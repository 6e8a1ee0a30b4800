/*
 * Drives the game through its window and its game object, placing pieces and filling rows with the
 * Play helpers, then sending keys or calling Descent and reading back the board array, the drawn
 * image and the score label. Each board test opens a form, starts a game on it and closes the form
 * at its end.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Tetris.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: pieces, moves, turns, cleared rows and their score.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void Shape_rolls_all_seven_pieces_as_four_cells_in_the_spawn_rows()
        {
            Shape shape = new Shape();
            HashSet<string> colours = new HashSet<string>();
            // The set check after the loop needs every one of the seven colours to have turned up
            // at least once across these rolls.
            for (int i = 0; i < 3000; i++)
            {
                int x1, x2, x3, x4, y1, y2, y3, y4;
                string col = shape.Shape_Generate(out x1, out x2, out x3, out x4, out y1, out y2, out y3, out y4);
                Assert.Equal(col, shape.col);
                colours.Add(col);
                // Each cell is keyed as x*10+y, which stays unique because y stays below 10, so
                // four keys mean no two cells overlap.
                HashSet<int> cells = new HashSet<int> { x1 * 10 + y1, x2 * 10 + y2, x3 * 10 + y3, x4 * 10 + y4 };
                Assert.Equal(4, cells.Count);
                Assert.All(new[] { x1, x2, x3, x4 }, x => Assert.InRange(x, 3, 6));
                Assert.All(new[] { y1, y2, y3, y4 }, y => Assert.InRange(y, 2, 3));
            }
            Assert.Equal(new HashSet<string> { "orange", "pink", "yellow", "tomato", "green", "sandybrown", "blue" }, colours);
        }

        [Fact]
        public void Walls_and_the_stack_block_moves_and_turns()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Start(form);
            // A flat bar on row 10 against the left wall: Left can't move it, the pink cell at
            // column 4 blocks Right, and the pink cell at row 8 blocks the turn, so y1 stays 10.
            Play.Place(game, "blue", 0, 10, 1, 10, 2, 10, 3, 10);
            Play.Key(form, Keys.Left);
            Assert.Equal(0, game.x1);
            game.arr[4, 10] = "pink";
            Play.Key(form, Keys.Right);
            Assert.Equal(0, game.x1);
            game.arr[2, 8] = "pink";
            Play.Key(form, Keys.Up);
            Assert.Equal(10, game.y1);

            // A vertical bar by the right wall can't turn flat.
            Play.Place(game, "blue", 9, 14, 9, 15, 9, 16, 9, 17);
            Play.Key(form, Keys.Up);
            Assert.Equal(9, game.x4);
            Play.Key(form, Keys.Right);
            Assert.Equal(9, game.x1);

            // The square never turns.
            Play.Place(game, "green", 4, 20, 5, 20, 4, 21, 5, 21);
            Play.Key(form, Keys.Up);
            Assert.Equal(new[] { 4, 5, 4, 5 }, new[] { game.x1, game.x2, game.x3, game.x4 });
            form.Close();
        }

        [Fact]
        public void A_full_row_clears_and_the_rows_above_drop()
        {
            Form1 form = Play.Open(new Form1());
            Game game = Play.Start(form);
            // Row 24 is filled except column 9, so the bar in column 9 completes it; after the
            // clear each cell above drops one row, e.g. pink from 23 to 24 and the bar's cell at
            // 22 to 23.
            Play.Fill(game, 24, 24, 9);
            game.arr[5, 23] = "pink";
            game.arr[5, 22] = "yellow";
            Play.Place(game, "blue", 9, 21, 9, 22, 9, 23, 9, 24);
            game.Descent();
            Assert.Equal(new object[] { null, "pink", "yellow", "blue" },
                new object[] { game.arr[0, 24], game.arr[5, 24], game.arr[5, 23], game.arr[9, 23] });
            Assert.Null(game.arr[9, 21]);
            // Board row y is drawn at pixel row (y-2)*35, so the pink cell at column 5, row 24 is
            // sampled at (180, 775), just inside its corner.
            Assert.Equal(form.brush_pink.Color.ToArgb(), Play.Pixel(form.pictureBox1.Image, 5 * 35 + 5, 22 * 35 + 5).ToArgb());
            Assert.Equal("100", form.label4.Text);
            form.Close();
        }

        [Theory]
        [InlineData(1, "100")]
        [InlineData(2, "300")]
        [InlineData(3, "500")]
        [InlineData(4, "700")]
        public void One_lock_scores_by_the_rows_it_clears_and_the_score_font_comes_back(int rows, string score)
        {
            Form1 form = Play.Open(new Form1());
            System.Drawing.Font font = form.label4.Font;
            Game game = Play.Start(form);
            // Rows 25-rows through 24 are filled except column 9, so the bar clears exactly that
            // many rows; scores follow 200*rows-100, e.g. three rows give 500.
            Play.Fill(game, 25 - rows, 24, 9);
            Play.Place(game, "blue", 9, 21, 9, 22, 9, 23, 9, 24);
            game.Descent();
            Assert.Equal(score, form.label4.Text);
            Assert.Equal(font.Size, form.label4.Font.Size);
            Assert.Equal(System.Drawing.Color.FromArgb(0, 192, 0), form.label4.ForeColor);
            // The bar's lowest cells vanish with the cleared rows and its other 4-rows cells drop
            // to the bottom, leaving rows 21 through 20+rows empty in column 9; with two rows,
            // rows 21 and 22 are empty.
            for (int y = 21; y <= 24; y++)
            {
                Assert.Equal(y < 21 + rows, game.arr[9, y] == null);
            }
            form.Close();
        }
    }
}

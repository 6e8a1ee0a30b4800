/*
 * Runs a falling-block game on a grid of 10 columns by 25 rows held in arr, where each cell holds
 * the color name of a locked block or null. A System.Timers.Timer drives play. Each tick calls
 * Descent, which either moves the current four-block piece down one row or locks it into arr and
 * runs Line to clear full rows. After a lock, Bundle promotes the previewed piece and gets a new
 * preview from Shape. Player moves (Right, Left, Rotate) test the target cells first, then erase
 * the old squares, update the grid coordinates, recompute pixels in coord_transform and redraw in
 * Appear. Start must run before any move, since it creates arr and the first piece.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace Tetris
{
    /// <summary>
    /// Holds one game's board, the falling and previewed pieces, and the speed. It draws straight
    /// into the form's Graphics objects g and g1, and routes Renew calls and label changes through
    /// GUI.Invoke because the timer raises Elapsed on a pool thread.
    /// </summary>
    class Game
    {
        /// <summary>
        /// The form that supplies the controls, brushes, Graphics objects and the Renew method used
        /// for every visible update.
        /// </summary>
        Form1 GUI;
        /// <summary>
        /// Source of new pieces; each Shape_Generate call returns a color name and, through out
        /// parameters, the grid cells of four blocks.
        /// </summary>
        Shape Figure;
        /// <summary>
        /// Locked blocks indexed [column, row], 10 by 25 once Start runs. The falling piece is
        /// written here only when it locks, so the Check methods never see the piece blocking
        /// itself.
        /// </summary>
        public string[,] arr;

        /// <summary>
        /// Grid column and row of each of the four blocks of the falling piece.
        /// </summary>
        public int x1, x2, x3, x4, y1, y2, y3, y4;
        /// <summary>
        /// Pixel corners of those blocks: column*35+1 and (row-2)*35+1, so rows 0 and 1 map above
        /// the top edge of the drawing area; cell (3,5) gives pixel (106,106).
        /// </summary>
        public int X1, X2, X3, X4, Y1, Y2, Y3, Y4;
        /// <summary>
        /// Grid cells of the piece waiting to fall, as returned by Shape_Generate.
        /// </summary>
        public int x1_next, x2_next, x3_next, x4_next, y1_next, y2_next, y3_next, y4_next;
        /// <summary>
        /// Pixel corners for the preview area, shifted three columns left and one row up from the
        /// grid cells.
        /// </summary>
        public int X1_next, X2_next, X3_next, X4_next, Y1_next, Y2_next, Y3_next, Y4_next;

        /// <summary>
        /// delay_value is the timer interval in milliseconds, truncated from delay_value_double; a
        /// new value takes effect only when Bundle next sets the interval.
        /// </summary>
        public int delay,delay_value;
        /// <summary>
        /// Kept as a double so repeated 0.992 speed-ups in Line compound without dropping the
        /// fraction each time.
        /// </summary>
        public double delay_value_double;
        /// <summary>
        /// Color names of the falling and previewed pieces; they select the brush in Appear and the
        /// rotation rule in Check_rotate.
        /// </summary>
        public string col,col_next;

        /// <summary>
        /// Cleared by Descent when the piece locks; myEvent reads it right after Descent to decide
        /// whether a new piece is needed.
        /// </summary>
        public bool down_possible=true;
        /// <summary>
        /// shape_exist is true from Bundle until Descent locks the piece.
        /// </summary>
        public bool shape_exist,pause;
        /// <summary>
        /// True only while myEvent is running a tick, so other code can tell that a timed step is
        /// in progress.
        /// </summary>
        public bool event_working;

        /// <summary>
        /// Its Elapsed event runs myEvent. Descent turns it off during a step and back on
        /// afterwards, which also restarts the interval.
        /// </summary>
        public System.Timers.Timer myTimer;

        /// <summary>
        /// Builds the game around the given form and clears its panel. The timer is created
        /// disabled; only Generate enables it.
        /// </summary>
        public Game(Form1 form)
        {
            Figure = new Shape();
            GUI = form;
            GUI.Reset_Panel();
            // The division is between integers and happens before the result is stored in the
            // double, so a track bar value of 7 gives 428 rather than 428.57; a value of zero
            // would throw.
            delay_value_double = 3000 / GUI.trackBar1.Value;
            delay_value = (int)(delay_value_double);
            myTimer = new System.Timers.Timer();
            myTimer.Elapsed += new System.Timers.ElapsedEventHandler(myEvent);
            myTimer.Enabled = false;
        }

        /// <summary>
        /// Resets the board and score and locks the settings controls for the length of the game,
        /// which Generate re-enables on game over. It then seeds the preview so Bundle has a piece
        /// to promote.
        /// </summary>
        public void Start()
        {
            // A fresh array drops every block left from the previous game.
            arr = new string[10, 25];
            GUI.Reset_Panel();
            GUI.button1_disable();
            GUI.button2_enable();
            GUI.button3_enable();
            GUI.menuStrip1.Enabled = false;
            GUI.trackBar1.Enabled = false;
            GUI.checkBox1.Enabled = false;
            GUI.checkBox2.Enabled = false;
            shape_exist = false;
            GUI.label4.Text = "0";
            // delay_value_double is not reset here, so speed gained from clears in an earlier game
            // carries into this one.
            myTimer.Interval = delay_value;
            myTimer.Enabled = false;
            // This first call only fills the preview; Bundle moves it into play and generates
            // another.
            col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);
                      Bundle();
        }

        /// <summary>
        /// Timer handler, running on a pool thread. It moves the piece down one row and, if that
        /// step locked it, spawns the next piece.
        /// </summary>
        private void myEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // While GUI.label2 is visible, ticks do nothing and the piece stays where it is.
            if (!GUI.label2.Visible)
            {
                event_working = true;
                Descent();
                if (!down_possible)
                {
                    // Bundle runs only after Descent has locked the piece and cleared rows, so the
                    // new piece is checked against the updated arr.
                    Bundle();
                }
                event_working = false;
            }
        }

        /// <summary>
        /// Spawns the next piece. Resetting the interval here applies any speed change Line made
        /// during the lock; after one cleared row with checkBox1 checked, 428 becomes 424.
        /// </summary>
        public void Bundle()
        {
                        myTimer.Enabled = false;
            myTimer.Interval = delay_value;
            Generate();
            // These flags are set after Generate returns, on both the spawn path and the game-over
            // path.
            shape_exist = true;
            down_possible = true;
        }

        /// <summary>
        /// Promotes the preview piece to the falling piece, generates and draws a new preview, and
        /// ends the game if any spawn cell is already taken.
        /// </summary>
        public void Generate()
        {
            myTimer.Enabled = false;

            col = col_next;

            x1 = x1_next; x2 = x2_next; x3 = x3_next; x4 = x4_next;
            y1 = y1_next; y2 = y2_next; y3 = y3_next; y4 = y4_next;
                      // The new preview cells must exist before coord_transform and Appear, which
                      // compute and draw the preview from them.
                      col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);

            // Any locked block in a spawn cell ends the game, and the timer is left off.
            if (!Check_appear())
            {
                // Controls are re-enabled and the final score is copied from label4 into label5
                // through Invoke, since this can run on the timer thread.
                GUI.Invoke(new MethodInvoker(() =>
                {
                    {
                        myTimer.Enabled = false;
                        GUI.over_visible();
                        GUI.menuStrip1.Enabled = true;
                        GUI.button1_enable();
                        GUI.button2_disable();
                        GUI.button3_disable();
                        GUI.checkBox1.Enabled = true;
                        GUI.checkBox2.Enabled = true;
                        GUI.trackBar1.Enabled = true;
                        GUI.label5.Text = "Your  Score:" + "\n\n" + GUI.label4.Text;
                        GUI.label5.Visible = true;
                            myTimer.Enabled = false;
                    }
                }));
                return;
            }


                // Pixel positions must be recomputed before Appear, which reads X1..Y4 and the
                // preview fields.
                coord_transform();
                Appear();
            // Enabling the timer starts the fall of the new piece.
            myTimer.Enabled = true;

                return;
               
        }

        /// <summary>
        /// Converts grid cells to pixel corners at 35 pixels per cell with a 1-pixel offset,
        /// leaving a 3-pixel gap around each 32-pixel square. Preview cell (4,1) gives (36,1). The
        /// preview fields update only while GUI.label8 is hidden, matching the branch in Appear
        /// that draws the preview.
        /// </summary>
        public void coord_transform()
        {
            X1 = ((x1) * 35) + 1;
            Y1 = ((y1 - 2) * 35) + 1;
            X2 = ((x2) * 35) + 1;
            Y2 = ((y2 - 2) * 35) + 1;
            X3 = ((x3) * 35) + 1;
            Y3 = ((y3 - 2) * 35) + 1;
            X4 = ((x4) * 35) + 1;
            Y4 = ((y4 - 2) * 35) + 1;

            if (!GUI.label8.Visible)
            {
                X1_next = ((x1_next - 3) * 35) + 1;
                Y1_next = ((y1_next - 1) * 35) + 1;
                X2_next = ((x2_next - 3) * 35) + 1;
                Y2_next = ((y2_next - 1) * 35) + 1;
                X3_next = ((x3_next - 3) * 35) + 1;
                Y3_next = ((y3_next - 1) * 35) + 1;
                X4_next = ((x4_next - 3) * 35) + 1;
                Y4_next = ((y4_next - 1) * 35) + 1;                
            }

        }

        /// <summary>
        /// True when all four spawn cells are empty. The coordinates index arr directly, so they
        /// must lie in columns 0..9 and rows 0..24.
        /// </summary>
        public bool Check_appear()
        {
            if (arr[x1, y1] != null || arr[x2, y2] != null || arr[x3, y3] != null || arr[x4, y4] != null)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// True when every block can move down one row. Row 24 is the bottom, and it is tested
        /// first so that y+1 never indexes past the array.
        /// </summary>
        public bool Check_next_down()
        {
            if (y1 == 24 || y2 == 24 || y3 == 24 || y4 == 24)
            {
                return (false);
            }
            if (arr[x1, y1 + 1] != null || arr[x2, y2 + 1] != null || arr[x3, y3 + 1] != null || arr[x4, y4 + 1] != null)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Same pattern for a step right. Column 9 is the right wall and is tested before x+1 is
        /// looked up.
        /// </summary>
        public bool Check_right()
        {
            if (x1 == 9 || x2 == 9 || x3 == 9 || x4 == 9)
            {
                return (false);
            }
            if (arr[x1 + 1, y1] != null || arr[x2 + 1, y2] != null || arr[x3 + 1, y3] != null || arr[x4 + 1, y4] != null)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Mirror of Check_right, with column 0 as the left wall.
        /// </summary>
        public bool Check_left()
        {
            if (x1 == 0 || x2 == 0 || x3 == 0 || x4 == 0)
            {
                return (false);
            }
            if (arr[x1 - 1, y1] != null || arr[x2 - 1, y2] != null || arr[x3 - 1, y3] != null || arr[x4 - 1, y4] != null)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Cells written by Check_rotate and copied by Rotate; they hold meaning only right after
        /// Check_rotate returns true.
        /// </summary>
        private int temp_x1, temp_y1, temp_x2, temp_y2, temp_x3, temp_y3, temp_x4, temp_y4;
        /// <summary>
        /// Computes rotated cells for the current color and reports whether they fit. A block turns
        /// about pivot P by new = (P.x - (y - P.y), P.y + (x - P.x)). With pivot (4,3), the block
        /// at (5,3) goes to (4,4), a clockwise step on screen because rows grow downward. Colors
        /// without a branch, green included, return false and never rotate.
        /// </summary>
        public bool Check_rotate()
        {
            // Pivot is block 2. Block 3 takes block 1's old cell instead of turning, while blocks
            // 1 and 4 turn about block 2.
            if (col == "orange")
            {
                temp_x2 = x2; temp_y2 = y2;
                temp_x3 = x1; temp_y3 = y1;
                temp_x1 = x1 + (x2 - x1) + (y2 - y1);
                temp_y1 = y1 + (x1 - x2) + (y2 - y1);
                temp_x4 = x4 + (x2 - x4) + (y2 - y4);
                temp_y4 = y4 + (x4 - x2) + (y2 - y4);
                // Column limits are tested on both sides, then the bottom row limit, before any
                // lookup in arr.
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            // Pivot is block 3. Block 4 takes block 2's old cell, and blocks 1 and 2 turn about
            // block 3.
            if (col == "pink")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x4 = x2; temp_y4 = y2;

                temp_x1 = x1 + (x3 - x1) + (y3 - y1);
                temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2);
                temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            // Yellow, tomato and blue share one rule: blocks 1, 2 and 4 all turn about block 3.
            if (col == "yellow")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1);
                temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2);
                temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4);
                temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            if (col == "tomato")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1);
                temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2);
                temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4);
                temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            if (col == "blue")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1);
                temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2);
                temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4);
                temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            // Block 3 stays put, block 1 moves to block 4's old cell, block 2 to block 1's old
            // cell, and only block 4 turns about block 3.
            if (col == "sandybrown")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x4; temp_y1 = y4;
                temp_x2 = x1; temp_y2 = y1;
                temp_x4 = x4 + (x3 - x4) + (y3 - y4);
                temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return (false);
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return (false);
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return (false);
                }
                return (true);
            }
            // No rotation rule for this color, so the piece keeps its orientation.
            return (false);
        }

        /// <summary>
        /// Draws the falling piece in its color at X1..Y4, then, unless GUI.label8 is visible,
        /// redraws the whole preview. It only paints, so callers erase the previous squares with
        /// the background brush first. A color name without a branch draws nothing.
        /// </summary>
        public void Appear()
        {
            if (col == "yellow")
            {
                GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_yellow, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_yellow, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_yellow, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "pink")
            {
                GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_pink, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_pink, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_pink, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "blue")
            {
                GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_blue, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_blue, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_blue, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "orange")
            {
                GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_orange, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_orange, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_orange, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "tomato")
            {
                GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_tomato, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_tomato, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_tomato, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "green")
            {
                GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_green, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_green, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_green, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }

            else if (col == "sandybrown")
            {
                GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
            }


            // The preview area is cleared to its backdrop color and repainted on every call,
            // including each move, so it always shows col_next.
            if (!GUI.label8.Visible)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.g1.Clear(Color.FromArgb(9, 2, 83));
                }));


                if (col_next == "yellow")
                {
                    GUI.g1.FillRectangle(GUI.brush_yellow, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "pink")
                {
                    GUI.g1.FillRectangle(GUI.brush_pink, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_pink, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_pink, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_pink, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "blue")
                {
                    GUI.g1.FillRectangle(GUI.brush_blue, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_blue, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_blue, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_blue, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "orange")
                {
                    GUI.g1.FillRectangle(GUI.brush_orange, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_orange, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_orange, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_orange, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "tomato")
                {
                    GUI.g1.FillRectangle(GUI.brush_tomato, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "green")
                {
                    GUI.g1.FillRectangle(GUI.brush_green, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_green, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_green, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_green, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }

                else if (col_next == "sandybrown")
                {
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X1_next, Y1_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X2_next, Y2_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X3_next, Y3_next, 32, 32);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X4_next, Y4_next, 32, 32);

                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.Renew();
                    }));
                }
            }



        }

        /// <summary>
        /// One gravity step. If the cells below are free, it erases the piece, moves every block
        /// down a row and redraws. Otherwise it writes col into the piece's four cells of arr,
        /// signals the lock through down_possible, and clears full rows. The timer is held off
        /// throughout, which also covers the 100 ms pause per cleared row in Flashing.
        /// </summary>
        public void Descent()
        {
            myTimer.Enabled = false;
            if (Check_next_down())
            {
                // The old squares are painted over before the rows change, because X1..Y4 still
                // hold the old positions at this point.
                GUI.g.FillRectangle(GUI.background, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));

                y1++; y2++; y3++; y4++;
                coord_transform();
                Appear();

                down_possible = true;
            }
            else
            {
                // From here on, the collision checks treat these four cells as occupied.
                shape_exist = false;

                arr[x1, y1] = col;
                arr[x2, y2] = col;
                arr[x3, y3] = col;
                arr[x4, y4] = col;

                down_possible = false;

                Line();
            }
            // On a lock, myEvent calls Bundle next, which stops the timer again until the new
            // piece is drawn.
            myTimer.Enabled = true;
        }

        /// <summary>
        /// Moves the piece one column right if Check_right allows, with erase, shift, pixel
        /// recompute and redraw. The timer is left as it is.
        /// </summary>
        public void Right()
        {
            if (Check_right())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));

                x1++; x2++; x3++; x4++;
                coord_transform();
                Appear();
            }
        }

        /// <summary>
        /// Mirror of Right, moving one column left.
        /// </summary>
        public void Left()
        {
            if (Check_left())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));

                x1--; x2--; x3--; x4--;
                coord_transform();
                Appear();
            }
        }

        /// <summary>
        /// Applies the cells Check_rotate just stored in the temp fields, using the same
        /// erase-and-redraw steps as the moves.
        /// </summary>
        public void Rotate()
        {
            if (Check_rotate())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 32, 32);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 32, 32);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 32, 32);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 32, 32);

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));

                x1 = temp_x1; y1 = temp_y1;
                x2 = temp_x2; y2 = temp_y2;
                x3 = temp_x3; y3 = temp_y3;
                x4 = temp_x4; y4 = temp_y4;
                coord_transform();
                Appear();
            }
        }

        /// <summary>
        /// Scan state shared with Flashing and Delete_line: yp is the row being handled, and bonus
        /// counts the rows cleared in the current lock.
        /// </summary>
        private int x_check, yp, bonus;
        /// <summary>
        /// Scans rows from 24 up to 1 for rows with all ten cells filled; row 0 is never tested.
        /// Each full row adds 100 to the score, flashes white, and is removed by shifting the rows
        /// above it down.
        /// </summary>
        public void Line()
        {
            bonus = 0;
            yp = 24;
            while (yp > 0)
            {
                x_check = 0;
                // The scan stops at the first empty cell, so x_check reaches 10 only for a full
                // row.
                while (x_check < 10)
                {
                    if (arr[x_check, yp] == null)
                    {
                        break;
                    }
                    x_check++;
                }

                if (x_check == 10)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                        {
                            GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                        }));
                    bonus++;
                    Flashing();
                    Delete_line();
                    // After the shift, the row above has moved into yp. Raising yp cancels the
                    // decrement below, so the same row index is tested again.
                    yp++;
                    // With checkBox1 checked, each cleared row cuts the delay by 0.8 percent; 500
                    // becomes 496. The timer picks this up at the next Bundle.
                    if (GUI.checkBox1.Checked)
                    {
                        delay_value_double *= 0.992;
                        delay_value = (int)(delay_value_double);
                    }
                }
                yp--;
            }
            bonus = 0;
        }

        /// <summary>
        /// Paints row yp white. From the second row of a lock onward, it adds another 100 points
        /// and turns the score red, and from the third row it also enlarges the font by DPI band.
        /// Per lock this totals 100, 300, 500 or 700 points for one to four rows, since Line
        /// already adds 100 per row. After 100 ms the label returns to green and its base size.
        /// </summary>
        public void Flashing()
        {
            for (int i = 0; i < 10; i++)
            {
                // X1 and Y1 are overwritten here; the next Generate recomputes them through
                // coord_transform before the piece is drawn again.
                X1 = (i * 35) + 1;
                Y1 = ((yp - 2) * 35) + 1;
                GUI.g.FillRectangle(GUI.brush_white, X1, Y1, 32, 32);
            }

            GUI.Invoke(new MethodInvoker(() =>
            {
                GUI.Renew();
            }));

            if (bonus == 2)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.ForeColor = Color.Red;
                }));

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                }));
            }

            if (bonus == 3)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.ForeColor = Color.Red;
                }));

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                }));

                // Three bands of horizontal DPI (up to 100, above 100 up to 120, above 120) each
                // get their own font size.
                if (GUI.dpiX <= 100)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 45F, System.Drawing.FontStyle.Bold);
                    }));
                }
                if (100 < GUI.dpiX & GUI.dpiX<= 120)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 38F, System.Drawing.FontStyle.Bold);
                    }));
                }
                if (120 < GUI.dpiX)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F, System.Drawing.FontStyle.Bold);
                    }));
                }
            }

            if (bonus == 4)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.ForeColor = Color.Red;
                }));

                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                }));

                if (GUI.dpiX <= 100)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 51F, System.Drawing.FontStyle.Bold);
                    }));
                }
                if (100 < GUI.dpiX & GUI.dpiX<= 120)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 38F, System.Drawing.FontStyle.Bold);
                    }));
                }
                if (120 < GUI.dpiX)
                {
                    GUI.Invoke(new MethodInvoker(() =>
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F, System.Drawing.FontStyle.Bold);
                    }));
                }
            }

            // Blocks the calling thread so the white row and the highlighted score stay visible.
            // When reached from Descent, the timer is already off.
            Thread.Sleep(100);

            GUI.Invoke(new MethodInvoker(() =>
            {
                GUI.label4.ForeColor = Color.FromArgb(0, 192, 0);
            }));

            if (GUI.dpiX <= 100)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 36.0F, System.Drawing.FontStyle.Bold);
                }));
            }

            if (100 < GUI.dpiX & GUI.dpiX<= 120)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 29F, System.Drawing.FontStyle.Bold);
                }));
            }
            if (120 < GUI.dpiX)
            {
                GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 23F, System.Drawing.FontStyle.Bold);
                }));
            }
        }

        /// <summary>
        /// Removes row yp by copying each row j-1 into row j, from yp up to row 1, and repaints
        /// each copied cell with its color's brush or the background. Row 0 is copied into row 1
        /// but keeps its own contents.
        /// </summary>
        public void Delete_line()
        {
            for (int j = yp; j > 0; j--)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Empty cells are copied down as well, so the shifted rows keep the exact
                    // pattern of the rows above them.
                    if (arr[i, j - 1] == null)
                    {
                        arr[i, j] = null;

                        X1 = (i * 35) + 1;
                        // At j = 1 this gives -34, which lies above the drawing area.
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.background, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "yellow")
                    {
                        arr[i, j] = "yellow";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "pink")
                    {
                        arr[i, j] = "pink";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "blue")
                    {
                        arr[i, j] = "blue";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "orange")
                    {
                        arr[i, j] = "orange";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "tomato")
                    {
                        arr[i, j] = "tomato";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "green")
                    {
                        arr[i, j] = "green";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 32, 32);
                    }

                    else if (arr[i, j - 1] == "sandybrown")
                    {
                        arr[i, j] = "sandybrown";

                        X1 = (i * 35) + 1;
                        Y1 = ((j - 2) * 35) + 1;
                        GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 32, 32);
                    }

                }
            }
            // Renew is called once, after every row has been shifted and repainted.
            GUI.Invoke(new MethodInvoker(() =>
                {
                    GUI.Renew();
                }));
        }
    }
}

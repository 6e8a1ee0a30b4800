/*
 * Runs a falling-block game on a grid of 10 columns and 25 rows. A timer drops the current
 * four-cell piece one row per tick, and the pieces are drawn onto the form's graphics surfaces.
 * Start clears the grid and creates the first upcoming piece. Bundle and Generate then promote the
 * upcoming piece to the current one and create a new upcoming piece, and the game ends when a
 * spawn cell is already taken. Each tick calls Descent, which either moves the piece down or locks
 * its color names into arr and runs Line to clear full rows, after which the tick spawns the next
 * piece. Right, Left and Rotate share Descent's erase-move-redraw pattern and are guarded by the
 * Check_ methods, which test against arr. Squares are painted on the calling thread, while form
 * controls and Renew are reached through GUI.Invoke.
 */
using System.Threading;
using System.Windows.Forms;

namespace Tetris {
    /// <summary>
    /// All state lives in fields that methods hand to each other, and some fields double as
    /// scratch, so call order matters: Check_rotate must run before Rotate uses temp_ values, and
    /// yp must be set before Flashing and Delete_line read it.
    /// </summary>
    class Game3 {
        Form3 GUI;
        Shape Figure;
        /// <summary>
        /// Board indexed [column, row], with columns 0..9 and rows 0..24, where row 24 is the
        /// bottom; null means empty, otherwise the cell holds the color name of a locked block.
        /// </summary>
        public string[,] arr;
        /// <summary>
        /// Grid cells of the four blocks of the falling piece; these are never written into arr
        /// until the piece lands.
        /// </summary>
        public int x1, x2, x3, x4, y1, y2, y3, y4;
        /// <summary>
        /// Pixel positions of those cells, derived by coord_transform and used for drawing and
        /// erasing.
        /// </summary>
        public int X1, X2, X3, X4, Y1, Y2, Y3, Y4;
        /// <summary>
        /// Grid cells of the upcoming piece as returned by Shape_Generate; Generate copies them
        /// into x1..y4.
        /// </summary>
        public int x1_next, x2_next, x3_next, x4_next, y1_next, y2_next, y3_next, y4_next;
        public int X1_next, X2_next, X3_next, X4_next, Y1_next, Y2_next, Y3_next, Y4_next;
        /// <summary>
        /// delay_value is the timer interval in milliseconds.
        /// </summary>
        public int delay, delay_value;
        /// <summary>
        /// Keeps the fractional part so the repeated 0.992 speed-ups in Line accumulate instead of
        /// being lost to rounding each time.
        /// </summary>
        public double delay_value_double;
        /// <summary>
        /// The color name also selects the rotation rule in Check_rotate and the brush in Appear
        /// and Delete_line.
        /// </summary>
        public string col, col_next;
        /// <summary>
        /// down_possible is set by Descent and read by myEvent to decide whether to spawn the next
        /// piece.
        /// </summary>
        public bool shape_exist, down_possible = true;
        /// <summary>
        /// event_working is true while myEvent is running a step.
        /// </summary>
        public bool pause, event_working;
        public System.Timers.Timer myTimer;
        /// <summary>
        /// Needs a form whose trackBar1 value is non-zero because it is used as a divisor; the
        /// timer is wired to myEvent here but stays disabled until Generate turns it on.
        /// </summary>
        public Game3(Form3 form)
        {
            Figure = new Shape();
            GUI = form;
            GUI.Reset_Panel();
            // The division is integer division and happens before the value becomes a double, so a
            // trackBar1 value of 7 gives 428, not 428.57.
            delay_value_double = 3000 / GUI.trackBar1.Value;
            delay_value = (int)delay_value_double;
            myTimer = new System.Timers.Timer();
            myTimer.Elapsed += new System.Timers.ElapsedEventHandler(myEvent);
            myTimer.Enabled = false;
        }
        public void Start()
        {
            // A new array gives a fully empty board, with every cell null.
            arr = new string[10, 25];
            GUI.Reset_Panel();
            GUI.button1_disable();
            GUI.button2_enable();
            GUI.button3_enable();
            // Settings are locked during play; the game-over branch in Generate unlocks them
            // again.
            GUI.menuStrip1.Enabled = false;
            GUI.trackBar1.Enabled = false;
            GUI.checkBox1.Enabled = false;
            GUI.checkBox2.Enabled = false;
            shape_exist = false;
            GUI.label4.Text = "0";
            // Start does not recompute delay_value, so the interval is whatever delay_value holds
            // at this point.
            myTimer.Interval = delay_value;
            myTimer.Enabled = false;
            // Only the upcoming piece is created here; Bundle then moves it into the current slot
            // and creates another, so Shape_Generate runs twice before the first piece appears.
            col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);
            Bundle();
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
        /// is set, so this handler and everything it calls run off the UI thread. A step happens
        /// only while GUI.label2 is hidden.
        /// </summary>
        void myEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            if (GUI.label2.Visible == false)
            {
                event_working = true;
                Descent();
                // Descent sets down_possible to false only when the piece has just been locked
                // into arr, so this is the point where a new piece is spawned.
                if (down_possible == false)
                {
                    Bundle();
                }
                event_working = false;
            }
        }
        /// <summary>
        /// Stops the timer and reapplies delay_value so that a speed-up earned in Line takes effect
        /// from this piece on; Generate restarts the timer unless the game is over.
        /// </summary>
        public void Bundle()
        {
            myTimer.Enabled = false;
            myTimer.Interval = delay_value;
            Generate();
            shape_exist = true;
            down_possible = true;
        }
        /// <summary>
        /// The current piece takes the color and cells of the previous upcoming piece, and a fresh
        /// upcoming piece is created right after.
        /// </summary>
        public void Generate()
        {
            myTimer.Enabled = false;
            col = col_next;
            x1 = x1_next;
            x2 = x2_next;
            x3 = x3_next;
            x4 = x4_next;
            y1 = y1_next;
            y2 = y2_next;
            y3 = y3_next;
            y4 = y4_next;
            col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);
            // If any spawn cell already holds a locked block, the game is over. The UI changes run
            // synchronously on the form's thread, and the method returns with the timer off, so no
            // further steps are scheduled.
            if (Check_appear() == false)
            {
                GUI.Invoke((MethodInvoker)delegate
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
                    // label4 holds the running score as text; it is copied into the final message.
                    GUI.label5.Text = "Your  Score:\n\n" + GUI.label4.Text;
                    GUI.label5.Visible = true;
                    myTimer.Enabled = false;
                });
                return;
            }
            // Pixel positions must be recomputed from the new grid cells before Appear draws them,
            // and the timer is only re-enabled after the piece is on screen.
            coord_transform();
            Appear();
            myTimer.Enabled = true;
        }
        /// <summary>
        /// Maps grid cells to pixels: cells are 24 px apart and drawn 22 px wide, which leaves a 2
        /// px gap, with a 1 px offset. Rows are shifted by 2, so rows 0 and 1 fall above the panel.
        /// For example, cell (3,5) maps to (73,73), row 2 maps to Y=1 and row 0 to Y=-47.
        /// </summary>
        public void coord_transform()
        {
            X1 = x1 * 24 + 1; Y1 = (y1 - 2) * 24 + 1;
            X2 = x2 * 24 + 1; Y2 = (y2 - 2) * 24 + 1;
            X3 = x3 * 24 + 1; Y3 = (y3 - 2) * 24 + 1;
            X4 = x4 * 24 + 1; Y4 = (y4 - 2) * 24 + 1;
            // Preview pixels are updated only while label8 is hidden, which is the same condition
            // under which Appear draws the preview. The preview shifts x by 3 and y by 1, so an
            // upcoming cell at (4,1) is drawn at (25,1).
            if (GUI.label8.Visible == false)
            {
                X1_next = (x1_next - 3) * 24 + 1; Y1_next = (y1_next - 1) * 24 + 1;
                X2_next = (x2_next - 3) * 24 + 1; Y2_next = (y2_next - 1) * 24 + 1;
                X3_next = (x3_next - 3) * 24 + 1; Y3_next = (y3_next - 1) * 24 + 1;
                X4_next = (x4_next - 3) * 24 + 1; Y4_next = (y4_next - 1) * 24 + 1;
            }
        }
        /// <summary>
        /// Returns true only when all four cells of the new piece are empty in arr.
        /// </summary>
        public bool Check_appear()
        {
            if (arr[x1, y1] != null || arr[x2, y2] != null || arr[x3, y3] != null || arr[x4, y4] != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Row 24 is the floor, and that test comes first so y+1 never exceeds 24 when arr is
        /// indexed. The falling piece is not in arr, so one of its own blocks never blocks another.
        /// </summary>
        public bool Check_next_down()
        {
            if (y1 == 24 || y2 == 24 || y3 == 24 || y4 == 24)
            {
                return false;
            }
            if ((arr[x1, y1 + 1] != null) || (arr[x2, y2 + 1] != null) || (arr[x3, y3 + 1] != null) || (arr[x4, y4 + 1] != null))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Column 9 is the right wall; it is tested before arr is indexed so x+1 stays within 0..9.
        /// </summary>
        public bool Check_right()
        {
            if (x1 == 9 || x2 == 9 || x3 == 9 || x4 == 9)
            {
                return false;
            }
            if (arr[x1 + 1, y1] != null || arr[x2 + 1, y2] != null || arr[x3 + 1, y3] != null || arr[x4 + 1, y4] != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Column 0 is the left wall; it is tested first so x-1 never goes negative.
        /// </summary>
        public bool Check_left()
        {
            if (x1 == 0 || x2 == 0 || x3 == 0 || x4 == 0)
            {
                return false;
            }
            if (arr[x1 - 1, y1] != null || arr[x2 - 1, y2] != null || arr[x3 - 1, y3] != null || arr[x4 - 1, y4] != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hold the rotated cells computed by Check_rotate; Rotate copies them into x1..y4, so they
        /// are meaningful only right after Check_rotate has returned true.
        /// </summary>
        int temp_x1, temp_y1, temp_x2, temp_y2, temp_x3, temp_y3, temp_x4, temp_y4;
        /// <summary>
        /// For a pivot (px,py) each moved cell gets x = px + (py - y) and y = py + (x - px), which
        /// turns its offset (dx,dy) into (-dy,dx). Because rows grow downward, this is a clockwise
        /// quarter turn on screen: with the pivot at (4,5), the cell (5,5) moves to (4,6), from
        /// right of the pivot to below it. The color picks the pivot and which cells move; any
        /// color without a branch, green included, returns false and never rotates.
        /// </summary>
        public bool Check_rotate()
        {
            if (col == "orange")
            {
                // Cell 2 is the pivot and stays put. Cell 3 takes cell 1's old spot instead of
                // being rotated, while cells 1 and 4 turn about cell 2.
                temp_x2 = x2; temp_y2 = y2;
                temp_x3 = x1; temp_y3 = y1;
                temp_x1 = x1 + (x2 - x1) + (y2 - y1); temp_y1 = y1 + (x1 - x2) + (y2 - y1);
                temp_x4 = x4 + (x2 - x4) + (y2 - y4); temp_y4 = y4 + (x4 - x2) + (y2 - y4);
                // The rotation is rejected if any new cell leaves columns 0..9, goes below row 24,
                // or lands on a locked block in arr.
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }

            if (col == "pink")
            {
                // Cell 3 is the pivot. Cell 4 takes cell 2's old spot, while cells 1 and 2 turn
                // about cell 3.
                temp_x3 = x3; temp_y3 = y3;
                temp_x4 = x2; temp_y4 = y2;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1); temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2); temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }

            if (col == "yellow")
            {
                // Cell 3 is the pivot and the other three cells turn about it; tomato and blue
                // below use the same rule.
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1); temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2); temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4); temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }

            if (col == "tomato")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1); temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2); temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4); temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }

            if (col == "blue")
            {
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x1 + (x3 - x1) + (y3 - y1); temp_y1 = y1 + (x1 - x3) + (y3 - y1);
                temp_x2 = x2 + (x3 - x2) + (y3 - y2); temp_y2 = y2 + (x2 - x3) + (y3 - y2);
                temp_x4 = x4 + (x3 - x4) + (y3 - y4); temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }

            if (col == "sandybrown")
            {
                // Cell 3 is the pivot. Cells 1 and 2 take the old spots of cells 4 and 1, and only
                // cell 4 is turned about the pivot.
                temp_x3 = x3; temp_y3 = y3;
                temp_x1 = x4; temp_y1 = y4;
                temp_x2 = x1; temp_y2 = y1;
                temp_x4 = x4 + (x3 - x4) + (y3 - y4); temp_y4 = y4 + (x4 - x3) + (y3 - y4);
                if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 || temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
                {
                    return false;
                }
                if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
                {
                    return false;
                }
                if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)
                {
                    return false;
                }
                return true;
            }
            // Reached for any color with no branch above, so such a piece is never rotated.
            return false;
        }
        /// <summary>
        /// Draws the current piece as four 22 px squares in its color on GUI.g, then has the form
        /// run Renew on its own thread through Invoke. It does not erase the old position, so
        /// callers paint the background over the previous cells first. If col matches none of the
        /// seven names, nothing is drawn.
        /// </summary>
        public void Appear()
        {
            if (col == "yellow")
            {
                GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_yellow, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_yellow, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_yellow, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "pink")
            {
                GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_pink, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_pink, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_pink, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "blue")
            {
                GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_blue, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_blue, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_blue, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "orange")
            {
                GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_orange, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_orange, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_orange, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "tomato")
            {
                GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_tomato, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_tomato, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_tomato, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "green")
            {
                GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_green, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_green, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_green, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            else if (col == "sandybrown")
            {
                GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.brush_sandybrown, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
            }
            // The preview surface g1 is cleared to a solid color on the UI thread, then the
            // upcoming piece is drawn there in col_next's color. Each branch returns after its
            // Renew.
            if (GUI.label8.Visible == false)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.g1.Clear(System.Drawing.Color.FromArgb(9, 2, 83));
                });
                if (col_next == "yellow")
                {
                    GUI.g1.FillRectangle(GUI.brush_yellow, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_yellow, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "pink")
                {
                    GUI.g1.FillRectangle(GUI.brush_pink, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_pink, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_pink, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_pink, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "blue")
                {
                    GUI.g1.FillRectangle(GUI.brush_blue, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_blue, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_blue, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_blue, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "orange")
                {
                    GUI.g1.FillRectangle(GUI.brush_orange, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_orange, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_orange, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_orange, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "tomato")
                {
                    GUI.g1.FillRectangle(GUI.brush_tomato, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_tomato, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "green")
                {
                    GUI.g1.FillRectangle(GUI.brush_green, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_green, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_green, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_green, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                    return;
                }
                else if (col_next == "sandybrown")
                {
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X1_next, Y1_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X2_next, Y2_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X3_next, Y3_next, 22, 22);
                    GUI.g1.FillRectangle(GUI.brush_sandybrown, X4_next, Y4_next, 22, 22);
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.Renew();
                    });
                }
            }
        }
        /// <summary>
        /// One gravity step, with the timer stopped while it runs. If the row below is free, the
        /// piece is erased, moved down and redrawn. Otherwise its color is written into arr at all
        /// four cells, which makes them obstacles for every Check_ method, and Line clears any full
        /// rows.
        /// </summary>
        public void Descent()
        {
            myTimer.Enabled = false;
            if (Check_next_down())
            {
                // The old cells are painted with the background brush before the coordinates
                // change, because Appear only paints new squares.
                GUI.g.FillRectangle(GUI.background, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
                y1++; y2++; y3++; y4++;
                coord_transform();
                Appear();
                down_possible = true;
            }
            else
            {
                shape_exist = false;
                // Storing the color name lets Delete_line later repaint the block with a matching
                // brush when rows shift down.
                arr[x1, y1] = col;
                arr[x2, y2] = col;
                arr[x3, y3] = col;
                arr[x4, y4] = col;
                down_possible = false;
                Line();
            }
            // The timer is re-enabled even after a landing; when that happens, myEvent calls
            // Bundle, which stops it again until the new piece is placed.
            myTimer.Enabled = true;
        }
        /// <summary>
        /// Moves the piece one column right when Check_right allows it; otherwise nothing changes
        /// and nothing is redrawn.
        /// </summary>
        public void Right()
        {
            if (Check_right())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
                x1++; x2++; x3++; x4++;
                coord_transform();
                Appear();
            }
        }
        /// <summary>
        /// Mirror of Right, moving one column left when Check_left allows it.
        /// </summary>
        public void Left()
        {
            if (Check_left())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
                x1--; x2--; x3--; x4--;
                coord_transform();
                Appear();
            }
        }
        /// <summary>
        /// Check_rotate both tests the move and fills temp_ fields, so it must run first; the cells
        /// are then replaced and redrawn with the same erase-move-redraw pattern as the other
        /// moves.
        /// </summary>
        public void Rotate()
        {
            if (Check_rotate())
            {
                GUI.g.FillRectangle(GUI.background, X1, Y1, 22, 22);
                GUI.g.FillRectangle(GUI.background, X2, Y2, 22, 22);
                GUI.g.FillRectangle(GUI.background, X3, Y3, 22, 22);
                GUI.g.FillRectangle(GUI.background, X4, Y4, 22, 22);
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();
                });
                x1 = temp_x1; y1 = temp_y1;
                x2 = temp_x2; y2 = temp_y2;
                x3 = temp_x3; y3 = temp_y3;
                x4 = temp_x4; y4 = temp_y4;
                coord_transform();
                Appear();
            }
        }
        /// <summary>
        /// Scratch state for Line. yp is the row under test and is also read by Flashing and
        /// Delete_line. bonus counts the full rows found during one Line call, which covers one
        /// landing.
        /// </summary>
        int x_check, yp, bonus;
        /// <summary>
        /// Scans rows from the bottom, row 24, up to row 1; row 0 is never tested. Each full row
        /// adds 100 to the score, increments bonus, flashes and is removed, and then the same row
        /// index is tested again.
        /// </summary>
        public void Line()
        {
            bonus = 0;
            yp = 24;
            while (yp > 0)
            {
                x_check = 0;
                while (x_check < 10)
                {
                    // The loop stops at the first empty cell, so x_check reaches 10 only when all
                    // ten columns of the row are filled.
                    if (arr[x_check, yp] == null)
                    {
                        break;
                    }
                    x_check++;
                }
                if (x_check == 10)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        // The score is kept only as label4's text, so it is parsed, increased and
                        // written back on the UI thread.
                        GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                    });
                    bonus++;
                    Flashing();
                    Delete_line();
                    // This cancels the yp-- below. After Delete_line has shifted the rows above
                    // down, the same index is tested again, so full rows stacked at 23 and 24 are
                    // both caught.
                    yp++;
                    if (GUI.checkBox1.Checked)
                    {
                        // With checkBox1 ticked, each cleared row cuts the delay by 0.8%, for
                        // example 428 becomes 424.576 and the interval becomes 424. The new value
                        // is applied by the next Bundle.
                        delay_value_double *= 0.992;
                        delay_value = (int)delay_value_double;
                    }
                }
                yp--;
            }
            // Reset so that the next landing counts its rows from zero.
            bonus = 0;
        }
        /// <summary>
        /// Paints row yp white and, from the second full row of the same landing on, adds another
        /// 100 and turns the score red. The score label is enlarged for the third and fourth rows.
        /// Totals per landing are therefore 100 for 1 row, 300 for 2, 500 for 3 and 700 for 4.
        /// After a 100 ms pause the normal color and font size are restored.
        /// </summary>
        public void Flashing()
        {
            for (int i = 0; i < 10; i++)
            {
                // X1 and Y1 are reused as scratch here. The current piece is already locked into
                // arr, and Generate recomputes pixel coordinates for the next piece before they
                // are used again.
                X1 = i * 24 + 1; Y1 = (yp - 2) * 24 + 1;
                GUI.g.FillRectangle(GUI.brush_white, X1, Y1, 22, 22);
            }
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();
            });
            // Line increments bonus before calling this method, so 2 means this is the second full
            // row found in the same landing.
            if (bonus == 2)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.ForeColor = System.Drawing.Color.Red;
                });
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                });
            }
            if (bonus == 3)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.ForeColor = System.Drawing.Color.Red;
                });
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                });
                // The font size is chosen by GUI.dpiX band: up to 100, above 100 up to 120, and
                // above 120, with larger sizes at lower dpi. Three rows use 33/28/23 and four rows
                // use 38/31/26.
                if (GUI.dpiX <= 100)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 33, System.Drawing.FontStyle.Bold);
                    });
                }
                if (100 < GUI.dpiX & GUI.dpiX <= 120)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 28, System.Drawing.FontStyle.Bold);
                    });
                }
                if (GUI.dpiX > 120)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 23, System.Drawing.FontStyle.Bold);
                    });
                }
            }
            if (bonus == 4)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.ForeColor = System.Drawing.Color.Red;
                });
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Text = (int.Parse(GUI.label4.Text) + 100).ToString();
                });
                if (GUI.dpiX <= 100)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 38, System.Drawing.FontStyle.Bold);
                    });
                }
                if (100 < GUI.dpiX & GUI.dpiX <= 120)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 31, System.Drawing.FontStyle.Bold);
                    });
                }
                if (GUI.dpiX > 120)
                {
                    GUI.Invoke((MethodInvoker)delegate
                    {
                        GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 26, System.Drawing.FontStyle.Bold);
                    });
                }
            }
            // Blocks the calling thread, which is the timer thread when called from a tick, for
            // 100 ms while the white row is still on screen; Delete_line repaints it afterwards.
            Thread.Sleep(100);
            GUI.Invoke((MethodInvoker)delegate
            {
                // Restores the normal score color and the base sizes of 30/24/20 for the same dpi
                // bands.
                GUI.label4.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            });
            if (GUI.dpiX <= 100)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 30, System.Drawing.FontStyle.Bold);
                });
            }
            if (100 < GUI.dpiX & GUI.dpiX <= 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 24, System.Drawing.FontStyle.Bold);
                });
            }
            if (GUI.dpiX > 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 20, System.Drawing.FontStyle.Bold);
                });
            }
        }
        /// <summary>
        /// Removes row yp by copying each row above it down one place, working from yp up to row 1.
        /// Each cell is repainted with the brush matching its color name, or with the background
        /// when it is empty. The contents of row 0 are left unchanged.
        /// </summary>
        public void Delete_line()
        {
            for (int i = yp; i > 0; i--)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (arr[j, i - 1] == null)
                    {
                        arr[j, i] = null;
                        // Uses the same 24 px spacing and two-row offset as coord_transform, so
                        // rows 0 and 1 are painted above the visible panel.
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.background, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "yellow")
                    {
                        arr[j, i] = "yellow";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "pink")
                    {
                        arr[j, i] = "pink";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "blue")
                    {
                        arr[j, i] = "blue";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "orange")
                    {
                        arr[j, i] = "orange";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "tomato")
                    {
                        arr[j, i] = "tomato";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "green")
                    {
                        arr[j, i] = "green";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 22, 22);
                    }
                    else if (arr[j, i - 1] == "sandybrown")
                    {
                        arr[j, i] = "sandybrown";
                        X1 = j * 24 + 1; Y1 = (i - 2) * 24 + 1;
                        GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 22, 22);
                    }
                }
            }
            // The form is refreshed once, after the whole shift has been painted, rather than once
            // per cell.
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();
            });
        }
    }
}

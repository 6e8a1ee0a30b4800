/*
 * Picks a random four-cell piece by drawing a number and matching it against colour-specific
 * ranges, writes the piece's starting cells to the eight out parameters as (x1,y1)..(x4,y4), and
 * returns a colour name for it. One Random per instance serves every call, and each call
 * overwrites the public col field, so col always holds the latest colour.
 */
using System;

namespace Tetris
{
    class Shape
    {
        /// <summary>
        /// Created once in the constructor and reused, so successive calls continue one random
        /// sequence.
        /// </summary>
        Random r;

        public string col;

        public Shape()
        {
            r = new Random();
        }

        public String Shape_Generate(out int x1, out int x2, out int x3, out int x4, out int y1, out int y2, out int y3, out int y4)
        {
            // n lies in 1..999. Since & binds tighter than |, each test reads as a union of open
            // ranges, "a | (b & c)".
            int n = r.Next(1, 1000);
            // Example: n = 305 satisfies 300 < n < 350, giving orange with cells at x 3..5 across
            // rows 2 and 3.
            if (n < 40  | n > 300 & n < 350 | n > 600 & n < 640 | n > 800 & n < 840)
            {
                x1 = 3;
                y1 = 2;
                x2 = 4;
                y2 = 2;
                x3 = 4;
                y3 = 3;
                x4 = 5;
                y4 = 3;
                col = "orange";
            }
            else if (n > 160 & n < 200  | n > 460 & n < 500  | n > 950 & n < 1000  | n > 700 & n < 740  )
            {
                x1 = 4;
                y1 = 3;
                x2 = 5;
                y2 = 3;
                x3 = 5;
                y3 = 2;
                x4 = 6;
                y4 = 2;
                col = "pink";
            }
            else if (n > 110 & n < 150  | n > 360 & n < 400  | n > 550 & n < 600  | n > 860 & n < 900)
            {
                x1 = 6;
                y1 = 2;
                x2 = 6;
                y2 = 3;
                x3 = 5;
                y3 = 3;
                x4 = 4;
                y4 = 3;
                col = "yellow";
            }
            else if (n > 50 & n < 100  | n > 260 & n < 300  | n > 660 & n < 700  | n > 760 & n < 800  )
            {
                x1 = 3;
                y1 = 2;
                x2 = 3;
                y2 = 3;
                x3 = 4;
                y3 = 3;
                x4 = 5;
                y4 = 3;
                col = "tomato";
            }
            else if (n > 200 & n < 250  | n > 500 & n < 540  | n > 740 & n < 760  | n > 840 & n < 860)
            {
                x1 = 4;
                y1 = 2;
                x2 = 5;
                y2 = 2;
                x3 = 4;
                y3 = 3;
                x4 = 5;
                y4 = 3;
                col = "green";

            }
            else if (n > 40 & n < 50|n > 100 & n < 110  | n > 250 & n < 260  | n > 450 & n < 460  | n > 540 & n < 550  )
            {
                x1 = 5;
                y1 = 2;
                x2 = 4;
                y2 = 3;
                x3 = 5;
                y3 = 3;
                x4 = 6;
                y4 = 3;
                col = "sandybrown";                
            }
            else 
            {
                // All four cells sit on row 2 at x 3..6, a horizontal line.
                x1 = 3;
                y1 = 2;
                x2 = 4;
                y2 = 2;
                x3 = 5;
                y3 = 2;
                x4 = 6;
                y4 = 2;
                col = "blue";

              
            }
           
            return col;
        }
      

    }


}

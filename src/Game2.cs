using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Threading;

namespace Tetris
{
    class Game2
    {
        private Form2 GUI;
        private Shape Figure;
        public string[,] arr;

        public int x1, x2, x3, x4;
        public int y1, y2, y3, y4;
        public int X1, X2, X3, X4;
        public int Y1, Y2, Y3, Y4;

        //Обработка следующей фигуры:
        public int x1_next, x2_next, x3_next, x4_next;
        public int y1_next, y2_next, y3_next, y4_next;
        public int X1_next, X2_next, X3_next, X4_next;
        public int Y1_next, Y2_next, Y3_next, Y4_next;


        public int delay;
        public int delay_value; // запись значения с формы GUI
        public double delay_value_double;
        public string col;
        public string col_next;

        public bool down_possible = true; //может ли фигура опускаться далее
        public bool shape_exist;
        public bool pause;
        public bool event_working;


        public System.Timers.Timer myTimer;

        //Временный хранилища для координат:
        private int temp_x1, temp_y1;
        private int temp_x2, temp_y2;
        private int temp_x3, temp_y3;
        private int temp_x4, temp_y4;

        private int x_check, yp, bonus;


        public Game2(Form2 form)
        {
            Figure = new Shape();
            GUI = form;

            GUI.Reset_Panel();

            // Integer division: 3000 divided by the slider value; e.g. value 10 gives 300 ms. The
            // decimal part is lost before the value is stored in the double.
            delay_value_double = (3000 / GUI.trackBar1.Value); //Начальная задержка = 3000
            delay_value = (int)delay_value_double; //Приведение типов
            myTimer = new System.Timers.Timer(); //Инициализация таймера
            myTimer.Elapsed += new ElapsedEventHandler(myEvent); //Подписка обработчика
            myTimer.Enabled = false; //Выключение таймера
            
        }

        //======================Генерация основных фигур===============
        public void Start()
        {
            // The board is 10 columns by 25 rows, indexed [x, y]. A null cell is empty; otherwise
            // it holds the colour name of the locked block.
            arr = new string[10, 25];

            GUI.Reset_Panel();
            
            GUI.button1_disable(); //Деактивация Старт
            GUI.button2_enable(); //Активация Пауза
            GUI.button3_enable(); //Активация Стоп
           
            GUI.menuStrip1.Enabled = false; //Деактивация Меню
            GUI.trackBar1.Enabled = false; //Деактивация Скорости
            GUI.checkBox1.Enabled = false; //Деактивация флажков
            GUI.checkBox2.Enabled = false; //Деактивация флажков
            
            shape_exist = false;

            GUI.label4.Text = "0"; //Обнуление очков
            
            myTimer.Interval = delay_value; //Скорость падения фигуры
            myTimer.Enabled = false;

            /*Генерация параметров следующей фигуры */
            col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);

            Bundle();
        }

        //==============Обработка событий по таймеру==============
        private void myEvent(object source, ElapsedEventArgs e)
        {
            // Ticks are ignored while label2 is shown. event_working is set for the length of the
            // step so other code can see that a timer step is in progress.
            if (!GUI.label2.Visible)
            {
                event_working = true;
                
                Descent(); //Столкновение или опускание фигуры

                if (!down_possible)
                {
                    Bundle();
                }                
                event_working = false;                
            }
        }

        //==========Привязка генерируемой фигуры к таймеру==========
        public void Bundle()
        {
            // The interval is refreshed here so that any speed-up from Line applies starting with
            // the next piece.
            myTimer.Enabled = false; // деактивация таймера
            myTimer.Interval = delay_value; // обновление времени для таймера            
            Generate(); //Генерация фигуры
            shape_exist = true; //есть фигура
            down_possible = true;
        }


        //Генерация ПАРАМЕТРОВ фигур:
        public void Generate()
        {
            myTimer.Enabled = false;

            // The pending piece becomes the current one before a new preview is generated, so the
            // preview always stays one piece ahead.
            col = col_next;

            x1 = x1_next;
            x2 = x2_next;
            x3 = x3_next;
            x4 = x4_next;

            y1 = y1_next;
            y2 = y2_next;
            y3 = y3_next;
            y4 = y4_next;

            //Генерация новой фигуры:

            col_next = Figure.Shape_Generate(out x1_next, out x2_next, out x3_next, out x4_next, out y1_next, out y2_next, out y3_next, out y4_next);

            // Check_appear runs on the grid coordinates before coord_transform. On failure,
            // nothing is drawn and the timer stays off, which ends play. The UI updates are
            // marshalled because this can run on a timer thread.
            if (Check_appear() == false) //Проверка возможности сгенерировать фигуру
            {                  //Действия при проигрыше               

                GUI.Invoke((MethodInvoker)delegate
                {
                    myTimer.Enabled = false;
                    GUI.over_visible();
                    GUI.menuStrip1.Enabled = true; //Активация Меню
                    GUI.button1_enable(); //Активация Старт
                    GUI.button2_disable(); //Деактивация Пауза
                    GUI.button3_disable(); //Деактивация Стоп

                    GUI.checkBox1.Enabled = true; //Активация флажков
                    GUI.checkBox2.Enabled = true; //Активация флажков
                    GUI.trackBar1.Enabled = true; //Активация Скорости

                    GUI.label5.Text = "Your  Score:\n\n" + GUI.label4.Text;
                    GUI.label5.Visible = true;

                    myTimer.Enabled = false;
                });
            }
            else
            {
                coord_transform(); //Преобразование координат в пиксели
                Appear(); //Отображение появление фигуры
                // The timer is only re-enabled on a successful spawn. Descent still re-enables it
                // after this, but the board remains frozen because the next tick comes after the
                // game-over state is set.
                myTimer.Enabled = true;
            }                
        }

    //======================Преобразование, проверка, появление======================

        //Преобразование координат в пиксели:
    public void coord_transform()
    {
        // Each cell is 30 px with a 1 px offset and filled 28 px wide, leaving a gap line between
        // cells. Rows 0 and 1 are a hidden spawn area: y=2 maps to pixel 1, y=24 to 661.
        X1 = x1 * 30 + 1;
        Y1 = (y1 - 2) * 30 + 1;

        X2 = x2 * 30 + 1;
        Y2 = (y2 - 2) * 30 + 1;

        X3 = x3 * 30 + 1;
        Y3 = (y3 - 2) * 30 + 1;

        X4 = x4 * 30 + 1;
        Y4 = (y4 - 2) * 30 + 1;

        // The preview coordinates are only computed while label8 is hidden, matching the same
        // check in Appear. The preview shifts x by 3 and y by 1 so a piece spawned around the
        // board centre fits the small preview panel; e.g. x=4, y=1 gives 31, 1.
        if (!(GUI.label8.Visible))
        {
            X1_next = (x1_next - 3) * 30 + 1;
            Y1_next = (y1_next - 1) * 30 + 1;

            X2_next = (x2_next - 3) * 30 + 1;
            Y2_next = (y2_next - 1) * 30 + 1;

            X3_next = (x3_next - 3) * 30 + 1;
            Y3_next = (y3_next - 1) * 30 + 1;

            X4_next = (x4_next - 3) * 30 + 1;
            Y4_next = (y4_next - 1) * 30 + 1;
        }          
    }


    //=========================================================================

        //Проверка на возможность появления фигуры:
     public Boolean Check_appear()  //(без преобразования в пикселы!)
    {
        // Called before drawing, with board indices rather than pixels. Any occupied spawn cell
        // means the game is over.
        if (arr[x1, y1] != null || arr[x2, y2] != null || arr[x3, y3] != null || arr[x4, y4] != null)  
        {
            return false;
        }
        return true;
    }

    //=========================================================================

        //Проверка на возможность опускания фигуры ниже:
     public Boolean Check_next_down() //(без преобразования в пикселы!)
    {
        // Row 24 is the last row of the 25-row array, so a block there cannot move further down,
        // and the check also keeps y+1 in range for the lookup below.
        if (y1 == 24 || y2 == 24 || y3 == 24 || y4 == 24)  
        {
            return false;
        }
        if (arr[x1, y1 + 1] != null || arr[x2, y2 + 1] != null || arr[x3, y3 + 1] != null || arr[x4, y4 + 1] != null)  
        {
            return false; //столкновение фигуры с элементом на след. координатах y на 1 больших
        }
        return true;
    }

    //=========================================================================

        //Проверка на возможность перемещения фигуры вправо (без преобразования в пикселы!):
    public Boolean Check_right()
    {
        // Column 9 is the right edge of the 10-wide board; the edge test must come first so x+1
        // never indexes past the array.
        if (x1 == 9 || x2 == 9 || x3 == 9 || x4 == 9)  
        {
            return false;
        }
        if (arr[x1 + 1, y1] != null || arr[x2 + 1, y2] != null || arr[x3 + 1, y3] != null || arr[x4 + 1, y4] != null)  
        {
            return false; //столкновение фигуры с элементом на след. координатах x на 1 больших
        }
        return true;
    }

    //=========================================================================

        //Проверка на возможность перемещения фигуры влево (без преобразования в пикселы!):
     public Boolean Check_left()
    {
        // Column 0 is the left edge; the edge test must come first so x-1 never goes negative.
        if (x1 == 0 || x2 == 0 || x3 == 0 || x4 == 0)  
        {
            return false;
        }
        if (arr[x1 - 1, y1] != null || arr[x2 - 1, y2] != null || arr[x3 - 1, y3] != null || arr[x4 - 1, y4] != null) 
        {
            return false; //столкновение фигуры с элементом на след. координатах x на 1 меньших
        }
        return true;
    }

    //=========================================================================

        //Проверка на возможность повернуть фигуру (без преобразования в пикселы!)
     public Boolean Check_rotate()
    {
        // Each branch rotates the piece a quarter turn about one pivot block (x2 here, x3 in the
        // others). The pivot's own cell is kept in temp. For the orange and pink pieces one block
        // is moved onto a cell the piece already held instead of being rotated. The formula maps
        // an offset (dx, dy) from the pivot to (dy, -dx). The results are only stored in temp_*;
        // Rotate copies them after this returns true.
        if (col == "orange") //Оранжевая фигура S
        {
            //сохранение wtmp:
            temp_x2 = x2;
            temp_y2 = y2;

            temp_x3 = x1;
            temp_y3 = y1;

            //вычисление wtmp:
            temp_x1 = x1 + (x2 - x1) + (y2 - y1);
            temp_y1 = y1 + (x1 - x2) + (y2 - y1);

            temp_x4 = x4 + (x2 - x4) + (y2 - y4);
            temp_y4 = y4 + (x4 - x2) + (y2 - y4);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            // Only the bottom limit is tested for y. A rotation that leaves y negative is not
            // caught here and would fail on the array lookup below.
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        else if (col == "pink") // фигура L розового цвета
        {
            //сохранение wtmp:
            temp_x3 = x3;
            temp_y3 = y3;

            temp_x4 = x2;
            temp_y4 = y2;

            //вычисление wtmp:
            temp_x1 = x1 + (x3 - x1) + (y3 - y1);
            temp_y1 = y1 + (x1 - x3) + (y3 - y1);

            temp_x2 = x2 + (x3 - x2) + (y3 - y2);
            temp_y2 = y2 + (x2 - x3) + (y3 - y2);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        else if (col == "yellow") //Фигура J желтого цвета
        {
            //сохранение wtmp:
            temp_x3 = x3;
            temp_y3 = y3;

            //вычисление wtmp:
            temp_x1 = x1 + (x3 - x1) + (y3 - y1);
            temp_y1 = y1 + (x1 - x3) + (y3 - y1);

            temp_x2 = x2 + (x3 - x2) + (y3 - y2);
            temp_y2 = y2 + (x2 - x3) + (y3 - y2);

            temp_x4 = x4 + (x3 - x4) + (y3 - y4);
            temp_y4 = y4 + (x4 - x3) + (y3 - y4);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        else if (col == "tomato") //Фигура Z фиолетового цвета
        {
            //сохранение wtmp:
            temp_x3 = x3;
            temp_y3 = y3;

            //вычисление wtmp:
            temp_x1 = x1 + (x3 - x1) + (y3 - y1);
            temp_y1 = y1 + (x1 - x3) + (y3 - y1);

            temp_x2 = x2 + (x3 - x2) + (y3 - y2);
            temp_y2 = y2 + (x2 - x3) + (y3 - y2);

            temp_x4 = x4 + (x3 - x4) + (y3 - y4);
            temp_y4 = y4 + (x4 - x3) + (y3 - y4);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        else if (col == "blue") //Фигура S синего цвета
        {
            //сохранение wtmp:
            temp_x3 = x3;
            temp_y3 = y3;

            //вычисление wtmp:
            temp_x1 = x1 + (x3 - x1) + (y3 - y1);
            temp_y1 = y1 + (x1 - x3) + (y3 - y1);

            temp_x2 = x2 + (x3 - x2) + (y3 - y2);
            temp_y2 = y2 + (x2 - x3) + (y3 - y2);

            temp_x4 = x4 + (x3 - x4) + (y3 - y4);
            temp_y4 = y4 + (x4 - x3) + (y3 - y4);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        else if (col == "sandybrown") //Если фигура "холм" песочного цвета
        {
            //сохранение wtmp:
            temp_x3 = x3;
            temp_y3 = y3;

            temp_x1 = x4;
            temp_y1 = y4;

            temp_x2 = x1;
            temp_y2 = y1;

            //вычисление wtmp:
            temp_x4 = x4 + (x3 - x4) + (y3 - y4);
            temp_y4 = y4 + (x4 - x3) + (y3 - y4);

            //Проверка выхода за ваынтарный массив
            if (temp_x1 < 0 || temp_x2 < 0 || temp_x3 < 0 || temp_x4 < 0 ||
                temp_x1 > 9 || temp_x2 > 9 || temp_x3 > 9 || temp_x4 > 9)
            {
                return false; //выход за вариантный массив
            }
            if (temp_y1 > 24 || temp_y2 > 24 || temp_y3 > 24 || temp_y4 > 24)
            {
                return false; //выход за вариантный массив
            }

            if (arr[temp_x1, temp_y1] != null || arr[temp_x2, temp_y2] != null || arr[temp_x3, temp_y3] != null || arr[temp_x4, temp_y4] != null)  //столкновение фигуры с элементом после поворота
            {
                return false;
            }
            // если нигде не случится "выход за предел" - можно поворачивать! - return true
            return true;

        }
        // Colours with no branch, such as green, and any unknown colour, can never rotate.
        return false; //неопознанная фигура

    }

    //=========================================================================


        //Отображение появления фигуры:
    public void Appear()
    {
        // Draws on the shared Graphics from whatever thread calls this; only Renew is marshalled
        // to the UI thread. Green is drawn here although Check_rotate has no green branch.
        if (col == "yellow") // фигура J желтого цвета
        {

            GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_yellow, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_yellow, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_yellow, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        else if (col == "pink") //фигура L розового цвета
        {

            GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_pink, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_pink, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_pink, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        else if (col == "blue") //фигура S синего цвета
        {
            GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_blue, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_blue, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_blue, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        else if (col == "orange") //Фигура S оранжевого цвета
        {

            GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_orange, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_orange, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_orange, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        else if (col == "tomato") //фигура Z фиолетового цвета
        {

            GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_tomato, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_tomato, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_tomato, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        else if (col == "green") //фигура Z зеленого цвета
        {
            GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_green, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_green, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_green, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });

        }
        else if (col == "sandybrown")
        {

            GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.brush_sandybrown, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.brush_sandybrown, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.brush_sandybrown, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка точек контура (Рendering)
            });
        }

        
        //Обработка следующей фигуры для графического вывода
        if (!(GUI.label8.Visible))
        {

            GUI.Invoke((MethodInvoker)delegate
            {
                // The preview panel is cleared before drawing, so the previous piece does not
                // remain visible.
                GUI.g1.Clear(Color.FromArgb(9, 2, 83));
            });

            if (col_next == "yellow") // фигура J желтого цвета
            {
                GUI.g1.FillRectangle(GUI.brush_yellow, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_yellow, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_yellow, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_yellow, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });

            }

            else if (col_next == "pink") //фигура L розового цвета
            {
                GUI.g1.FillRectangle(GUI.brush_pink, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_pink, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_pink, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_pink, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });
            }

            else if (col_next == "blue") //фигура S синего цвета
            {
                GUI.g1.FillRectangle(GUI.brush_blue, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_blue, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_blue, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_blue, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });
            }

            else if (col_next == "orange") //Фигура S оранжевого цвета
            {

                GUI.g1.FillRectangle(GUI.brush_orange, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_orange, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_orange, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_orange, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });
            }

            else if (col_next == "tomato") //фигура Z фиолетового цвета
            {

                GUI.g1.FillRectangle(GUI.brush_tomato, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_tomato, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_tomato, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_tomato, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });
            }

            else if (col_next == "green") //фигура Z зеленого цвета
            {
                GUI.g1.FillRectangle(GUI.brush_green, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_green, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_green, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_green, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });

            }
            else if (col_next == "sandybrown")
            {
                GUI.g1.FillRectangle(GUI.brush_sandybrown, X1_next, Y1_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_sandybrown, X2_next, Y2_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_sandybrown, X3_next, Y3_next, 28, 28);
                GUI.g1.FillRectangle(GUI.brush_sandybrown, X4_next, Y4_next, 28, 28);

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.Renew();// перерисовка точек контура (Рendering)
                });
            }
        }
    }

    //=========================================================================
        //опускание фигуры:
    public void Descent()
    {

        // The timer is stopped for the whole step so that a second Elapsed cannot run Descent
        // while this one is moving or locking the piece. It is turned back on at the end.
        myTimer.Enabled = false; //выключаем таймер, чтобы не сломать фигуру на пути вниз

        if (Check_next_down()) //если фигура может спуститься - спускаем
        {

            // The old cells are painted over with the background before the coordinates change,
            // because X1..Y4 still hold the old pixel positions until coord_transform runs.
            GUI.g.FillRectangle(GUI.background, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.background, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.background, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.background, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка		
            });

            y1 += 1;
            y2 += 1;
            y3 += 1;
            y4 += 1; //допускание фигуры         

            coord_transform();
            Appear(); //перерисовка фигуры на след. координатах

            down_possible = true; //остаться без флага не может...
           
        }
        else // в случае столкновения генерируем след. фигуру
        {
            // Locking writes the colour into arr, so later collision checks and row scans treat
            // these cells as filled. It must happen before Line scans for full rows.
            shape_exist = false; // текущей фигуры больше не существует
            arr[x1, y1] = col; //положить в массив
            arr[x2, y2] = col; //положить в массив
            arr[x3, y3] = col; //положить в массив
            arr[x4, y4] = col; //положить в массив

            // Tells myEvent to call Bundle for the next piece once this handler returns.
            down_possible = false;
            Line(); //Проверка на наличия кратных линий   

        }

        myTimer.Enabled = true;

    }

    //=========================================================================

        //Перемещение фигуры вправо:
    public void Right()
    {
        if (Check_right()) //если фигура может передвинуться - передвигаем
        {
            GUI.g.FillRectangle(GUI.background, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.background, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.background, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.background, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка		
            });

            x1 += 1;
            x2 += 1;
            x3 += 1;
            x4 += 1; //передвигаем фигуру

            coord_transform();
            Appear(); //перерисовка фигуры на след. координатах
        }
    }

    //=========================================================================
        //Перемещение фигуры влево:
    public void Left()
    {
        if (Check_left()) //если фигура может передвинуться - передвигаем
        {

            GUI.g.FillRectangle(GUI.background, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.background, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.background, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.background, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка		
            });

            x1 -= 1;
            x2 -= 1;
            x3 -= 1;
            x4 -= 1; //передвигаем фигуру

            coord_transform();
            Appear(); //перерисовка фигуры на след. координатах
        }

    }

    //=========================================================================

        //Поворот фигуры:
    public void Rotate()
    {

        if (Check_rotate()) //если фигура может повернуться - поворачиваем
        {

            GUI.g.FillRectangle(GUI.background, X1, Y1, 28, 28);
            GUI.g.FillRectangle(GUI.background, X2, Y2, 28, 28);
            GUI.g.FillRectangle(GUI.background, X3, Y3, 28, 28);
            GUI.g.FillRectangle(GUI.background, X4, Y4, 28, 28);

            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.Renew();// перерисовка		
            });

            //уже должны содержать в себе все преобразования x и y
            x1 = temp_x1;
            y1 = temp_y1;
            x2 = temp_x2;
            y2 = temp_y2;
            x3 = temp_x3;
            y3 = temp_y3;
            x4 = temp_x4;
            y4 = temp_y4;

            coord_transform();
            Appear(); //перерисовка фигуры на след. координатах

        }

    }

    //=========================================================================

        //метод, проверяющий наличие заполненных линий
    public void Line()
    {
        bonus = 0;

        // Scans rows bottom-up from 24 down to 1; row 0 is never checked or cleared. When a row is
        // full, yp is incremented after Delete_line so the same row index is checked again,
        // because the row above has just been shifted into it.
        for (yp = 24; yp > 0; yp--) //обход массива по строчно
        {
            for (x_check = 0; x_check < 10; x_check++) //заполнена ли строка (по ЯЧЕЙКАМ)
            {
                if (arr[x_check, yp] == null)
                {
                    break; //есть ли во всех точках линии фигура? Если нет - переходим к след. y 
                }
            }
            if (x_check == 10)
            {
                //В случае нахождения линии, удаляем линию и зачисляем очки:

                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Text = (Int32.Parse(GUI.label4.Text) + 100).ToString();
                });

                // bonus counts rows cleared in this single lock, so Flashing sees 1 for the first
                // row, 2 for the second, and so on. The second, third and fourth rows each earn an
                // extra 100, so four rows give 4*100 + 3*100 = 700.
                bonus++;
                Flashing(); // включение мигания
                
                Delete_line(); //Удаление мигнувшей линии
                
                // Undoes the loop's yp-- so the shifted-down row at this index is tested next;
                // without it two adjacent full rows would leave the upper one uncleared.
                yp++;

                if (GUI.checkBox1.Checked == true)
                {
                    // Each cleared row shortens the fall delay by 0.8 percent when speed-up is on;
                    // e.g. 300 ms becomes 297.6, stored as 297. The double keeps the fraction so
                    // repeated shrinking does not stall on integer truncation. The new interval
                    // takes effect at the next Bundle.
                    delay_value_double *= 0.992;
                    delay_value = (Int32)delay_value_double; //Приведение типов
                }
                
            }
        }
        // Reset after the scan so the next lock starts counting from zero.
        bonus = 0;
    }

    //=========================================================================

        //Мигание фигурами:
    public void Flashing()
    {
        for (int p_x = 0; p_x < 10; p_x++)
        {
            // This reuses X1 and Y1 as scratch space, overwriting the current piece's pixel
            // position. That is harmless only because the piece has already been locked when Line
            // runs.
            X1 = p_x * 30 + 1;
            Y1 = (yp - 2) * 30 + 1;

            GUI.g.FillRectangle(GUI.brush_white, X1, Y1, 28, 28);

        }
        GUI.Invoke((MethodInvoker)delegate
        {
            GUI.Renew();
        });


        // The score label turns red and grows larger for multi-row clears. After a 100 ms pause it
        // goes back to green and a font sized to the screen DPI. The sleep blocks the calling
        // timer thread, not the UI.
        if (bonus == 2)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.ForeColor = Color.Red;
            });
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Text = (Int32.Parse(GUI.label4.Text) + 100).ToString();
            });

        }

        if (bonus == 3)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.ForeColor = Color.Red;
            });
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Text = (Int32.Parse(GUI.label4.Text) + 100).ToString();
            });

            // The font sizes step down as DPI rises, so the label keeps a similar on-screen size
            // at 96, 120 and higher DPI.
            if (GUI.dpiX <= 100)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 38, FontStyle.Bold);
                });
            }

            if (100 < GUI.dpiX & GUI.dpiX <= 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 34, FontStyle.Bold);
                });
            }

            if (GUI.dpiX > 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 29, FontStyle.Bold);
                });
            }
        }

        if (bonus == 4)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.ForeColor = Color.Red;
            });
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Text = (Int32.Parse(GUI.label4.Text) + 100).ToString();
            });

            if (GUI.dpiX <= 100)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 42, FontStyle.Bold);
                });
            }

            if (100 < GUI.dpiX & GUI.dpiX <= 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 34, FontStyle.Bold);
                });
            }

            if (GUI.dpiX > 120)
            {
                GUI.Invoke((MethodInvoker)delegate
                {
                    GUI.label4.Font = new Font("Microsoft Sans Serif", 30, FontStyle.Bold);
                });
            }
        }

        System.Threading.Thread.Sleep(100);
        GUI.Invoke((MethodInvoker)delegate
        {
            GUI.label4.ForeColor = Color.FromArgb(0, 192, 0);
        });

        if (GUI.dpiX <= 100)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Font = new Font("Microsoft Sans Serif", 30, FontStyle.Bold);
            });
        }

        if (100 < GUI.dpiX & GUI.dpiX <= 120)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Font = new Font("Microsoft Sans Serif", 26, FontStyle.Bold);
            });
        }

        if (GUI.dpiX > 120)
        {
            GUI.Invoke((MethodInvoker)delegate
            {
                GUI.label4.Font = new Font("Microsoft Sans Serif", 21, FontStyle.Bold);
            });
        }
    }


        //Удаление линии:
    public void Delete_line()
    {
        // Shifts every row from yp upward down by one, copying row p-1 into row p and repainting
        // that cell. Row 0 is read but never overwritten here, so whatever is in row 0 stays and
        // is duplicated into row 1.
        for (int p = yp; p > 0; p--)
        {
            for (int k = 0; k < 10; k++)
            {
                // Each colour branch must match a colour string that Shape_Generate can return; a
                // colour without a branch would leave the old cell value and paint in place.
                if (arr[k, p - 1] == null)
                {
                    arr[k, p] = null;
                    X1 = k * 30 + 1;
                    // Same mapping as coord_transform: board row p is drawn at (p-2)*30+1, so rows
                    // 0 and 1 land above the visible panel.
                    Y1 = (p - 2) * 30 + 1;

                    GUI.g.FillRectangle(GUI.background, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "yellow")
                {
                    arr[k, p] = "yellow";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;

                    GUI.g.FillRectangle(GUI.brush_yellow, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "pink")
                {
                    arr[k, p] = "pink";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;

                    GUI.g.FillRectangle(GUI.brush_pink, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "blue")
                {
                    arr[k, p] = "blue";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;

                    GUI.g.FillRectangle(GUI.brush_blue, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "orange")
                {
                    arr[k, p] = "orange";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;
                    GUI.g.FillRectangle(GUI.brush_orange, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "tomato")
                {
                    arr[k, p] = "tomato";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;
                    GUI.g.FillRectangle(GUI.brush_tomato, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "green")
                {
                    arr[k, p] = "green";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;
                    GUI.g.FillRectangle(GUI.brush_green, X1, Y1, 28, 28);
                }
                else if (arr[k, p - 1] == "sandybrown")
                {
                    arr[k, p] = "sandybrown";
                    X1 = k * 30 + 1;
                    Y1 = (p - 2) * 30 + 1;
                    GUI.g.FillRectangle(GUI.brush_sandybrown, X1, Y1, 28, 28);
                }
            }
        }

        GUI.Invoke((MethodInvoker)delegate
        {
            GUI.Renew(); //перерисовка
        });

    }
}
}

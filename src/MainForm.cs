/*
 * Runs a snake demo on a tile map of SLTh tiles. New Map builds a floor-filled map, a graphics
 * engine that draws it on the panel, and one food cell. Add Snake pairs each new Snake with a
 * SimplePathFinder at the same list index, and starts the timer. On each tick, every path finder
 * picks its snake's next cell, the form turns the snake toward that cell and moves it, and
 * reaching the food moves the food for all snakes. Dragging with the left mouse button turns cells
 * into walls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TorteriaSoftware.GameFX.TileMap;
using TorteriaSoftware.GameFX.PathFinding;
using SLTh = GameFX_Sample_Program.SLThTile;

namespace GameFX_Sample_Program
{
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Null until New Map succeeds; handlers that touch the map or engine return early while it
        /// is null.
        /// </summary>
        private TileMap<SLTh> map;
        private GraphicsEngine<SLTh> gfxEngine;
        /// <summary>
        /// Parallel to snakeList: entry i steers snake i, so every add or remove must change both
        /// lists at the same index.
        /// </summary>
        private List<SimplePathFinder<SLTh>> pathFinderList;
        private List<Snake> snakeList;
        private Random rnd;
        /// <summary>
        /// The single food cell all snakes chase; every path finder's End is kept equal to it.
        /// </summary>
        private Coordinate food;
        /// <summary>
        /// Tile types the path finders treat as resistance 255. Floor, Food and Porcupine have no
        /// entry.
        /// </summary>
        private Dictionary<SLTh, byte> resistanceDict;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnNewMap = new System.Windows.Forms.ToolStripButton();
            this.txtBoxWidth = new System.Windows.Forms.ToolStripTextBox();
            this.txtBoxHeight = new System.Windows.Forms.ToolStripTextBox();
            this.txtBoxTileSize = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddSnake = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveSnake = new System.Windows.Forms.ToolStripButton();
            this.btnAutoGrow = new System.Windows.Forms.ToolStripButton();
            this.btnShedSkin = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBitmapGfx = new System.Windows.Forms.ToolStripButton();
            this.btnGrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.txtBoxSpeed = new System.Windows.Forms.ToolStripTextBox();
            this.panel = new System.Windows.Forms.Panel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewMap,
            this.txtBoxWidth,
            this.txtBoxHeight,
            this.txtBoxTileSize,
            this.toolStripSeparator1,
            this.btnAddSnake,
            this.btnRemoveSnake,
            this.btnAutoGrow,
            this.btnShedSkin,
            this.toolStripSeparator2,
            this.btnBitmapGfx,
            this.btnGrid,
            this.toolStripSeparator3,
            this.txtBoxSpeed});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(758, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // btnNewMap
            // 
            this.btnNewMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNewMap.Image = ((System.Drawing.Image)(resources.GetObject("btnNewMap.Image")));
            this.btnNewMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewMap.Name = "btnNewMap";
            this.btnNewMap.Size = new System.Drawing.Size(55, 22);
            this.btnNewMap.Text = "New Map";
            this.btnNewMap.Click += new System.EventHandler(this.btnNewMap_Click);
            // 
            // txtBoxWidth
            // 
            this.txtBoxWidth.MaxLength = 3;
            this.txtBoxWidth.Name = "txtBoxWidth";
            this.txtBoxWidth.Size = new System.Drawing.Size(50, 25);
            this.txtBoxWidth.Text = "25";
            this.txtBoxWidth.ToolTipText = "Width";
            // 
            // txtBoxHeight
            // 
            this.txtBoxHeight.MaxLength = 3;
            this.txtBoxHeight.Name = "txtBoxHeight";
            this.txtBoxHeight.Size = new System.Drawing.Size(50, 25);
            this.txtBoxHeight.Text = "25";
            this.txtBoxHeight.ToolTipText = "Height";
            // 
            // txtBoxTileSize
            // 
            this.txtBoxTileSize.MaxLength = 3;
            this.txtBoxTileSize.Name = "txtBoxTileSize";
            this.txtBoxTileSize.Size = new System.Drawing.Size(50, 25);
            this.txtBoxTileSize.Text = "10";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnAddSnake
            // 
            this.btnAddSnake.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAddSnake.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSnake.Image")));
            this.btnAddSnake.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddSnake.Name = "btnAddSnake";
            this.btnAddSnake.Size = new System.Drawing.Size(62, 22);
            this.btnAddSnake.Text = "Add Snake";
            this.btnAddSnake.ToolTipText = "Add Snake";
            this.btnAddSnake.Click += new System.EventHandler(this.btnAddSnake_Click);
            // 
            // btnRemoveSnake
            // 
            this.btnRemoveSnake.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRemoveSnake.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveSnake.Image")));
            this.btnRemoveSnake.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveSnake.Name = "btnRemoveSnake";
            this.btnRemoveSnake.Size = new System.Drawing.Size(82, 22);
            this.btnRemoveSnake.Text = "Remove Snake";
            this.btnRemoveSnake.Click += new System.EventHandler(this.btnRemoveSnake_Click);
            // 
            // btnAutoGrow
            // 
            this.btnAutoGrow.Checked = true;
            this.btnAutoGrow.CheckOnClick = true;
            this.btnAutoGrow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnAutoGrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAutoGrow.Image = ((System.Drawing.Image)(resources.GetObject("btnAutoGrow.Image")));
            this.btnAutoGrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAutoGrow.Name = "btnAutoGrow";
            this.btnAutoGrow.Size = new System.Drawing.Size(62, 22);
            this.btnAutoGrow.Text = "Auto Grow";
            // 
            // btnShedSkin
            // 
            this.btnShedSkin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShedSkin.Image = ((System.Drawing.Image)(resources.GetObject("btnShedSkin.Image")));
            this.btnShedSkin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShedSkin.Name = "btnShedSkin";
            this.btnShedSkin.Size = new System.Drawing.Size(57, 22);
            this.btnShedSkin.Text = "Shed Skin";
            this.btnShedSkin.Click += new System.EventHandler(this.btnShedSkin_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnBitmapGfx
            // 
            this.btnBitmapGfx.CheckOnClick = true;
            this.btnBitmapGfx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnBitmapGfx.Image = ((System.Drawing.Image)(resources.GetObject("btnBitmapGfx.Image")));
            this.btnBitmapGfx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBitmapGfx.Name = "btnBitmapGfx";
            this.btnBitmapGfx.Size = new System.Drawing.Size(105, 22);
            this.btnBitmapGfx.Text = "Bitmapped Graphics";
            this.btnBitmapGfx.CheckedChanged += new System.EventHandler(this.btnBitmapGfx_CheckedChanged);
            // 
            // btnGrid
            // 
            this.btnGrid.CheckOnClick = true;
            this.btnGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnGrid.Image = ((System.Drawing.Image)(resources.GetObject("btnGrid.Image")));
            this.btnGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGrid.Name = "btnGrid";
            this.btnGrid.Size = new System.Drawing.Size(30, 22);
            this.btnGrid.Text = "Grid";
            this.btnGrid.CheckedChanged += new System.EventHandler(this.btnGrid_CheckedChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // txtBoxSpeed
            // 
            this.txtBoxSpeed.MaxLength = 4;
            this.txtBoxSpeed.Name = "txtBoxSpeed";
            this.txtBoxSpeed.Size = new System.Drawing.Size(100, 25);
            this.txtBoxSpeed.Text = "100";
            this.txtBoxSpeed.TextChanged += new System.EventHandler(this.txtBoxSpeed_TextChanged);
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 25);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(758, 447);
            this.panel.TabIndex = 1;
            this.panel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            this.panel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_MouseMove);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 472);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStrip);
            this.Name = "MainForm";
            this.Text = "GameFX Sample Program";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStrip toolStrip;
        private Panel panel;
        private ToolStripButton btnNewMap;
        private ToolStripTextBox txtBoxWidth;
        private ToolStripTextBox txtBoxHeight;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAddSnake;
        private ToolStripButton btnRemoveSnake;
        private ToolStripButton btnAutoGrow;
        private ToolStripButton btnShedSkin;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnBitmapGfx;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripTextBox txtBoxSpeed;
        private Timer timer;
        private ToolStripTextBox txtBoxTileSize;
        private ToolStripButton btnGrid;

        #region Constructors

        /// <summary>
        /// The lists are created here, before any toolbar handler can run, because Remove Snake and
        /// the timer read their Count without a null check.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            snakeList = new List<Snake>();
            pathFinderList = new List<SimplePathFinder<SLTh>>();
            rnd = new Random();
            InitResistanceDictionary();
        }

        #endregion

        /// <summary>
        /// Runs once, so the same dictionary is passed to every path finder on every map. It gives
        /// Wall and each head, body and tail tile 255.
        /// </summary>
        private void InitResistanceDictionary()
        {
            resistanceDict = new Dictionary<SLTh, byte>();

            resistanceDict.Add(SLTh.BodyCornerLL, 255);
            resistanceDict.Add(SLTh.BodyCornerLR, 255);
            resistanceDict.Add(SLTh.BodyCornerUL, 255);
            resistanceDict.Add(SLTh.BodyCornerUR, 255);
            resistanceDict.Add(SLTh.BodyLeftRight, 255);
            resistanceDict.Add(SLTh.BodyUpDown, 255);
            resistanceDict.Add(SLTh.HeadDown, 255);
            resistanceDict.Add(SLTh.HeadLeft, 255);
            resistanceDict.Add(SLTh.HeadRight, 255);
            resistanceDict.Add(SLTh.HeadUp, 255);
            resistanceDict.Add(SLTh.TailDown, 255);
            resistanceDict.Add(SLTh.TailLeft, 255);
            resistanceDict.Add(SLTh.TailRight, 255);
            resistanceDict.Add(SLTh.TailUp, 255);
            resistanceDict.Add(SLTh.Wall, 255);
        }

        #region Toolbar Buttons

        /// <summary>
        /// Replaces the whole game: a new map, a new engine, new food, and no snakes.
        /// </summary>
        private void btnNewMap_Click(object sender, EventArgs e)
        {
            // Empty, non-numeric or out of range text, or a zero width or height, leaves the old map
            // in place.
            ushort width, height;
            byte tileSize;
            if (!ushort.TryParse(txtBoxWidth.Text, out width) || !ushort.TryParse(txtBoxHeight.Text, out height) ||
                !byte.TryParse(txtBoxTileSize.Text, out tileSize) || width == 0 || height == 0)
                return;

            // One tile per cell in a flat array; for example, 25 by 25 gives 625 tiles, all
            // starting as Floor.
            SLTh[] tiles = new SLTh[width * height];

            for (int i = 0; i < tiles.Length; i++)
                tiles[i] = SLTh.Floor;

            map = new TileMap<SLTh>(width, height, tiles);
            // The old snakes and their path finders belong to the old map.
            snakeList.Clear();
            pathFinderList.Clear();

            // The engine draws through a Graphics from panel.CreateGraphics, using the one tile
            // size for both width and height.
            gfxEngine = new GraphicsEngine<SLTh>(map, panel.CreateGraphics(),
                tileSize, tileSize, RenderMode.Tile);

            gfxEngine.IgnoreUnkownTileData = true;
            gfxEngine.DefaultColor = Color.DarkCyan;
            // Both dictionaries are filled on the fresh engine. Image.FromFile throws
            // FileNotFoundException when a bitmap is absent, so making a map needs every bitmap
            // file present.
            InitColorDictionary();
            InitImageDictionary();

            // Random.Next excludes its upper bound, so food can land on any cell.
            food = new Coordinate((ushort)rnd.Next(0, map.Width), (ushort)rnd.Next(0, map.Height));
            // On a fresh map every cell is floor, so this placement never needs the retry loop
            // used in timer_Tick.
            map[food].Value = SLTh.Food;

            gfxEngine.DrawAllTiles();
        }

        /// <summary>
        /// The snake is added before its path finder, so the path finder can read the new snake's
        /// head as its start.
        /// </summary>
        private void btnAddSnake_Click(object sender, EventArgs e)
        {
            if (map == null)
                return;

            // The upper bounds exclude the last column and row; with width 25, X falls in 0 to 23.
            snakeList.Add(new Snake(new Coordinate(
                (ushort)rnd.Next(0, map.Width - 1), (ushort)rnd.Next(0, map.Height - 1)),
                SnakeDirection.Up, false, map));

            // The new path finder starts at the new head and targets the current food. It is
            // appended at the same index as its snake.
            pathFinderList.Add(new SimplePathFinder<SLTh>(map, resistanceDict,
                snakeList[snakeList.Count - 1].HeadCoordinate, food));

            // Nothing in this form turns the timer off again; with no snakes left, later ticks
            // loop over empty lists.
            timer.Enabled = true;
        }

        private void btnRemoveSnake_Click(object sender, EventArgs e)
        {
            if (snakeList.Count == 0)
                return;

            // Removing the last entry from both lists keeps snake i paired with path finder i.
            snakeList.RemoveAt(snakeList.Count - 1);
            pathFinderList.RemoveAt(pathFinderList.Count - 1);
            map.Reset();
        }

        private void btnShedSkin_Click(object sender, EventArgs e)
        {
            foreach (Snake snake in snakeList)
                snake.Shed();
        }

        #endregion

        #region Main Timer Ticking Code

        /// <summary>
        /// Only a positive whole number changes the speed, because Timer.Interval throws
        /// ArgumentOutOfRangeException for values below 1. Text such as "0" or "abc" keeps the old
        /// interval.
        /// </summary>
        private void txtBoxSpeed_TextChanged(object sender, EventArgs e)
        {
            int interval;
            if (int.TryParse(txtBoxSpeed.Text, out interval) && interval > 0)
                timer.Interval = interval;
        }

        /// <summary>
        /// Snakes are handled in list order. Food moved by an earlier snake in this tick is already
        /// the target for the later ones.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < snakeList.Count; i++)
            {
                // A path finder's End always equals food, so this tests whether the snake has
                // reached the food.
                if (snakeList[i].HeadCoordinate == pathFinderList[i].End)
                {
                    // Redraws until the cell is floor; a map with no free floor cell never leaves
                    // this loop.
                    do
                    {
                        food = new Coordinate((ushort)rnd.Next(0, map.Width), (ushort)rnd.Next(0, map.Height));
                    } while (map[food].Value != SLTh.Floor);

                    // Every path finder is retargeted, not just this snake's, because all snakes
                    // share one food cell.
                    foreach (SimplePathFinder<SLTh> pathfinder in pathFinderList)
                        pathfinder.End = food;
                    
                    // The food tile is written only after the loop has found a floor cell, so it
                    // never overwrites a wall or a snake.
                    map[food].Value = SLTh.Food;

                    // Auto Grow starts checked, so by default each meal adds one segment.
                    if (btnAutoGrow.Checked)
                        snakeList[i].Grow(1);
                }

                // When no path is found, the snake reverses and keeps its current heading.
                Coordinate next;

                try
                {
                    next = pathFinderList[i].GetNextMove();
                }
                catch (PathNotFoundException)
                {
                    snakeList[i].Reverse();
                    next = snakeList[i].HeadCoordinate;
                }

                // The move is turned into a heading by comparing cells: head (5,5) to next (5,4)
                // gives Up, and to next (6,5) gives Right. If next equals the head, or differs on
                // both axes, no branch matches and Direction is left as it was.
                if (next.X == snakeList[i].HeadCoordinate.X &&
                    next.Y < snakeList[i].HeadCoordinate.Y)
                {
                    snakeList[i].Direction = SnakeDirection.Up;
                }
                else if (next.X == snakeList[i].HeadCoordinate.X &&
                    next.Y > snakeList[i].HeadCoordinate.Y)
                {
                    snakeList[i].Direction = SnakeDirection.Down;
                }
                else if (next.X > snakeList[i].HeadCoordinate.X &&
                    next.Y == snakeList[i].HeadCoordinate.Y)
                {
                    snakeList[i].Direction = SnakeDirection.Right;
                }
                else if (next.X < snakeList[i].HeadCoordinate.X &&
                    next.Y == snakeList[i].HeadCoordinate.Y)
                {
                    snakeList[i].Direction = SnakeDirection.Left;
                }

                // The snake moves one cell in its Direction.
                snakeList[i].IncrementForward();
                // The path finder's start is updated after the move, so the next search begins
                // from the new head.
                pathFinderList[i].Start = snakeList[i].HeadCoordinate;
            }
        }

        #endregion

        #region Picture Box Events

        /// <summary>
        /// With no engine yet, checking the button does nothing. Later engines are built by New Map
        /// and do not read this button.
        /// </summary>
        private void btnBitmapGfx_CheckedChanged(object sender, EventArgs e)
        {
            if (gfxEngine == null)
                return;

            if (btnBitmapGfx.Checked)
            {
                MessageBox.Show("Bitmaps are required.", "Notice", MessageBoxButtons.OK);
                // The bitmaps were loaded by InitImageDictionary when the map was made.
                gfxEngine.UsePrimitiveGraphics = false;
            }
            else
            {
                gfxEngine.UsePrimitiveGraphics = true;
            }
        }

        private void btnGrid_CheckedChanged(object sender, EventArgs e)
        {
            if (gfxEngine == null)
                return;

            // Checked Grid selects the Default style; unchecked selects Seamless.
            if (btnGrid.Checked)
                gfxEngine.RenderStyle = RenderStyle.Default;
            else
                gfxEngine.RenderStyle = RenderStyle.Seamless;

            // The panel is wiped white before all tiles are redrawn, so nothing drawn in the old
            // style stays visible. The Graphics is disposed right after the clear.
            using (Graphics g = panel.CreateGraphics())
                g.Clear(Color.White);
            gfxEngine.DrawAllTiles();
        }

        /// <summary>
        /// Each repaint redraws the whole map through the engine's own Graphics rather than
        /// e.Graphics.
        /// </summary>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            if (gfxEngine != null)
                gfxEngine.DrawAllTiles();
        }

        /// <summary>
        /// Only moves with the left button held paint walls, so walls are drawn by dragging.
        /// </summary>
        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (map == null)
                    return;

                // Empty, non-numeric, zero or negative tile size text draws no wall.
                int tileSize;
                if (!int.TryParse(txtBoxTileSize.Text, out tileSize) || tileSize <= 0)
                    return;

                // Pixels become cells by integer division; with tile size 10, the point (37,142)
                // maps to cell (3,14).
                int x = e.X / tileSize;
                int y = e.Y / tileSize;

                // Positions past any edge of the board are rejected.
                if (x < 0 || y < 0 || x > map.Width - 1 || y > map.Height - 1)
                    return;

                // A Wall tile has resistance 255, so the path finders treat it the same as a snake
                // tile.
                map[(ushort)x, (ushort)y].Value = SLTh.Wall;
            }
        }

        #endregion

        #region Map Graphics

        /// <summary>
        /// The files are loaded by bare name, so they are looked up relative to the working
        /// directory. Dictionary.Add throws on a duplicate key, so this runs only once per new
        /// engine.
        /// </summary>
        private void InitImageDictionary()
        {
            gfxEngine.ImageDictionary.Add(SLTh.Floor, Image.FromFile("Floor.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.Food, Image.FromFile("Food.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.Porcupine, Image.FromFile("Porcupine.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyCornerLL, Image.FromFile("SnakeBodyCornerLL.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyCornerLR, Image.FromFile("SnakeBodyCornerLR.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyCornerUL, Image.FromFile("SnakeBodyCornerUL.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyCornerUR, Image.FromFile("SnakeBodyCornerUR.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyLeftRight, Image.FromFile("SnakeBodyLeftRight.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.BodyUpDown, Image.FromFile("SnakeBodyUpDown.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.HeadDown, Image.FromFile("SnakeHeadDown.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.HeadLeft, Image.FromFile("SnakeHeadLeft.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.HeadRight, Image.FromFile("SnakeHeadRight.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.HeadUp, Image.FromFile("SnakeHeadUp.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.TailDown, Image.FromFile("SnakeTailDown.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.TailLeft, Image.FromFile("SnakeTailLeft.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.TailRight, Image.FromFile("SnakeTailRight.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.TailUp, Image.FromFile("SnakeTailUP.bmp"));
            gfxEngine.ImageDictionary.Add(SLTh.Wall, Image.FromFile("Wall.bmp"));
        }

        /// <summary>
        /// Wall and Porcupine get no colour entry here.
        /// </summary>
        private void InitColorDictionary()
        {
            gfxEngine.ColorDictionary.Add(SLTh.Floor, Color.Black);
            gfxEngine.ColorDictionary.Add(SLTh.HeadUp, Color.Red);
            gfxEngine.ColorDictionary.Add(SLTh.HeadDown, Color.Moccasin);
            gfxEngine.ColorDictionary.Add(SLTh.HeadLeft, Color.Aqua);
            gfxEngine.ColorDictionary.Add(SLTh.HeadRight, Color.Aquamarine);
            gfxEngine.ColorDictionary.Add(SLTh.TailDown, Color.DarkOrange);
            gfxEngine.ColorDictionary.Add(SLTh.TailUp, Color.DarkOrchid);
            gfxEngine.ColorDictionary.Add(SLTh.TailLeft, Color.DarkRed);
            gfxEngine.ColorDictionary.Add(SLTh.TailRight, Color.DarkSalmon);
            gfxEngine.ColorDictionary.Add(SLTh.BodyUpDown, Color.DarkSeaGreen);
            gfxEngine.ColorDictionary.Add(SLTh.BodyLeftRight, Color.DarkSlateBlue);
            gfxEngine.ColorDictionary.Add(SLTh.BodyCornerLL, Color.DarkSlateGray);
            gfxEngine.ColorDictionary.Add(SLTh.BodyCornerLR, Color.DarkTurquoise);
            gfxEngine.ColorDictionary.Add(SLTh.BodyCornerUL, Color.DarkViolet);
            gfxEngine.ColorDictionary.Add(SLTh.BodyCornerUR, Color.White);
            gfxEngine.ColorDictionary.Add(SLTh.Food, Color.HotPink);
        }

        #endregion
    }
}

/*
 * Drives MainForm through Driver: tool strip items are clicked by name, private fields are read by
 * reflection, and each tick goes straight into the timer handler rather than waiting on the real
 * timer. Each test makes and disposes its own form. Tests that need snakes on a map start from
 * Driver.WithSnakes, so the food is not under a snake at the start. Cells flattens a map so that
 * whole boards can be compared with one assertion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorteriaSoftware.GameFX.PathFinding;
using TorteriaSoftware.GameFX.TileMap;
using Xunit;

namespace GameFX_Sample_Program.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Reads row by row with x changing fastest, so index i is cell (i % Width, i / Width), the
        /// same layout the TileMap constructor takes; two arrays from this compare element by
        /// element.
        /// </summary>
        static SLThTile[] Cells(TileMap<SLThTile> map)
        {
            return (from y in Enumerable.Range(0, map.Height)
                    from x in Enumerable.Range(0, map.Width)
                    select map[(ushort)x, (ushort)y].Value).ToArray();
        }

        [Fact]
        public void NewMapMakesAFloorMapOfTheBoxesSizeWithOneFood()
        {
            using (Driver d = new Driver())
            {
                // A map with a snake comes first, so the second New Map can be checked for
                // dropping the snake and its path finder.
                d.NewMap("12", "12", "10");
                d.Click("btnAddSnake");
                d.NewMap("30", "20", "12");

                // The snake and its path finder went with the old map.
                Assert.Empty(d.Field<List<Snake>>("snakeList"));
                Assert.Empty(d.Field<List<SimplePathFinder<SLThTile>>>("pathFinderList"));
                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                // An empty width and a width of 0 are each expected to be refused; Assert.Same
                // checks that the map object itself was kept, not just its size.
                d.NewMap("", "20", "12");
                d.NewMap("0", "20", "12");
                Assert.Same(map, d.Field<TileMap<SLThTile>>("map"));
                Assert.Equal(30, map.Width);
                Assert.Equal(20, map.Height);
                SLThTile[] cells = Cells(map);
                // 30 by 20 is 600 cells: one food and 599 floor, so New Map is expected to place
                // no walls or other tiles.
                Assert.Equal(1, cells.Count(v => v == SLThTile.Food));
                Assert.Equal(599, cells.Count(v => v == SLThTile.Floor));

                // Food can land on any cell, the last row and column too.
                HashSet<Coordinate> foods = new HashSet<Coordinate>();
                // Sixty new 2 by 2 maps; the set gathers the distinct food cells, which must cover
                // all four by then.
                for (int i = 0; i < 60; i++)
                {
                    d.NewMap("2", "2", "12");
                    foods.Add(d.Field<Coordinate>("food"));
                }
                Assert.Equal(4, foods.Count);
            }
        }

        [Fact]
        public void AddSnakeBeforeNewMapDoesNothing()
        {
            using (Driver d = new Driver())
            {
                // With no map yet, Add Snake is expected to leave the list empty and the timer
                // stopped.
                d.Click("btnAddSnake");

                Assert.Empty(d.Field<List<Snake>>("snakeList"));
                Assert.False(d.Field<Timer>("timer").Enabled);
            }
        }

        [Fact]
        public void AddedSnakesReachTheFoodAgainAndAgain()
        {
            using (Driver d = Driver.WithSnakes("15", 3))
            {
                List<Snake> snakes = d.Field<List<Snake>>("snakeList");
                List<SimplePathFinder<SLThTile>> pathFinders = d.Field<List<SimplePathFinder<SLThTile>>>("pathFinderList");
                Assert.Equal(3, snakes.Count);
                Assert.Equal(3, pathFinders.Count);
                Assert.True(d.Field<Timer>("timer").Enabled);
                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                // Growing snakes can wall the food in, so these keep their length.
                d.Click("btnAutoGrow");

                // Meals per snake, by list index; the loop ends once every snake has eaten twice,
                // or after 3000 ticks.
                int[] meals = new int[3];
                for (int tick = 0; tick < 3000 && meals.Min() < 2; tick++)
                {
                    // A meal is counted when a head sits on the food before the tick, since that
                    // tick is expected to move the food.
                    Coordinate food = d.Field<Coordinate>("food");
                    for (int i = 0; i < 3; i++)
                        if (snakes[i].HeadCoordinate == food)
                            meals[i]++;
                    d.Tick();
                    food = d.Field<Coordinate>("food");
                    // After each tick the food cell must either show Food or lie under a snake's
                    // head.
                    Assert.True(map[food].Value == SLThTile.Food || snakes.Any(s => s.HeadCoordinate == food));
                    // Every path finder's End must follow the food after each tick, or its snake
                    // would keep heading for the old cell.
                    Assert.All(pathFinders, p => Assert.Equal(food, p.End));
                }
                Assert.True(meals.Min() >= 2, "meals: " + string.Join(", ", meals));
            }
        }

        /// <summary>Ticks until the food has moved this many times.</summary>
        static void Eat(Driver d, int meals)
        {
            // A meal is counted whenever the food field changes across one tick; the 1000-tick cap
            // turns a stuck snake into a failed assertion instead of an endless loop.
            for (int tick = 0; meals > 0; tick++)
            {
                Assert.True(tick < 1000, "the snake did not reach the food");
                Coordinate food = d.Field<Coordinate>("food");
                d.Tick();
                if (d.Field<Coordinate>("food") != food)
                    meals--;
            }
        }

        [Fact]
        public void AutoGrowGrowsASnakeOneUnitAMealOnlyWhileChecked()
        {
            using (Driver d = Driver.WithSnakes("12", 1))
            {
                Snake snake = d.Field<List<Snake>>("snakeList")[0];

                // A snake starts with 2 units, so 4 after two meals means auto grow is on by
                // default and adds one unit per meal.
                Eat(d, 2);
                Assert.Equal(4, Driver.Units(snake));

                // This click turns auto grow off, so two more meals must leave the snake at 4.
                d.Click("btnAutoGrow");
                Eat(d, 2);
                Assert.Equal(4, Driver.Units(snake));
            }
        }

        [Fact]
        public void RemoveSnakeTakesTheNewestSnakeOffAndResetsTheMap()
        {
            using (Driver d = new Driver())
            {
                // Remove Snake with no map and no snakes is clicked only to show that it is
                // harmless.
                d.Click("btnRemoveSnake");
                d.NewMap("12", "12", "10");
                d.Click("btnAddSnake");
                d.Click("btnAddSnake");
                List<Snake> snakes = d.Field<List<Snake>>("snakeList");
                Snake first = snakes[0];
                // One tick lets both snakes move on the map before the newest is removed.
                d.Tick();

                d.Click("btnRemoveSnake");

                // The list read before the click is checked, so the newest snake must have been
                // taken out of that same list.
                Assert.Equal(new[] { first }, snakes);
                Assert.Single(d.Field<List<SimplePathFinder<SLThTile>>>("pathFinderList"));
                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                // After removal every cell is floor, the food included, so the whole map went back
                // to its starting values.
                Assert.All(Cells(map), v => Assert.Equal(SLThTile.Floor, v));
                d.Tick();
                // The next tick puts the remaining snake back onto the map.
                Assert.NotEqual(SLThTile.Floor, map[first.HeadCoordinate].Value);
            }
        }

        [Fact]
        public void ShedSkinCutsSnakesToTwoUnitsAndLeavesSkinsTheyGoRound()
        {
            using (Driver d = Driver.WithSnakes("15", 1))
            {
                Snake snake = d.Field<List<Snake>>("snakeList")[0];
                // Four meals with auto grow on take the snake from 2 to 6 units, leaving 4 units
                // to shed, as checked below.
                Eat(d, 4);
                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                SLThTile[] before = Cells(map);

                d.Click("btnShedSkin");

                Assert.Equal(2, Driver.Units(snake));
                // Shedding alone changes no cell: the skin stays exactly where the body lay.
                Assert.Equal(before, Cells(map));
                for (int tick = 0; tick < 60; tick++)
                    d.Tick();
                // Skin cells that the snake stepped on would now hold other snake pieces or floor.
                SLThTile[] after = Cells(map);
                // Counts cells that held a snake piece before shedding and still hold the same
                // value; a cell the snake moved across would have changed.
                int skin = Enumerable.Range(0, before.Length).Count(i => before[i] != SLThTile.Floor && before[i] != SLThTile.Food && before[i] == after[i]);
                Assert.True(skin >= 4, "the skin is gone: " + skin);
            }
        }
    
        [Fact]
        public void BitmappedGraphicsShowsTheNoticeThenDrawsFromTheBitmapsUntilUnchecked()
        {
            using (Driver d = new Driver())
            {
                List<string> notices = new List<string>();
                // Every 100 ms, any open form other than the main one is recorded by its title and
                // closed, so no window opened by a click is left open.
                Timer closer = new Timer { Interval = 100 };
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != d.Form).ToList())
                    {
                        notices.Add(form.Text);
                        form.Close();
                    }
                };
                closer.Start();
                // Before New Map there is nothing to draw.
                d.Click("btnBitmapGfx");
                d.Click("btnBitmapGfx");
                d.NewMap("10", "10", "10");
                GraphicsEngine<SLThTile> engine = d.Field<GraphicsEngine<SLThTile>>("gfxEngine");
                Assert.Equal(18, engine.ImageDictionary.Count);

                d.Click("btnBitmapGfx");
                closer.Dispose();
                // Exactly one notice over the three clicks, so the clicks made before New Map
                // showed none.
                Assert.Equal(new[] { "Notice" }, notices);
                Assert.False(engine.UsePrimitiveGraphics);

                d.Click("btnBitmapGfx");
                Assert.True(engine.UsePrimitiveGraphics);
            }
        }

        [Fact]
        public void GridSwitchesTheRenderStyleBothWays()
        {
            using (Driver d = new Driver())
            {
                // Before New Map there is nothing to draw.
                d.Click("btnGrid");
                d.Click("btnGrid");
                d.NewMap("10", "10", "10");
                GraphicsEngine<SLThTile> engine = d.Field<GraphicsEngine<SLThTile>>("gfxEngine");

                // Default leaves grid lines between tiles; a second click goes back to Seamless.
                d.Click("btnGrid");
                Assert.Equal(RenderStyle.Default, engine.RenderStyle);
                d.Click("btnGrid");
                Assert.Equal(RenderStyle.Seamless, engine.RenderStyle);
            }
        }

        [Fact]
        public void PaintRedrawsTheBoard()
        {
            using (Driver d = new Driver())
            {
                // The form must be on screen, or there is no panel area to paint and copy from.
                d.Form.Show();
                d.NewMap("10", "10", "10");
                Panel panel = d.Field<Panel>("panel");
                // Whitens the panel directly, bypassing the engine, so only a repaint can bring
                // the tiles back.
                using (Graphics g = panel.CreateGraphics())
                    g.Clear(Color.White);

                // Control.Refresh invalidates and repaints at once, so the Paint handler has run
                // before the screen is read.
                panel.Refresh();

                using (Bitmap shot = new Bitmap(1, 1))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(panel.PointToScreen(new Point(55, 55)), Point.Empty, shot.Size);
                    Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                }
            }
        }

        [Fact]
        public void SpeedSetsTheTimerIntervalFromAPositiveNumberOnly()
        {
            using (Driver d = new Driver())
            {
                d.Item("txtBoxSpeed").Text = "250";
                Assert.Equal(250, d.Field<Timer>("timer").Interval);

                // Neither a non-number nor 0 may change the interval, so it stays at 250.
                d.Item("txtBoxSpeed").Text = "fast";
                d.Item("txtBoxSpeed").Text = "0";
                Assert.Equal(250, d.Field<Timer>("timer").Interval);
            }
        }

        [Fact]
        public void DraggingWithTheLeftButtonDrawsWallsOnTheBoardOnly()
        {
            using (Driver d = new Driver())
            {
                d.NewMap("10", "10", "10");
                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                Panel panel = d.Field<Panel>("panel");
                // OnMouseMove is protected on Control, so reflection raises the panel's MouseMove
                // without real mouse input.
                MethodInfo onMouseMove = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
                Action<MouseButtons, int, int> move = (button, x, y) => onMouseMove.Invoke(panel, new object[] { new MouseEventArgs(button, 0, x, y, 0) });
                SLThTile[] before = Cells(map);

                // A move with no button, and left-button moves left of or above the board, must
                // leave every cell as it was.
                move(MouseButtons.None, 57, 23);
                move(MouseButtons.Left, -15, 23);
                move(MouseButtons.Left, 57, -15);
                Assert.Equal(before, Cells(map));

                // With 10-pixel tiles, point (57, 23) falls in tile (5, 2), because 57 / 10 = 5
                // and 23 / 10 = 2.
                move(MouseButtons.Left, 57, 23);
                Assert.Equal(SLThTile.Wall, map[5, 2].Value);
                // Exactly one cell differs, so a single move draws a single wall.
                Assert.Equal(before.Length - 1, Cells(map).Zip(before, (a, b) => a == b).Count(same => same));
            }
        }
    }
}

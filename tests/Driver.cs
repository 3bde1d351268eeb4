using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using TorteriaSoftware.GameFX.TileMap;
using Xunit;

// The window's jobs share one UI thread's worth of state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameFX_Sample_Program.Tests
{
    /// <summary>
    /// Drives a MainForm as Program makes it: its tool strip's items by Name, its private state
    /// and timer handler by reflection.
    /// </summary>
    sealed class Driver : IDisposable
    {
        public readonly MainForm Form = new MainForm();

        /// <summary>
        /// New Map of size by size tiles, then this many snakes; made again while a snake starts on
        /// the food, as one whose tail covers it keeps every path finder from reaching it.
        /// </summary>
        public static Driver WithSnakes(string size, int snakes)
        {
            while (true)
            {
                Driver d = new Driver();
                d.NewMap(size, size, "10");
                for (int i = 0; i < snakes; i++)
                    d.Click("btnAddSnake");
                if (d.Field<TileMap<SLThTile>>("map")[d.Field<Coordinate>("food")].Value == SLThTile.Food)
                    return d;
                d.Dispose();
            }
        }

        public ToolStripItem Item(string name)
        {
            return ((ToolStrip)Form.Controls["toolStrip"]).Items[name];
        }

        public void Click(string name)
        {
            Item(name).PerformClick();
        }

        public void NewMap(string width, string height, string tileSize)
        {
            Item("txtBoxWidth").Text = width;
            Item("txtBoxHeight").Text = height;
            Item("txtBoxTileSize").Text = tileSize;
            Click("btnNewMap");
        }

        public T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>One tick of the form's timer, through its own handler.</summary>
        public void Tick()
        {
            typeof(MainForm).GetMethod("timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>How many units a snake has, the head and tail included.</summary>
        public static int Units(Snake snake)
        {
            return ((ICollection)typeof(Snake).GetField("_snake", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(snake)).Count;
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}

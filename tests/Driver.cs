using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The window's jobs share one UI thread's worth of state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameFX_Sample_Program.Tests
{
    /// <summary>
    /// Drives a MainForm as Program makes it: its tool strip's items by Name, its private state
    /// and handlers by reflection.
    /// </summary>
    sealed class Driver : IDisposable
    {
        public readonly MainForm Form = new MainForm();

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

        public void Call(string handler, EventArgs e)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, e });
        }

        public void Tick()
        {
            Call("timer_Tick", EventArgs.Empty);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}

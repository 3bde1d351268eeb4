// Stand-in for the missing tile-map library: a small working replacement written from its
// callers in src/, not the library itself.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TorteriaSoftware.GameFX.TileMap
{
    public enum RenderMode { Tile }

    /// <summary>
    /// Default leaves a one-pixel line at each tile's right and bottom undrawn, so the background
    /// shows as a grid; Seamless fills whole tiles.
    /// </summary>
    public enum RenderStyle { Default, Seamless }

    /// <summary>
    /// Draws a tile map on a Graphics, each tile filled with its colour or stretched from its
    /// image; it redraws the map whenever the map is committed.
    /// </summary>
    public class GraphicsEngine<T>
    {
        private readonly TileMap<T> _map;
        private readonly Graphics _graphics;
        private readonly byte _tileWidth;
        private readonly byte _tileHeight;

        public GraphicsEngine(TileMap<T> map, Graphics g, byte tileWidth, byte tileHeight, RenderMode mode)
        {
            _map = map;
            _graphics = g;
            _tileWidth = tileWidth;
            _tileHeight = tileHeight;
            ColorDictionary = new Dictionary<T, Color>();
            ImageDictionary = new Dictionary<T, Image>();
            UsePrimitiveGraphics = true;
            RenderStyle = RenderStyle.Seamless;
            _map.Committed += delegate { DrawAllTiles(); };
        }

        public Dictionary<T, Color> ColorDictionary { get; private set; }
        public Dictionary<T, Image> ImageDictionary { get; private set; }
        /// <summary>True fills tiles with their colours, false draws their images.</summary>
        public bool UsePrimitiveGraphics { get; set; }
        /// <summary>Fills a tile whose value has no entry in the dictionary in use.</summary>
        public Color DefaultColor { get; set; }
        /// <summary>True skips a tile whose value is not a named member of T; false throws.</summary>
        public bool IgnoreUnkownTileData { get; set; }
        public RenderStyle RenderStyle { get; set; }

        public void DrawAllTiles()
        {
            for (ushort y = 0; y < _map.Height; y++)
                for (ushort x = 0; x < _map.Width; x++)
                    DrawTile(x, y, _map[x, y].Value);
        }

        private void DrawTile(ushort x, ushort y, T value)
        {
            if (typeof(T).IsEnum && !Enum.IsDefined(typeof(T), value))
            {
                if (IgnoreUnkownTileData)
                    return;
                throw new InvalidOperationException("Tile " + x + "," + y + " holds unknown data: " + value + ".");
            }

            int gap = RenderStyle == RenderStyle.Default ? 1 : 0;
            Rectangle rect = new Rectangle(x * _tileWidth, y * _tileHeight, _tileWidth - gap, _tileHeight - gap);
            Image image;
            Color color;
            if (!UsePrimitiveGraphics && ImageDictionary.TryGetValue(value, out image))
            {
                _graphics.DrawImage(image, rect);
                return;
            }
            if (!UsePrimitiveGraphics || !ColorDictionary.TryGetValue(value, out color))
                color = DefaultColor;
            using (SolidBrush brush = new SolidBrush(color))
                _graphics.FillRectangle(brush, rect);
        }
    }
}

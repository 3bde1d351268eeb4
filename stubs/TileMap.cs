// Stand-in for the missing tile-map library: a small working replacement written from its
// callers in src/, not the library itself.
using System;

namespace TorteriaSoftware.GameFX.TileMap
{
    /// <summary>
    /// A width by height grid of tiles. Changes reach the screen when they are committed: every
    /// graphics engine made for the map redraws it then.
    /// </summary>
    public class TileMap<T>
    {
        private readonly ushort _width;
        private readonly ushort _height;
        private readonly T[] _startValues;
        private readonly Tile<T>[] _tiles;

        internal event EventHandler Committed;

        /// <param name="tiles">The tiles' values row by row, width times height of them.</param>
        public TileMap(ushort width, ushort height, T[] tiles)
        {
            _width = width;
            _height = height;
            _startValues = (T[])tiles.Clone();
            _tiles = new Tile<T>[tiles.Length];
            for (int i = 0; i < tiles.Length; i++)
                _tiles[i] = new Tile<T>((ushort)(i % width), (ushort)(i / width), tiles[i]);
        }

        public ushort Width { get { return _width; } }
        public ushort Height { get { return _height; } }

        public Tile<T> this[Coordinate c]
        {
            get { return this[c.X, c.Y]; }
        }

        public Tile<T> this[ushort x, ushort y]
        {
            get
            {
                if (x >= _width || y >= _height)
                    throw new ArgumentOutOfRangeException("x, y", "The coordinate lies outside the map.");
                return _tiles[y * _width + x];
            }
        }

        public void Commit()
        {
            EventHandler handler = Committed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts every tile back to the value the map was made with, and redraws it.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < _tiles.Length; i++)
                _tiles[i].Value = _startValues[i];
            Commit();
        }
    }
}

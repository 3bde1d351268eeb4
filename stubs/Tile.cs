// Stand-in for the missing tile-map library: a small working replacement written from its
// callers in src/, not the library itself.
using System;

namespace TorteriaSoftware.GameFX.TileMap
{
    /// <summary>
    /// One cell of a tile map: where it is and what it holds.
    /// </summary>
    public class Tile<T> : ICloneable
    {
        private readonly Coordinate _coordinate;

        public Tile(Coordinate c, T value)
        {
            _coordinate = c;
            Value = value;
        }

        public Tile(ushort x, ushort y, T value)
            : this(new Coordinate(x, y), value)
        {
        }

        public ushort X { get { return _coordinate.X; } }
        public ushort Y { get { return _coordinate.Y; } }
        public T Value { get; set; }

        public Coordinate GetCoordinate()
        {
            return _coordinate;
        }

        public object Clone()
        {
            return new Tile<T>(_coordinate, Value);
        }
    }
}

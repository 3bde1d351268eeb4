// Stand-in for the missing tile-map library: a small working replacement written from its
// callers in src/, not the library itself.
using System;

namespace TorteriaSoftware.GameFX.TileMap
{
    /// <summary>
    /// A cell position on a tile map; two coordinates with the same X and Y are equal.
    /// </summary>
    public struct Coordinate : IEquatable<Coordinate>
    {
        private readonly ushort _x;
        private readonly ushort _y;

        public Coordinate(ushort x, ushort y)
        {
            _x = x;
            _y = y;
        }

        public ushort X { get { return _x; } }
        public ushort Y { get { return _y; } }

        public bool Equals(Coordinate other)
        {
            return _x == other._x && _y == other._y;
        }

        public override bool Equals(object obj)
        {
            return obj is Coordinate && Equals((Coordinate)obj);
        }

        public override int GetHashCode()
        {
            return (_x << 16) | _y;
        }

        public static bool operator ==(Coordinate a, Coordinate b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Coordinate a, Coordinate b)
        {
            return !a.Equals(b);
        }
    }
}

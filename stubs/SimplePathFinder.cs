// Stand-in for the missing tile-map library: a small working replacement written from its
// callers in src/, not the library itself.
using System;
using System.Collections.Generic;
using TorteriaSoftware.GameFX.TileMap;

namespace TorteriaSoftware.GameFX.PathFinding
{
    public class PathNotFoundException : Exception
    {
        public PathNotFoundException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Finds the first step of a cheapest path from Start to End on a tile map. Stepping onto a
    /// tile costs 1 plus its resistance (0 for values not listed); a tile of resistance 255 is
    /// never entered.
    /// </summary>
    public class SimplePathFinder<T>
    {
        private readonly TileMap<T> _map;
        private readonly Dictionary<T, byte> _resistance;

        public SimplePathFinder(TileMap<T> map, Dictionary<T, byte> resistance, Coordinate start, Coordinate end)
        {
            _map = map;
            _resistance = resistance;
            Start = start;
            End = end;
        }

        public Coordinate Start { get; set; }
        public Coordinate End { get; set; }

        /// <summary>
        /// Returns the neighbour of Start that a cheapest path to End goes through, on the map as
        /// it is now; Start itself when Start is End.
        /// </summary>
        /// <exception cref="PathNotFoundException">No path leads from Start to End.</exception>
        public Coordinate GetNextMove()
        {
            if (Start == End)
                return Start;

            int width = _map.Width;
            int count = width * _map.Height;
            int start = Start.Y * width + Start.X;
            int end = End.Y * width + End.X;
            long[] cost = new long[count];
            int[] firstStep = new int[count];
            for (int i = 0; i < count; i++)
                cost[i] = long.MaxValue;
            cost[start] = 0;

            // Each entry is a cost times the cell count plus a cell, so the set is ordered by cost.
            SortedSet<long> open = new SortedSet<long>();
            open.Add(start);
            while (open.Count > 0)
            {
                long entry = open.Min;
                open.Remove(entry);
                int cell = (int)(entry % count);
                if (cell == end)
                    return new Coordinate((ushort)(firstStep[cell] % width), (ushort)(firstStep[cell] / width));

                int x = cell % width, y = cell / width;
                // Up, right, down, left.
                int[] neighbours = {
                    y > 0 ? cell - width : -1,
                    x < width - 1 ? cell + 1 : -1,
                    y < _map.Height - 1 ? cell + width : -1,
                    x > 0 ? cell - 1 : -1 };
                foreach (int next in neighbours)
                {
                    if (next < 0)
                        continue;
                    byte resistance;
                    if (!_resistance.TryGetValue(_map[(ushort)(next % width), (ushort)(next / width)].Value, out resistance))
                        resistance = 0;
                    if (resistance == 255)
                        continue;
                    long nextCost = cost[cell] + 1 + resistance;
                    if (nextCost >= cost[next])
                        continue;
                    if (cost[next] != long.MaxValue)
                        open.Remove(cost[next] * count + next);
                    cost[next] = nextCost;
                    firstStep[next] = cell == start ? next : firstStep[cell];
                    open.Add(nextCost * count + next);
                }
            }
            throw new PathNotFoundException("No path leads from " + Start.X + "," + Start.Y + " to " + End.X + "," + End.Y + ".");
        }
    }
}

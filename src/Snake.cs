/*
 * Models a snake game piece as a linked list of tiles, head first and tail last, drawn onto a tile
 * map of SLThTile values. Once a home map is set, each IncrementForward call looks at the cell
 * ahead, raises the Collision event for blocking or special tiles, and then either moves or stays
 * put before committing the map. _underSnake holds the map value each occupied cell had before the
 * snake covered it, and that value is written back when the tail leaves the cell. Grow, Shed and
 * Reverse change the list and the counters between moves, while _currDir and _prevDir together
 * pick the body tile left behind the head.
 */
using System;
using System.Collections.Generic;
using TorteriaSoftware.GameFX.TileMap;

namespace GameFX_Sample_Program
{
    /// <summary>
    /// Head values 1 to 4 follow SnakeDirection order, and each tail value is its head value plus
    /// ten. Only values from 35 up (Floor, Food, Porcupine) let a normal snake move onto a cell.
    /// </summary>
    enum SLThTile : byte
    {
        Floor = 100,
        Wall = 0,
        HeadUp = 1,
        HeadRight = 2,
        HeadDown = 3,
        HeadLeft = 4,
        BodyCornerUL = 5,
        BodyCornerUR = 6,
        BodyCornerLR = 7,
        BodyCornerLL = 8,
        BodyUpDown = 9,
        BodyLeftRight = 10,
        TailUp = 11,
        TailRight = 12,
        TailDown = 13,
        TailLeft = 14,
        Food = 101,
        Porcupine = 102
    }

    public enum SnakeDirection : byte
    {
        Up = 1,
        Right = 2,
        Down = 3,
        Left = 4
    }

    class Snake : ICloneable
    {
        public event EventHandler<SnakeEventArgs> Collision;

        /// <summary>
        /// IsTail is true when the coordinate appears at most once in the list. Result is the
        /// matching tile nearest the head, a clone of it when the coordinate repeats, or null when
        /// nothing matches.
        /// </summary>
        struct SnakeListSearchResult
        {
            public Tile<SLThTile> Result;
            public bool IsTail;
        }

        /// <summary>
        /// Counts the units currently in the list. It starts at 2 and rises by one on each move
        /// taken while growth is pending.
        /// </summary>
        ushort _length;
        /// <summary>
        /// Pending growth. Each move that finds this above zero keeps the tail in place and
        /// decrements it.
        /// </summary>
        ushort _unitsToAdd;
        bool _ghost;

        TileMap<SLThTile> _homeMap;
        LinkedList<Tile<SLThTile>> _snake;
        /// <summary>
        /// Keyed by coordinate. It keeps the first value seen under the snake at each cell, so
        /// later overwrites by the snake itself are not saved.
        /// </summary>
        Dictionary<Coordinate, SLThTile> _underSnake;

        SnakeDirection _currDir;
        /// <summary>
        /// The direction of the last move actually made. Comparing it with _currDir tells a
        /// straight body piece from a corner.
        /// </summary>
        SnakeDirection _prevDir;

        /// <summary>
        /// IncrementForward raises this before it changes any cell, so handlers still see the
        /// target cell's old value.
        /// </summary>
        protected virtual void OnColision(object sender, SnakeEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<SnakeEventArgs> handler = Collision;
            if (handler != null)
                handler(sender, e);
        }

        private Snake()
        {
            _snake = new LinkedList<Tile<SLThTile>>();
            _underSnake = new Dictionary<Coordinate, SLThTile>();
        }

        /// <summary>
        /// The tail starts one cell behind the head, against the direction of travel. For example,
        /// facing Right from (5,3) puts TailLeft at (4,3). The map is not touched until Map is set.
        /// </summary>
        public Snake(Coordinate c, SnakeDirection d)
            :this()
        {
            // SnakeDirection values 1 to 4 match the Head tile values, so the direction cast
            // straight to a head tile.
            _snake.AddFirst(new Tile<SLThTile>(c, (SLThTile)d));
            _prevDir = _currDir = d;
            _length = 2;
            switch (d)
            {
                case SnakeDirection.Up:
                    _snake.AddLast(new Tile<SLThTile>(c.X, (ushort)(c.Y + 1), SLThTile.TailDown));
                    break;
                case SnakeDirection.Right:
                    _snake.AddLast(new Tile<SLThTile>((ushort)(c.X - 1), c.Y, SLThTile.TailLeft));
                    break;
                case SnakeDirection.Down:
                    _snake.AddLast(new Tile<SLThTile>(c.X, (ushort)(c.Y - 1), SLThTile.TailUp));
                    break;
                case SnakeDirection.Left:
                    _snake.AddLast(new Tile<SLThTile>((ushort)(c.X + 1), c.Y, SLThTile.TailRight));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("SnakeDirection d of Snake(Coordinate c, SnakeDirection d) constructor");
            }
        }

        public Snake(Coordinate c, SnakeDirection d, bool isGhost)
            : this(c, d)
        {
            _ghost = isGhost;
        }

        public Snake(Coordinate c, SnakeDirection d, bool isGhost, TileMap<SLThTile> homeMap)
            : this(c, d, isGhost)
        {
            Map = homeMap;
        }

        public SnakeDirection Direction
        {
            get { return _currDir; }
            set
            {
                // Enum.IsDefined rejects values such as 0 or 5. _prevDir is left alone, so a turn
                // only shows as a corner on the next move.
                if (Enum.IsDefined(typeof(SnakeDirection), value))
                {
                    _currDir = value;
                    return;
                }
                throw new ArgumentOutOfRangeException("value", "The SnakeDirection enum is set to an invalid value.");
            }
        }

        public TileMap<SLThTile> Map
        {
            get { return _homeMap; }
            set
            {
                // The map can be assigned only once. Assigning it draws the head and tail and
                // saves the cells they cover into _underSnake through SetSnakeCell.
                if (_homeMap != null) throw new InvalidOperationException("A Snake cannot change its home map once set.");
                _homeMap = value;
                Tile<SLThTile> head = _homeMap[_snake.First.Value.GetCoordinate()];
                Tile<SLThTile> tail = _homeMap[_snake.Last.Value.GetCoordinate()];
                SetSnakeCell(head, (SLThTile)_currDir);
                SetSnakeCell(tail, CalcTailDirection());
                _homeMap.Commit();
            }
        }

        public bool Ghost
        {
            get { return _ghost; }
            set { _ghost = value; }
        }

        public Coordinate HeadCoordinate
        {
            get { return _snake.First.Value.GetCoordinate(); }
        }

        /// <summary>
        /// Returns the length of the <see cref="Snake"/>, not including units yet to be added.
        /// </summary>
        public ushort Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Increments the <see cref="Snake"/> in the direction of the specified <see cref="SnakeDirection"/>.
        /// </summary>
        public void IncrementForward()
        {
            // Tile lookups below need the map, so a map must have been set before the first move.
            if (_homeMap == null) throw new InvalidOperationException("The snake can't be incremented forward on a map if it's home map is not set.");
            Tile<SLThTile> previous = _homeMap[_snake.First.Value.GetCoordinate()];
            Tile<SLThTile> next = GetNextCell(previous);
            // A null cell means the head is on the map edge and facing off it. Nothing changes,
            // and nothing is committed.
            if (next == null) return;
            // True when the target coordinate already holds part of the snake. It silences the
            // Collision event and still lets the move go ahead.
            bool eating = IsSelf(next.GetCoordinate());
            // Worked out here, before _prevDir is overwritten, so the turn from the last move to
            // this one sets the body shape.
            SLThTile firstBody = CalcCellBeforeHead();

            // Tile values 0 to 34 count as obstacles and 35 or more as passable, so Floor (100)
            // passes while Food and Porcupine must be named to raise a collision. A new tile value
            // lands on one side of this split by its number alone.
            if ((byte)next.Value <= 34 || next.Value == SLThTile.Food || next.Value == SLThTile.Porcupine)
                if (!eating)
                    OnColision(this, new SnakeEventArgs(next.Value, next.GetCoordinate()));

            // Food and Porcupine raise the event and are still entered. Walls and snake tiles stop
            // the move unless the snake is a ghost or is running into itself.
            if ((byte)next.Value >= 35 || _ghost || eating)
            {
                // The list keeps its own copy of the tile, and the map cell is then updated
                // separately through SetSnakeCell.
                Tile<SLThTile> newPiece = (Tile<SLThTile>)next.Clone();
                newPiece.Value = (SLThTile)_currDir;
                _snake.AddFirst(newPiece);
                SetSnakeCell(next, newPiece.Value);

                // Both the map cell and the list node of the old head become the same body piece.
                SetSnakeCell(previous, firstBody);
                _snake.First.Next.Value.Value = firstBody;

                // With no growth pending, the tail cell is freed and the new last cell is redrawn
                // as a tail. Otherwise the tail stays, so Grow(3) makes the next three moves take
                // Length from 2 to 5.
                if (_unitsToAdd == 0)
                {
                    Coordinate tailsTail = _snake.Last.Value.GetCoordinate();
                    SnakeListSearchResult search = FindFirstCellInSnakeOf(tailsTail);
                    if (search.IsTail)
                    {
                        // Food saved under the tail comes back as Floor, so eaten food does not
                        // reappear. Any other saved value is restored as it was.
                        _homeMap[tailsTail].Value = 
                            _underSnake[tailsTail] == SLThTile.Food 
                            ? SLThTile.Floor 
                            : _underSnake[tailsTail];
                        _underSnake.Remove(tailsTail);
                    }
                    else
                    {
                        // The snake still covers this cell further up its body, so the map shows
                        // that nearer segment's tile instead of the old contents.
                        _homeMap[tailsTail].Value = search.Result.Value;
                    }
                    _snake.RemoveLast();
                    tailsTail = _snake.Last.Value.GetCoordinate();
                    search = FindFirstCellInSnakeOf(tailsTail);
                    // A tail tile is drawn only if the new last cell is not also covered by a
                    // segment nearer the head.
                    _homeMap[tailsTail].Value = search.IsTail ? CalcTailDirection() : search.Result.Value;
                }
                else
                {
                    _unitsToAdd--;
                    _length++;
                }
                // Updated only after a move, so the next CalcCellBeforeHead sees the last step's
                // direction as the previous one and can pick a corner.
                _prevDir = _currDir;
            }
            // Runs whether the snake moved or was blocked. It does not run on the map-edge return
            // above.
            _homeMap.Commit();
        }

        /// <summary>
        /// Increments the <c>growing</c> property by the specified amount. This property is used
        /// by <see cref="IncrementForward"/> when moving the <see cref="Snake"/> forward. 
        /// Successive calls of this function are cumulative.
        /// </summary>
        /// <param name="unitsToAdd">The number of units to add.
        /// You can add up to 65535 units.</param>
        public void Grow(ushort unitsToAdd)
        {
            // The checked conversion throws OverflowException if the total passes 65535; for
            // example, 65000 pending plus 600 throws.
            _unitsToAdd = checked((ushort)(_unitsToAdd + unitsToAdd));
        }

        /// <summary>
        /// Cuts the the <see cref="Snake"/> back to 2 units in length, it's starting length (of the
        /// <see cref="Snake"/> constructor).
        /// </summary>
        public void Shed()
        {
            // Only the head and the node after it survive, and they keep their current tile
            // values.
            Tile<SLThTile> head = _snake.First.Value;
            Tile<SLThTile> secondUnit = _snake.First.Next.Value;
            _snake.Clear();

            _snake.AddFirst(head);
            _snake.AddLast(secondUnit);

            SLThTile headBegin;
            SLThTile secondUnitBegin;
            // The list now has only two nodes, so the search sees just those two. A repeat is
            // found only when both share one coordinate.
            SnakeListSearchResult snakeQuery = FindFirstCellInSnakeOf(head.GetCoordinate());
            // A coordinate held once in the list keeps its saved under-snake tile as the cell's
            // original contents.
            if (snakeQuery.IsTail) 
                headBegin = _underSnake[head.GetCoordinate()];
            else
                headBegin = snakeQuery.Result.Value;
            snakeQuery = FindFirstCellInSnakeOf(secondUnit.GetCoordinate());
            if (snakeQuery.IsTail)
                secondUnitBegin = _underSnake[secondUnit.GetCoordinate()];
            else
                secondUnitBegin = snakeQuery.Result.Value;

            // The saved values are rebuilt for the two remaining cells only. Dictionary.Add throws
            // if both cells have the same coordinate.
            _underSnake.Clear();

            _underSnake.Add(head.GetCoordinate(), headBegin);
            _underSnake.Add(secondUnit.GetCoordinate(), secondUnitBegin);

            _length = 2;
            _unitsToAdd = 0;
        }

        /// <summary>
        /// Reverses the contents of the <see cref="Snake"/> while preserving the current direction.
        /// </summary>
        public void Reverse()
        {
            // Tracks the node that the next moved tile goes after, so nodes taken from the back
            // come out in reverse order.
            LinkedListNode<Tile<SLThTile>> secondNode = _snake.First;
            Tile<SLThTile> temp;
            // Each pass removes one node and adds one, so Count stays the same. Tracing A,B,C:
            // pass 0 moves C to the front (C,A,B), and pass 1 puts B after C (C,B,A). Tile values,
            // the map and _currDir are not changed.
            for (ushort i = 0; i < _snake.Count - 1; i++)
            {
                temp = _snake.Last.Value;
                _snake.RemoveLast();
                if (i != 0)
                {
                    _snake.AddAfter(secondNode, temp);
                    secondNode = secondNode.Next;
                }
                else
                {
                    _snake.AddFirst(temp);
                    secondNode = _snake.First;
                }
            }
        }

        /// <summary>
        /// Creates a 2-unit copy of the <see cref="Snake"/> at the same head coordinate, with the
        /// current <see cref="Snake"/> direction and ghost setting. The copy has no home map.
        /// </summary>
        /// <remarks>
        /// A <see cref="Snake"/> must not be longer than 2 units before being cloned. If the
        /// <see cref="Snake"/> is cloned when it is longer than 2 units, an
        /// <see cref="InvalidOperationException"/> is thrown.
        /// </remarks>
        /// <returns>A 2-unit <see cref="Snake"/>.</returns>
        public object Clone()
        {
            if (_length > 2) throw new InvalidOperationException("A snake cannot be cloned unless it is only 2 units long.");
            // Goes through the two-argument-plus-ghost constructor, so the copy gets a fresh
            // default tail behind the head.
            return new Snake(_snake.First.Value.GetCoordinate(), _currDir, _ghost);
        }

        private void SetSnakeCell(Coordinate c, SLThTile t)
        {
            SetSnakeCell(_homeMap[c.X, c.Y], t);
        }

        private void SetSnakeCell(ushort x, ushort y, SLThTile t)
        {
            SetSnakeCell(_homeMap[x, y], t);
        }

        /// <summary>
        /// The first write to a cell records what it held before. Later writes leave that saved
        /// value alone, so restoring gives back the map's own tile.
        /// </summary>
        private void SetSnakeCell(Tile<SLThTile> c, SLThTile t)
        {
            if (!_underSnake.ContainsKey(c.GetCoordinate()))
                _underSnake.Add(c.GetCoordinate(), c.Value);
            c.Value = t;
        }

        private bool IsSelf(Coordinate c)
        {
            return FindFirstCellInSnakeOf(c).Result == null ? false : true;
        }

        /// <summary>
        /// currIndex counts matches only. The first match is kept in currCell, and a second match
        /// clones that first, head-side tile and stops the search.
        /// </summary>
        private SnakeListSearchResult FindFirstCellInSnakeOf(Coordinate c)
        {
            SnakeListSearchResult result = new SnakeListSearchResult();
            result.IsTail = true;

            Tile<SLThTile> foundCell = null;
            Tile<SLThTile> currCell = null;
            short currIndex = 0;
            foreach (Tile<SLThTile> t in _snake)
            {
                if (t.GetCoordinate() == c)
                    if (currIndex++ > 0)
                    {
                        foundCell = (Tile<SLThTile>)currCell.Clone();
                        result.IsTail = false;
                        break;
                    }
                    else
                        currCell = t;
            }

            if (foundCell == null)
                result.Result =  currCell;
            else
                result.Result = foundCell;

            return result;
        }

        private SLThTile CalcCellBeforeHead()
        {
            #region Determine when & what to shade
            // Going straight, or reversing onto the opposite direction, gives a straight piece
            // along the current axis. Each turn maps to one corner; for example, previous Up and
            // current Right gives BodyCornerUL.
            if (_currDir == _prevDir ||
                _currDir == SnakeDirection.Up && _prevDir == SnakeDirection.Down ||
                _currDir == SnakeDirection.Down && _prevDir == SnakeDirection.Up ||
                _currDir == SnakeDirection.Left && _prevDir == SnakeDirection.Right ||
                _currDir == SnakeDirection.Right && _prevDir == SnakeDirection.Left)

                switch (_currDir)
                {
                    case SnakeDirection.Up:
                    case SnakeDirection.Down:
                        return SLThTile.BodyUpDown;
                    case SnakeDirection.Right:
                    case SnakeDirection.Left:
                        return SLThTile.BodyLeftRight;
                    default:
                        throw new InvalidOperationException("SnakeDirection enumeration set to invalid value.");
                }

            else if (_currDir == SnakeDirection.Right && _prevDir == SnakeDirection.Up ||
                _currDir == SnakeDirection.Down && _prevDir == SnakeDirection.Left)
                return SLThTile.BodyCornerUL;

            else if (_currDir == SnakeDirection.Down && _prevDir == SnakeDirection.Right ||
                _currDir == SnakeDirection.Left && _prevDir == SnakeDirection.Up)
                return SLThTile.BodyCornerUR;

            else if (_currDir == SnakeDirection.Left && _prevDir == SnakeDirection.Down ||
                _currDir == SnakeDirection.Up && _prevDir == SnakeDirection.Right)
                return SLThTile.BodyCornerLR;

            else if (_currDir == SnakeDirection.Up && _prevDir == SnakeDirection.Left ||
                _currDir == SnakeDirection.Right && _prevDir == SnakeDirection.Down)
                return SLThTile.BodyCornerLL;

            #endregion
            else
                throw new InvalidOperationException("SnakeDirection enumeration set to invalid value.");
        }

        /// <summary>
        /// Up lowers Y and Down raises it. For example, moving Up from Y 0, or Right from X
        /// Width-1, returns null.
        /// </summary>
        private Tile<SLThTile> GetNextCell(Tile<SLThTile> prev)
        {
            switch (_currDir)
            {
                case SnakeDirection.Up:
                    return (prev.Y != 0) ? _homeMap[prev.X, (ushort)(prev.Y - 1)] : null;
                case SnakeDirection.Right:
                    return (prev.X < _homeMap.Width - 1) ? _homeMap[(ushort)(prev.X + 1), prev.Y] : null;
                case SnakeDirection.Down:
                    return (prev.Y < _homeMap.Height - 1) ? _homeMap[prev.X, (ushort)(prev.Y + 1)] : null;
                case SnakeDirection.Left:
                    return (prev.X != 0) ? _homeMap[(ushort)(prev.X - 1), prev.Y] : null;
                default:
                    throw new ArgumentOutOfRangeException("prev", "SnakeDirection enumeration set to invalid value.");
            }
        }

        /// <summary>
        /// Requires at least two nodes. Up means the tail has the smaller Y of the last two cells,
        /// which fits the Up-lowers-Y rule in GetNextCell.
        /// </summary>
        private SLThTile CalcTailDirection()
        {
            Coordinate last = _snake.Last.Value.GetCoordinate();
            Coordinate secondToLast = _snake.Last.Previous.Value.GetCoordinate();
            SLThTile result = SLThTile.Wall;

            // Checks run in order and later ones win. Equal coordinates end as TailRight, and
            // cells that share neither axis keep Wall.
            if (last.X == secondToLast.X &&
                last.Y < secondToLast.Y)
                result = SLThTile.TailUp;
            if (last.X == secondToLast.X &&
                last.Y >= secondToLast.Y)
                result = SLThTile.TailDown;
            if (last.Y == secondToLast.Y &&
                last.X < secondToLast.X)
                result = SLThTile.TailLeft;
            if (last.Y == secondToLast.Y &&
                last.X >= secondToLast.X)
                result = SLThTile.TailRight;

            return result;
        }
    }
}

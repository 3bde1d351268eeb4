/*
 * Tests Snake on its own, on small maps of nothing but floor and with no form. They cover how
 * units are drawn as head, body, corner and tail tiles, what the tail leaves behind, how
 * collisions and ghost mode act, and what Shed keeps. Column reads one map column top to bottom,
 * so a snake moving up can be checked in one assertion.
 */
using System;
using System.Linq;
using TorteriaSoftware.GameFX.TileMap;
using Xunit;
using T = GameFX_Sample_Program.SLThTile;

namespace GameFX_Sample_Program.Tests
{
    public class SnakeTests
    {
        static TileMap<T> FloorMap(ushort width, ushort height)
        {
            return new TileMap<T>(width, height, Enumerable.Repeat(T.Floor, width * height).ToArray());
        }

        static T[] Column(TileMap<T> map, ushort x)
        {
            return Enumerable.Range(0, map.Height).Select(y => map[x, (ushort)y].Value).ToArray();
        }

        [Fact]
        public void GrowingSnakeStepsStraightThenLeavesACornerBehindATurn()
        {
            TileMap<T> map = FloorMap(5, 6);
            // The snake starts with 2 units, head at (1, 4) and tail at (1, 5); each Grow(1) adds
            // one unit over the following moves.
            Snake snake = new Snake(new Coordinate(1, 4), SnakeDirection.Up, false, map);
            Assert.Equal(2, snake.Length);
            snake.Grow(1);
            snake.Grow(1);

            // Head to (1, 3) and body at (1, 4); the tail stays at (1, 5) because a grown unit was
            // added.
            snake.IncrementForward();
            Assert.Equal(new[] { T.Floor, T.Floor, T.Floor, T.HeadUp, T.BodyUpDown, T.TailDown }, Column(map, 1));

            snake.Direction = SnakeDirection.Right;
            snake.IncrementForward();
            Assert.Equal(T.HeadRight, map[2, 3].Value);
            // The turn leaves a corner at (1, 3), and the tail stays put again for the second
            // unit.
            Assert.Equal(new[] { T.Floor, T.Floor, T.Floor, T.BodyCornerUL, T.BodyUpDown, T.TailDown }, Column(map, 1));

            // Both units are added, so the tail moves on now.
            snake.IncrementForward();
            Assert.Equal(new Coordinate(3, 3), snake.HeadCoordinate);
            Assert.Equal(T.BodyLeftRight, map[2, 3].Value);
            Assert.Equal(new[] { T.Floor, T.Floor, T.Floor, T.BodyCornerUL, T.TailDown, T.Floor }, Column(map, 1));
            // 2 starting units plus the two grown ones.
            Assert.Equal(4, snake.Length);
            Assert.Throws<InvalidOperationException>(() => snake.Clone());
        }

        [Fact]
        public void TailGivesBackWhatLayUnderTheSnakeButEatenFoodAsFloor()
        {
            TileMap<T> map = FloorMap(5, 6);
            // Food lies directly ahead of the head at (2, 4), with a porcupine one cell beyond it.
            map[2, 3].Value = T.Food;
            map[2, 2].Value = T.Porcupine;
            Snake snake = new Snake(new Coordinate(2, 4), SnakeDirection.Up, false, map);

            snake.IncrementForward();
            snake.IncrementForward();
            // Head on the porcupine cell and tail on the food cell; the snake still has 2 units,
            // so eating here adds none.
            Assert.Equal(new[] { T.Floor, T.Floor, T.HeadUp, T.TailDown, T.Floor, T.Floor }, Column(map, 2));

            snake.IncrementForward();
            snake.IncrementForward();
            // Two moves on, (2, 2) shows the porcupine again, while (2, 3), where the food was,
            // comes back as floor.
            Assert.Equal(new[] { T.HeadUp, T.TailDown, T.Porcupine, T.Floor, T.Floor, T.Floor }, Column(map, 2));
        }

        [Fact]
        public void HittingAWallRaisesCollisionAndOnlyAGhostMovesOn()
        {
            TileMap<T> map = FloorMap(5, 5);
            map[2, 1].Value = T.Wall;
            Snake snake = new Snake(new Coordinate(2, 2), SnakeDirection.Up, false, map);
            SnakeEventArgs hit = null;
            snake.Collision += (sender, e) => hit = e;

            snake.IncrementForward();
            // The hit reports what was struck and where, while the head stays at (2, 2) and the
            // wall is left as it was.
            Assert.Equal(T.Wall, hit.HitType);
            Assert.Equal(new Coordinate(2, 1), hit.HitLocation);
            Assert.Equal(new Coordinate(2, 2), snake.HeadCoordinate);
            Assert.Equal(T.Wall, map[2, 1].Value);

            hit = null;
            snake.Ghost = true;
            snake.IncrementForward();
            // A ghost still raises Collision, but its head moves onto the wall cell and is drawn
            // over it.
            Assert.Equal(T.Wall, hit.HitType);
            Assert.Equal(new Coordinate(2, 1), snake.HeadCoordinate);
            Assert.Equal(T.HeadUp, map[2, 1].Value);
        }

        [Fact]
        public void RefusesAnUndefinedDirectionAndASecondMap()
        {
            TileMap<T> map = FloorMap(5, 5);
            Snake snake = new Snake(new Coordinate(2, 2), SnakeDirection.Up, false, map);

            // An undefined direction throws and leaves the old direction in place.
            Assert.Throws<ArgumentOutOfRangeException>(() => snake.Direction = (SnakeDirection)9);
            Assert.Equal(SnakeDirection.Up, snake.Direction);
            // A snake that already has a map refuses another one.
            Assert.Throws<InvalidOperationException>(() => snake.Map = FloorMap(5, 5));
        }

        [Fact]
        public void ShedKeepsTwoUnitsAndLeavesTheRestAsSkin()
        {
            TileMap<T> map = FloorMap(5, 7);
            Snake snake = new Snake(new Coordinate(2, 5), SnakeDirection.Up, false, map);
            // Three moves with Grow(3) give 5 units, from head (2, 2) down to tail (2, 6).
            snake.Grow(3);
            for (int i = 0; i < 3; i++)
                snake.IncrementForward();

            snake.Shed();
            // Shedding keeps only the head and the unit behind it, (2, 2) and (2, 3).
            Assert.Equal(2, Driver.Units(snake));

            snake.IncrementForward();
            snake.IncrementForward();
            // Two moves take the kept units to (2, 0) and (2, 1) without growing; (2, 4) to (2, 6)
            // still hold the skin.
            Assert.Equal(2, Driver.Units(snake));
            // The two kept cells get back the floor that lay under them.
            Assert.Equal(new[] { T.HeadUp, T.TailDown, T.Floor, T.Floor, T.BodyUpDown, T.BodyUpDown, T.TailDown }, Column(map, 2));
        }
    }
}

using System.Linq;
using TorteriaSoftware.GameFX.TileMap;
using Xunit;

namespace GameFX_Sample_Program.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void NewMapMakesAFloorMapOfTheBoxesSizeWithOneFood()
        {
            using (Driver d = new Driver())
            {
                d.NewMap("30", "20", "12");

                TileMap<SLThTile> map = d.Field<TileMap<SLThTile>>("map");
                Assert.Equal(30, map.Width);
                Assert.Equal(20, map.Height);
                SLThTile[] cells = (from y in Enumerable.Range(0, 20)
                                    from x in Enumerable.Range(0, 30)
                                    select map[(ushort)x, (ushort)y].Value).ToArray();
                Assert.Equal(1, cells.Count(v => v == SLThTile.Food));
                Assert.Equal(599, cells.Count(v => v == SLThTile.Floor));
            }
        }
    }
}

/*
 * Carries, as read-only event data, the tile type and map coordinate of what a snake hit. Both
 * values are set once in the constructor and exposed through get-only properties.
 */
using System;
using TorteriaSoftware.GameFX.TileMap;

namespace GameFX_Sample_Program
{
    class SnakeEventArgs : EventArgs
    {
        #region Private Variables

        private readonly SLThTile _hitType;
        private readonly Coordinate _hitLoc;

        #endregion

        #region Constructors

        public SnakeEventArgs(SLThTile hitType, Coordinate hitLocation)
        {
            _hitType = hitType;
            _hitLoc = hitLocation;
        }

        #endregion

        #region Public Properties

        public SLThTile HitType { get { return _hitType; } }
        public Coordinate HitLocation { get { return _hitLoc; } }

        #endregion
    }
}

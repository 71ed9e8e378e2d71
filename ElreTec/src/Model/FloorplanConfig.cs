/*
 * Holds one known device's name and its X and Y position on the floor plan as a plain serializable
 * object. The properties do no validation, so a null name or any coordinate, negative included, is
 * kept as given.
 */
using System;

namespace ElreTec.Model
{
    /// <summary>
    /// Position of a known device on the floor plan
    /// </summary>
    [Serializable]
    public class FloorplanConfig
    {
        private string _knownDeviceName;
        private int _posX;
        private int _posY;

        public string KnownDeviceName
        {
            get { return _knownDeviceName; }
            set { _knownDeviceName = value; }
        }

        public int PosX
        {
            get { return _posX; }
            set { _posX = value; }
        }

        public int PosY
        {
            get { return _posY; }
            set { _posY = value; }
        }
    }
}

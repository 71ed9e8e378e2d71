/*
 * The firmware version a production run expects, as typed into the programmer configuration
 * dialog; ToString gives "Major.Minor.Patch", the form the meter reports its version in.
 */
namespace ElreTec.View
{
    public class FirmwareVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }

        public override string ToString()
        {
            return $"{Major}.{Minor}.{Patch}";
        }
    }
}

/*
 * An empty class whose only constructor takes no arguments and does nothing.
 */
namespace ElreTec.Model
{
    public class Webservice
    {
        public Webservice()
        {
        }
    }
}

/*
 * Describes one logged column of measurement data: its position in the log, its title, its unit
 * and the Measurement it maps to.
 */
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller
{
    /// <summary>
    /// Plain container; each property only reads or writes its backing field.
    /// </summary>
    public class LoggedMeasurement
    {
        private string _title;
        private string _unit;
        private int _index;
        private Measurement _measurement;

        /// <summary>
        /// Index i loggen
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Titel av kolumndata (Mätvariabelns namn)
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 'dBA'
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// The measurement kind that the column with this Title is mapped to.
        /// </summary>
        public Measurement Measurement
        {
            get { return _measurement; }
            set { _measurement = value; }
        }
    }
}

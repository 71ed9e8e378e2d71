/*
 * Defines the measurement types a meter can report and stores readings for each type.
 * MeasurementCollection keeps parallel arrays of x timestamps as OA dates and their paired y
 * values, with _index counting the filled slots, and one lock guards every mutator.
 * DeviceMeasurements keeps one collection per type for a device and creates a collection on first
 * request. AddMeasurementCollection merges incoming data into the matching collection and then
 * shrinks that collection's arrays to its filled length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace ElreTec.Shared
{
    namespace Measurements
    {
        /// <summary>
        /// Some values are set explicitly and the rest count on from the previous member. So
        /// leq15min to leq60min are 4 to 6, leq2min to leq10min are 8 to 16, leq24h is 18, fastdBC
        /// to lceq60min are 24 to 30, and dosi_twa and dosi_dose are 32 and 33. TypeDescription and
        /// GetValueFromDescription read and match the Description texts.
        /// </summary>
        public enum Measurement
        {
            [Description("LAF")]
            fastdBA = 0,
            [Description("LAeq,1s")]
            laeq1s = 1,
            [Description("LAS")]
            slowdBA = 2,
            [Description("LC peak")]
            LCpeak = 3,
            [Description("LAeq,15min")]
            leq15min,
            [Description("LAeq,30min")]
            leq30min,
            [Description("LAeq,1h")]
            leq60min,
            [Description("LAeq,1min")]
            leq1min = 7,
            [Description("LAeq,2min")]
            leq2min,
            [Description("LAeq,3min")]
            leq3min,
            [Description("LAeq,4min")]
            leq4min,
            [Description("LAeq,5min")]
            leq5min,
            [Description("LAeq,6min")]
            leq6min,
            [Description("LAeq,7min")]
            leq7min,
            [Description("LAeq,8min")]
            leq8min,
            [Description("LAeq,9min")]
            leq9min,
            [Description("LAeq,10min")]
            leq10min,
            [Description("LAeq,8h")]
            leq8h = 17,
            [Description("LAeq,24h")]
            leq24h,
            [Description("LAeq,all")]
            leqall = 19,
            [Description("LCpeak above 105dB count")]
            peaksAbove105 = 20,
            [Description("LCpeak above 110dB count")]
            peaksAbove110 = 21,
            [Description("LCpeak above 115dB count")]
            peaksAbove115 = 22,
            [Description("LCpeak above 120dB count")]
            peaksAbove120 = 23,
            [Description("LCF")]
            fastdBC,
            [Description("LCS")]
            slowdBC,
            [Description("LCeq,1s")]
            lceq1s,
            [Description("LCeq,1min")]
            lceq1min,
            [Description("LCeq,10min")]
            lceq10min,
            [Description("LCeq,15min")]
            lceq15min,
            [Description("LCeq,60min")]
            lceq60min,
            /// <summary>
            /// soundMeterName and soundMeterID sit at 90 and 91, and lceq5min then returns to 31 to
            /// follow lceq60min in the numbering.
            /// </summary>
            [Description("SoundMeterName")]
            soundMeterName = 90,
            [Description("SoundMeterID")]
            soundMeterID = 91,
            [Description("LCeq,5min")]
            lceq5min = 31,
            [Description("Dosi_TWA")]
            dosi_twa,
            [Description("Dosi_Dose")]
            dosi_dose,
            [Description("Unknown")]
            unknown = 99
        }
                
        /// <summary>
        /// The arrays are allocated to a fixed capacity and filled from slot 0. Count is _index,
        /// not the array length, until Truncate, TruncateTo or a Remove sets it to the length.
        /// </summary>
        public class MeasurementCollection
        {
            private int _index = 0;
            /// <summary>
            /// These initial arrays are always replaced by the constructor.
            /// </summary>
            private double[] _xValues = new double[100000];
            private double[] _yValues = new double[100000];
            /// <summary>
            /// One lock guards _index and both arrays; the private index helpers run under it when
            /// Remove calls them.
            /// </summary>
            private readonly object datalock = new object();

            class InnerMeasurement
            {
                public double XVal { get; set; }
                public double YVal { get; set; }
            }
            
            /// <summary>
            /// The default capacity is 100000 readings. Add writes without checking capacity, so a
            /// write past the end throws IndexOutOfRangeException.
            /// </summary>
            public MeasurementCollection(int size = 100000)
            {
                _xValues = new double[size];
                _yValues = new double[size];
            }

            /// <summary>
            /// Copies the filled pairs into objects so that each y value moves with its x when they
            /// are ordered, then writes them back. OrderBy is stable, so equal timestamps keep
            /// their order. Slots past _index are not touched.
            /// </summary>
            public void SortAscending()
            {
                lock (datalock)
                {
                    var buf = new List<InnerMeasurement>();
                    for (int i = 0; i < _index; i++)
                        buf.Add(new InnerMeasurement() { XVal = _xValues[i], YVal = _yValues[i] });

                    buf = buf.OrderBy(x => x.XVal).ToList();
                    for (int i = 0; i < _index; i++)
                    {
                        _xValues[i] = buf[i].XVal;
                        _yValues[i] = buf[i].YVal;
                    }
                }
            }

            public Measurement Type { get; set; }
            /// <summary>
            /// Assigning Xvalues sets Count to the new array length, but assigning Yvalues leaves
            /// Count as it is, so assign arrays of equal length to both.
            /// </summary>
            public double[] Xvalues { get { return _xValues; } set { _xValues = value; _index = _xValues.Length; } }
            public double[] Yvalues { get { return _yValues; } set { _yValues = value; } }

            public void Add(double x, double y)
            {
                lock (datalock)
                {
                    _xValues[_index] = x;
                    _yValues[_index] = y;
                    _index += 1;
                }
            }

            /// <summary>
            /// When this collection is empty, it takes copies of the other collection's whole
            /// arrays. Otherwise it gets an insertion position from FindNearestIndexAboveValue for
            /// the other's first timestamp, using the fill count when that returns -1. It then
            /// inserts the other's filled slots (its first Count values) at that position, or
            /// appends them when the position equals the array length. In both cases Count grows by
            /// the other collection's Count.
            /// </summary>
            public void AddRange(MeasurementCollection newpoints)
            {
                lock (datalock)
                {
                    if (newpoints.Count == 0)
                        return;

                    if (_index == 0)
                    {
                        var bufx = new List<double>();
                        var bufy = new List<double>();
                        bufx.AddRange(newpoints.Xvalues);
                        bufy.AddRange(newpoints.Yvalues);
                        _xValues = bufx.ToArray();
                        _yValues = bufy.ToArray();
                    }
                    else
                    {
                        // Spare slots are dropped first, so the search and the insert see only
                        // stored readings.
                        Truncate();
                        var bufx = new List<double>(_xValues);
                        var bufy = new List<double>(_yValues);
                        int ind = _xValues.FindNearestIndexAboveValue(newpoints._xValues[0]);
                            
                        if (ind < 0)
                            ind = _index;
                        if (ind == _xValues.Length)
                        {
                            bufx.AddRange(newpoints.Xvalues.Take(newpoints.Count));
                            bufy.AddRange(newpoints.Yvalues.Take(newpoints.Count));
                        }
                        else
                        {
                            bufx.InsertRange(ind, newpoints.Xvalues.Take(newpoints.Count));
                            bufy.InsertRange(ind, newpoints.Yvalues.Take(newpoints.Count));
                        }

                        _xValues = bufx.ToArray();
                        _yValues = bufy.ToArray();
                    }

                    _index += newpoints.Count;
                }
            }

            /// <summary>
            /// Starts one before the position FindNearestIndex gives for date and scans up to 10
            /// slots either side, comparing only the day of the month. For example, a position of 5
            /// scans slots 0 to 13. Returns -1 when nothing in that window matches.
            /// </summary>
            private int GetFirstIndexOf(DateTime date)
            {
                int from = _xValues.FindNearestIndex(date.ToOADate()) - 1;
                int scanLow = from - 10;
                if (scanLow < 0)
                    scanLow = 0;
                int scanHigh = from + 10;
                if (scanHigh > _xValues.Length)
                    scanHigh = _xValues.Length;

                for (int i = scanLow; i < scanHigh; i++)
                {
                    if (DateTime.FromOADate(_xValues[i]).Day == date.Day)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Works like GetFirstIndexOf from the position of the next day's timestamp. It scans
            /// downward from 10 above that position, capped at the last slot, to 9 below it, and
            /// returns the last slot whose day of the month matches date.
            /// </summary>
            private int GetLastIndexOf(DateTime date)
            {
                int to = _xValues.FindNearestIndex(date.AddDays(1).ToOADate());
                int scanLow = to - 10;
                if (scanLow < 0)
                    scanLow = 0;
                int scanHigh = to + 10;
                if (scanHigh >= _xValues.Length)
                    scanHigh = _xValues.Length - 1;

                for (int i = scanHigh; i > scanLow; i--)
                {
                    if (DateTime.FromOADate(_xValues[i]).Day == date.Day)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Deletes the readings of one day. If only one end is found, the start defaults to
            /// slot 0 and the end to the array length. The range from..to is inclusive and is
            /// clipped to the array. Count becomes the new array length, so any spare capacity is
            /// dropped.
            /// </summary>
            public void Remove(DateTime date)
            {
                lock (datalock)
                {
                    Truncate();
                    int from = GetFirstIndexOf(date);
                    int to = GetLastIndexOf(date);

                    if ((from == -1) && (to == -1))
                        return;
                    if (from < 0)
                        from = 0;
                    if((to < 0) || (to > _xValues.Length))
                        to = _xValues.Length;
                    if (to < from)
                        return;

                    List<double> bufx = new List<double>(_xValues);
                    List<double> bufy = new List<double>(_yValues);
                    int len = to - from + 1;
                    if ((from + len) > bufx.Count)
                        len = bufx.Count - from;
                    // When the range covers the whole list, RemoveRange is skipped and empty
                    // arrays with Count 0 are used instead.
                    if (bufx.Count > len)
                    {
                        bufx.RemoveRange(from, len);
                        bufy.RemoveRange(from, len);
                        _xValues = bufx.ToArray();
                        _yValues = bufy.ToArray();
                        _index = _xValues.Length;
                    }
                    else
                    {
                        _xValues = new double[0];
                        _yValues = new double[0];
                        _index = 0;
                    }
                }
            }

            /// <summary>
            /// The start is one before the FindNearestIndex position for from, and the exclusive
            /// end is the position for to. Example: with arrays filled exactly as x = [1,2,3,4,5],
            /// from 2 and to 4 give fromm 1 and too 4, so 2, 3 and 4 are removed. Afterwards Count
            /// equals the array length.
            /// </summary>
            public void Remove(double from, double to)
            {
                lock (datalock)
                {
                    Truncate();
                    int fromm = _xValues.FindNearestIndex(from) - 1;
                    int too = _xValues.FindNearestIndex(to);

                    if (fromm < 0)
                        fromm = 0;
                    if ((too < 0) || (too > _xValues.Length))
                        too = _xValues.Length;
                    if (too <= fromm)
                        return;

                    var bufx = new List<double>(_xValues);
                    var bufy = new List<double>(_yValues);
                    bufx.RemoveRange(fromm, too - fromm);
                    bufy.RemoveRange(fromm, too - fromm);
                    _xValues = bufx.ToArray();
                    _yValues = bufy.ToArray();
                    _index = _xValues.Length;
                }
            }            

            /// <summary>
            /// Shrinks both arrays to the filled count, so Xvalues and Yvalues then hold only
            /// stored readings.
            /// </summary>
            public void Truncate()
            {
                lock (datalock)
                {
                    Array.Resize(ref _xValues, _index);
                    Array.Resize(ref _yValues, _index);
                }
            }

            /// <summary>
            /// Keeps the first size entries and pads with zeros when growing; either way Count
            /// becomes size.
            /// </summary>
            public void TruncateTo(int size)
            {
                lock (datalock)
                {
                    Array.Resize(ref _xValues, size);
                    Array.Resize(ref _yValues, size);
                    _index = _xValues.Length;
                }
            }

            public int Count { get { return _index; } }
        }

        public class DeviceMeasurements
        {
            private List<MeasurementCollection> _measurements = new List<MeasurementCollection>();
            
            public string Name { get; set; }
            public string Id { get; set; }

            public List<MeasurementCollection> Measurements { get { return _measurements; } set { _measurements = value; } }

            /// <summary>
            /// Replaces a null list first. Returns the existing collection for the type, or
            /// creates, registers and returns an empty one with the default capacity, so repeated
            /// calls with the same type share one collection.
            /// </summary>
            public MeasurementCollection MeasurementsFromType(Measurements.Measurement type)
            {
                if (_measurements == null)
                    _measurements = new List<MeasurementCollection>();

                if(_measurements.Exists(x => x.Type == type))
                    return _measurements.First(x => x.Type == type);
                else
                {
                    MeasurementCollection coll = new MeasurementCollection() { Type = type };
                    _measurements.Add(coll);
                    return coll;
                }
            }
            
            /// <summary>
            /// Merges with AddRange, then calls Truncate so the target's arrays end at its Count.
            /// </summary>
            public void AddMeasurementCollection(MeasurementCollection m)
            {
                var c = MeasurementsFromType(m.Type);
                c.AddRange(m);
                c.Truncate();
            }
        }
    }
}

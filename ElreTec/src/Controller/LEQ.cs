/*
 * Accumulates sound levels into an energy average, together with a running maximum peak and an
 * arithmetic running mean. Levels fed through NewLAEQ reach Mean only after CalculateMean runs or
 * a call passes calculateNow. TotalLAeq resets the state, feeds a whole series and computes the
 * average in one step. NewLAEQ and NewMeas share one sample counter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms.DataVisualization.Charting;

namespace ElreTec.Controller
{
    public class LEQ
    {
        private double _mean = 0;
        private double _peak = 0;
        private double _leqTmp = 0;
        private double _avgTmp = 0;
        private UInt64 _sampleCount = 0;

        public double Mean { get { return _mean; } set { _mean = value; } }
        public double Peak { get { return _peak; } set { _peak = value; } }

        /// <summary>
        /// Each level in dB is turned into relative energy 10^(L/10) before it is summed. For 60
        /// and 70 dB this adds 1e6 and 1e7, and the mean is 10·log10(1.1e7 / 2) ≈ 67.4 dB, not 65.
        /// </summary>
        public void NewLAEQ(double LAeq1s, bool calculateNow = false)
        {
            _leqTmp += Math.Pow(10, LAeq1s / 10);
            _sampleCount++;

            if (calculateNow)
                _mean = 10 * Math.Log10(_leqTmp / _sampleCount);
        }

        public double NewMeas(double meas)
        {
            _avgTmp += meas;
            _sampleCount++;

            return _avgTmp / _sampleCount;
        }

        public double TotalLAeq(Collection<DataPoint> points)
        {
            Reset();

            foreach (var p in points)
            {
                NewLAEQ(p.YValues[0], false);
            }

            CalculateMean();

            return _mean;
        }

        public double TotalLAeq(List<double> laeqs)
        {
            Reset();

            foreach (var p in laeqs)
            {
                NewLAEQ(p, false);
            }

            CalculateMean();

            return _mean;
        }

        public void CalculateMean()
        {
            // Without samples Mean is set to 0 rather than computing a logarithm of 0/0.
            if (_sampleCount > 0)
                _mean = 10 * Math.Log10(_leqTmp / _sampleCount);
            else
                _mean = 0;
        }

        public void NewLCpeak(double LCpeak)
        {
            if (LCpeak > _peak)
                _peak = LCpeak;
        }

        public void Reset()
        {
            _mean = 0;
            _peak = 0;
            _leqTmp = 0;
            _avgTmp = 0;
            _sampleCount = 0;
        }
    }
}

/*
 * Holds a latitude/longitude pair and turns it to and from text. ToString joins both numbers in
 * invariant culture around the separator looked up under "Coordinate_Seperator", and Parse splits
 * on that same lookup, so text only round-trips while the lookup returns the same separator.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace IxvoLia.Shared
{
    public struct GlobalPosition
    {
        #region Fields

        private double _latitude;
        private double _longitude;

        #endregion

        #region Properties

        public double Latitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _latitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _latitude = value; }
        }
         
        public double Longitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _longitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _longitude = value; }
        }
        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Invariant culture keeps "." as the decimal point whatever the current culture, which
            // Parse relies on.
            return Latitude.ToString(CultureInfo.InvariantCulture) +
                   "Coordinate_Seperator".GetResource() + Longitude.ToString(CultureInfo.InvariantCulture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GlobalPosition Parse(string globalPosition)
        {
            // Text without the separator gives one part, so parts[1] throws; anything after a
            // second separator is ignored.
            string[] parts = globalPosition.Split(new string[] { "Coordinate_Seperator".GetResource() }, StringSplitOptions.None);
            return new GlobalPosition { Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture), Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture) };
        }
        #endregion
    }
}

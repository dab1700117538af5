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
            return Latitude.ToString(CultureInfo.InvariantCulture) +
                   SOLangResources.Strings.Coordinate_Seperator + Longitude;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GlobalPosition Parse(string globalPosition)
        {
            return new GlobalPosition();
        }
        #endregion
    }
}

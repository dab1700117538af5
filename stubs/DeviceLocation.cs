// Stand-in for System.Device.Location (the .NET Framework's System.Device.dll, a GPS device; not part of .NET
// and not served by any package registry): there is no device, so nothing reports a position.
// Only the members the program calls.
using System;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
    }
}

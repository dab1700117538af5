namespace IxvoLia.View.Shared
{
    /// <summary>
    /// A point on the map and the name of the place there.
    /// </summary>
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Finds the place at a point (reverse geocoding through ViewMap.GetLocationFromPoint); null when none is found.
    /// </summary>
    public class LocationService
    {
        public static readonly LocationService Instance = new LocationService();

        public Location Find(Location location)
        {
            // Blocks until the web lookup ends.
            string name = ViewMap.GetLocationFromPoint(location.Latitude, location.Longitude);
            // An empty or null name means no place; otherwise a new Location with the same
            // coordinates carries the name.
            return string.IsNullOrEmpty(name) ? null : new Location(location.Latitude, location.Longitude) { Name = name };
        }
    }
}

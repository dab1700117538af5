/*
 * Lets the user pick a geographic position on a map window and hands the result back to the
 * caller. The constructor sets up the map layer, the map-type combo box, the drop shadow and the
 * first reverse-geocoded label, and defers the event hooks and the centring to the map's Loaded
 * event. Dragging, zooming and mouse-up refresh the coordinate label through UpdateMask and
 * ConstructGlobalPosition, reposition the second label through UpdateHud and, while the checkbox
 * is on, redo the place lookup. Pressing OK fills GlobalPosition and ImageSource and closes with
 * DialogResult true. The static GetLocationFromPoint separately queries the Overpass API and picks
 * an area name from the XML reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Device.Location;
using IxvoLia.Shared;
using GMap.NET.WindowsPresentation;
using GMap.NET.MapProviders;
using GMap.NET;
using System.Windows.Threading;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Net;
using System.Web;
using System.Windows.Media.Effects;

namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaction logic for ViewMap.xaml
    /// </summary>
    public partial class ViewMap : Window
    {
        /// <summary>
        /// Set only when OK is pressed, from the map centre at that moment; the caller reads it
        /// after ShowDialog returns true.
        /// </summary>
        public GlobalPosition GlobalPosition;
        /// <summary>
        /// A 120 by 120 snapshot of the map taken on OK; it stays null if the dialog is cancelled.
        /// </summary>
        public ImageSource ImageSource;
        /// <summary>
        /// Filled once in the constructor from the starting position; later map moves change only
        /// the label, not this field.
        /// </summary>
        public string ReverseGeoCodingLocation;

        #region Initialize

        /// <summary>
        /// Konstruktor
        /// </summary>

        public ViewMap(GlobalPosition? globalPosition, Boolean reverseGeocoding)
        {
            // Must come first so the named XAML elements (ActiveLayersMap, cmbMapType, lbl and
            // others) exist before the constructor touches them.
            InitializeComponent();

            // Fenster
            ShowInTaskbar = false;

            // World Map Gruppe einschalten
            ActiveLayersMap.GMapLayers.Add(new GMapLayerGroup("WorldMap")
                {
                    Enabled = true
                });

            // Daten laden
            var positionGeoCoordinate = new GeoCoordinate(
                globalPosition != null ? globalPosition.Value.Latitude : 0,
                globalPosition != null ? globalPosition.Value.Longitude : 0);

            // Koordinaten-Parameter eintragen
            ConstructGlobalPosition(positionGeoCoordinate.Latitude, positionGeoCoordinate.Longitude);

            // Shared by the map's Loaded handler and the checkbox handler; it keeps the checkbox
            // from reading ActiveLayersMap.Position before Loaded has centred the map.
            Boolean doneInitializing = false;

            // Wenn die Map fertig ist, die Karte einrichten
            ActiveLayersMap.Loaded += (c, e) =>
                {
                    // Werte laden
                    ActiveLayersMap.MouseDown += ActiveLayersMap_MouseDown;
                    // The mouse and zoom handlers are attached only after the map has loaded, so
                    // UpdateHud and UpdateMask never run against an unloaded control.
                    ActiveLayersMap.MouseWheel += ActiveLayersMap_MouseWheel;
                    ActiveLayersMap.MouseMove += ActiveLayersMap_MouseMove;
                    ActiveLayersMap.MouseUp += ActiveLayersMap_MouseUp;
                    ActiveLayersMap.OnMapZoomChanged += ActiveLayersMap_OnMapZoomChanged;
                    // Dragging with the left button pans the map, which is why the MouseMove
                    // handler only refreshes while the left button is down.
                    ActiveLayersMap.DragButton = MouseButton.Left;
                    // Starts with an empty selection rectangle at 0,0.
                    ActiveLayersMap.SelectedArea = new RectLatLng(0, 0, 0, 0);
                    // Matches the combo box index 0 set below; setting SelectedIndex happens
                    // before the SelectionChanged handler is attached, so this line is what
                    // actually picks the starting provider.
                    ActiveLayersMap.MapProvider = BingMapProvider.Instance;

                    // Position anzeigen
                    ActiveLayersMap.Position = new PointLatLng(
                        positionGeoCoordinate.Latitude,
                        positionGeoCoordinate.Longitude);

                    // Fertig initialisiert
                    doneInitializing = true;

                    // HUD aktualisieren
                    UpdateHud();

                    // Maske aktualisieren
                    UpdateMask();
                };

            // Index auf Bing Maps stellen
            cmbMapType.SelectedIndex = 0;

            // Zuständig wenn sich der Kartentyp geändert hat
            cmbMapType.SelectionChanged += (c, e) =>
                {
                    // Eintrag ermitteln
                    var entry = (ComboBoxItem) cmbMapType.SelectedItem;

                    // Verzweigung
                    switch (entry.Name)
                    {
                        // Bing
                        case "BingMap":
                            // The cases are keyed on the ComboBoxItem's x:Name, not its text; an
                            // item with any other name leaves the current provider unchanged.
                            ActiveLayersMap.MapProvider = BingMapProvider.Instance;
                            break;

                        // Bing Satellite
                        case "BingSatelliteMap":
                            // Switching provider keeps the current position and zoom; only the
                            // tile source changes.
                            ActiveLayersMap.MapProvider = BingSatelliteMapProvider.Instance;
                            break;

                        // Google
                        case "GoogleMap":
                            // Each case reuses the library's singleton provider instance rather
                            // than creating a new one.
                            ActiveLayersMap.MapProvider = GoogleMapProvider.Instance;
                            break;

                        // GoogleTerrain
                        case "GoogleTerrainMap":
                            // Last of the four supported names; renaming an item in the XAML
                            // without updating this switch silently disables that choice.
                            ActiveLayersMap.MapProvider = GoogleTerrainMapProvider.Instance;
                            break;
                    }
                };

            // Rerverse Geocoding anzeigen
            chReverseGeocoding.IsChecked = reverseGeocoding;

            //----------
            // Map
            //----------

            // Swirly Bubble erstellen
            var swirlyBubes = new DropShadowEffect()
                {
                    BlurRadius = 50,
                    ShadowDepth = 2,
                    Color = Colors.Black,
                    Direction = 45,
                    Opacity = 0.25
                };

            // Swirly Bubble registieren
            ActiveLayersMap.MapContent.Effect = swirlyBubes;

            //----------
            // LatLng
            //----------

            // after layout, when the widths are known
            Loaded += (c, e) => lblCoordinate.Margin = new Thickness(
                ActualWidth - lblCoordinate.ActualWidth - 20,
                8,
                20,
                0);

            //----------
            // ReverseGeoCoding
            //----------

            // Position holen
            var findLocation =
                new Location(positionGeoCoordinate.Latitude, positionGeoCoordinate.Longitude);

            // Orte anzeigen
            var locations = LocationService.Instance.Find(findLocation);

            // Fertig wenn ein Ort gefunden ist
            if (locations != null)
            {
                // The lookup runs once at construction with the starting coordinates, whether or
                // not the checkbox is on.
                ReverseGeoCodingLocation = IMLocal.Text("near {0}", locations.Name);
                lbl.Content = IMLocal.Text("locating near: {0}",
                    locations.Name);
            }

            // Ansonsten die Koordinaten anzeigen
            else
            {
                // With no place found the label falls back to coordinates rounded to four
                // decimals, e.g. 48.137154 and 11.575490 become 48.1372 / 11.5755.
                ReverseGeoCodingLocation = IMLocal.Text("lat/lng: {0}/{1}", Math.Round(positionGeoCoordinate.Latitude, 4),
                    Math.Round(
                        positionGeoCoordinate.Longitude, 4));
                // The fallback text is stored and shown as is, whereas the found case uses a
                // different wording for the label than for the stored field.
                lbl.Content = ReverseGeoCodingLocation;
            }

            // Verzweigung
            chReverseGeocoding.Checked += (c, e) =>
            {
                // wenn initilisiert ist
                if (doneInitializing)
                {
                    // Position holen
                    findLocation = new Location(
                        ActiveLayersMap.Position.Lat,
                        ActiveLayersMap.Position.Lng);

                    // Orte anzeigen
                    locations = LocationService.Instance.Find(findLocation);

                    // Fertig wenn ein Ort gefunden ist
                    if (locations != null)
                        lbl.Content = IMLocal.Text("near {0}", locations.Name);

                    // Ansonsten die Koordinaten anzeigen
                    else
                        lbl.Content = IMLocal.Text("lat/lng: {0}/{1}", Math.Round(ActiveLayersMap.Position.Lat, 4), Math.Round(
                            ActiveLayersMap.Position.Lng, 4));
                }
            };

            //----------
            // Buttons
            //----------

            // Wenn Ok geklickt worden ist, werten die Koordinaten an den Aufrufer zurückgegeben
            btnOk.Click += (c, e) =>
                {
                    // Ergebnis zurückgeben
                    GlobalPosition = ConstructGlobalPosition(ActiveLayersMap.Position.Lat,
                        ActiveLayersMap.Position.Lng);

                    // Image erzeugen
                    ImageSource = ActiveLayersMap.ToImageSource(120, 120);

                    // Fenster schließen
                    DialogResult = true;
                };

            // Wenn Cancel geklickt worden ist
            btnCancel.Click += (c, e) =>
                {
                    // Fenster schließen
                    DialogResult = false;
                };
        }

        /// <summary>
        /// Clicking can move the layout of the labels, so the HUD position is recomputed.
        /// </summary>
        void ActiveLayersMap_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only repositions lbl; the coordinates themselves are refreshed on move and on
            // release.
            UpdateHud();
        }

        /// <summary>
        /// Without the button check every hover would rewrite the coordinate label even though the
        /// map is not moving.
        /// </summary>
        void ActiveLayersMap_MouseMove(object sender, MouseEventArgs e)
        {
            // while dragging the coordinates follow the map
            if (e.LeftButton == MouseButtonState.Pressed)
                UpdateMask();
        }

        /// <summary>
        /// Runs once per drag when it ends, so the network-bound place lookup happens at most once
        /// per release instead of on every mouse move.
        /// </summary>
        void ActiveLayersMap_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Writes the final map centre into the coordinate label before the place text is
            // refreshed.
            UpdateMask();

            // IsChecked is a nullable bool, so comparing with true treats both unchecked and
            // indeterminate as off.
            if (chReverseGeocoding.IsChecked == true)
            {
                // Looks up the place for the centre the drag ended on, not for the point under the
                // mouse.
                var locations = LocationService.Instance.Find(new Location(ActiveLayersMap.Position.Lat, ActiveLayersMap.Position.Lng));
                // A found place shows its name, otherwise the centre is rounded to four decimals,
                // e.g. 52.520008 / 13.404954 shows as 52.52 / 13.405.
                lbl.Content = locations != null ? IMLocal.Text("near {0}", locations.Name) : IMLocal.Text("lat/lng: {0}/{1}", Math.Round(ActiveLayersMap.Position.Lat, 4), Math.Round(ActiveLayersMap.Position.Lng, 4));
            }

            // Called last so lbl is placed using lblCoordinate's current height after its text may
            // have changed.
            UpdateHud();
        }

        /// <summary>
        /// Wheel zooming does not move the centre, so only the HUD is repositioned here.
        /// </summary>
        void ActiveLayersMap_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zoom changes are also caught by OnMapZoomChanged, so the HUD can be updated twice
            // for one wheel step; both calls give the same placement.
            UpdateHud();
        }

        /// <summary>
        /// Covers zoom changes that do not come from the wheel, such as zoom set in code.
        /// </summary>
        void ActiveLayersMap_OnMapZoomChanged()
        {
            UpdateHud();
        }

        void watcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
        }

        private void DoWorkEventArgs()
        {
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Called for its side effect on lblCoordinate; the returned GlobalPosition is discarded.
        /// </summary>
        private void UpdateMask()
        {
            // the form shows the map's position
            ConstructGlobalPosition(ActiveLayersMap.Position.Lat, ActiveLayersMap.Position.Lng);
        }

        #endregion

        #region Collector

        /// <summary>
        /// Builds the position and, as a side effect, writes it to lblCoordinate rounded to five
        /// decimals, e.g. 48.1371549 becomes 48.13715; callers that only need the label ignore the
        /// return value.
        /// </summary>
        private GlobalPosition ConstructGlobalPosition(double latitude, double longitude)
        {
            // Globale Position holen
            var globalPosition = new GlobalPosition()
                {
                    Latitude = latitude,
                    Longitude = longitude
                };

            // Parameter aktualisieren
            lblCoordinate.Content =
                IMLocal.Text("latitude / longitude\r\n{0}        {1}", Math.Round(globalPosition.Latitude, 5),
                    Math.Round(globalPosition.Longitude, 5));

            // Ergebnis zurückgeben
            return globalPosition;
        }

        /// <summary>
        /// Keeps lbl directly under lblCoordinate; it depends on lblCoordinate's margin, which the
        /// window's Loaded handler sets from the window's actual width.
        /// </summary>
        private void UpdateHud()
        {
            //---------
            // Text
            //---------

            // HUD Text positionieren
            Canvas.SetLeft(lbl, lblCoordinate.Margin.Left);
            // A 4 pixel gap under the coordinate label; with a top margin of 8 and a label height
            // of 40, lbl lands at 52.
            Canvas.SetTop(lbl, lblCoordinate.Margin.Top + lblCoordinate.ActualHeight + 4);
        }

        /// <summary>
        /// Locate Near Via Waypoint
        /// </summary>

        public static string GetLocationFromPoint(double latitude, double longitude)
        {
            // Overpass XML
            string overpassXML = null;

            // The request runs on a pool thread, but the method waits for it below, so the whole
            // call blocks the caller until the reply or the retries run out.
            System.Threading.Tasks.Task makeRequest01 = null;

            // Make Request
            makeRequest01 = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // Error Counter
                    var errorCounter = 0;

                    // Retry Loop
                    while (true)
                    {
                        // Placemarks
                        try
                        {
                            // Construct Http Request
                            var httpRequest = (HttpWebRequest) WebRequest.Create("http://www.overpass-api.de/api/xapi?is_in%5B" +
                                                                                  Math.Round(latitude, 4).ToString()
                                                                                      .Replace(
                                                                                          ",", ".") + "%2C" + Math.Round(
                                                                                              longitude, 4).ToString()
                                                                                              .Replace(",", ".") +
                                                                                  "%5D");

                            // Get the Response
                            using (var httpResponse = (HttpWebResponse) httpRequest.GetResponse())
                            {
                                // get Stream
                                using (var responseStream = httpResponse.GetResponseStream())
                                {
                                    // Get Encoding (the answer is XML in UTF-8)
                                    var streamEncoding = Encoding.UTF8;

                                    // Load OSM
                                    overpassXML = new StreamReader(responseStream, streamEncoding).ReadToEnd();
                                }
                            }

                            // A successful read leaves the loop at once; overpassXML now holds the
                            // full reply text.
                            break;
                        }
                            // Fehler
                        catch (WebException)
                        {
                            // If counter is under 5
                            if (errorCounter < 5)
                            {
                                // Increment Counter
                                ++errorCounter;

                                // Retry in a bitt
                                System.Threading.Thread.Sleep(500);

                                // Retry
                                continue;
                            }

                            // After five retries, so six attempts and about 2.5 seconds of
                            // sleeping in total, the loop ends with overpassXML still null, which
                            // the check below turns into an empty string. Exceptions other than
                            // WebException are not caught here and end the task as faulted.
                            break;
                        }
                    }
                });

            // Run Request (a failure inside is looked at below)
            try
            {
                // A faulted task rethrows on Wait as an AggregateException; it is swallowed here
                // and detected afterwards through makeRequest01.Exception.
                makeRequest01.Wait();
            }
            catch (AggregateException)
            {
            }

            // No results, no business here
            if (overpassXML == null || makeRequest01.Exception != null)
                return "";

            // Create Xml Document
            var xDocument = new XmlDocument();
            // With no resolver set, loading does not fetch external DTDs or entities that the
            // reply might reference.
            xDocument.XmlResolver = null;

            // Try To Load File
            try
            {
                // Load Xml Document
                xDocument.Load(new StringReader(overpassXML));
            }

                // Cannot read? fail!
            catch (XmlException)
            {
                // Debug Message
                Console.WriteLine(@"Failure To Load Xml Data:

                    {0}", overpassXML);

                // Return Empty String
                return "";
            }

            // Any other failure
            catch (Exception)
            {
                // Debug Message
                Console.WriteLine(@"Failure To Load Xml Data: UNKOWN SCOPE");

                // Return Empty String
                return "";
            }

            // Final List
            var finalList = new List<KeyValuePair<long, string>>();

            // Search through Area
            foreach (XmlNode xmlNode01 in xDocument.ChildNodes)
            {
                // Documents
                if (xmlNode01.Name == "osm")
                {
                    // Populate Final List
                    foreach (XmlNode xmlNode02 in xmlNode01.ChildNodes)
                    {
                        // Area?
                        if (!xmlNode02.Name.Contains("area"))
                            continue;

                        // Name
                        string name = null;

                        // Nodes
                        foreach (XmlNode xmlNode03 in xmlNode02.ChildNodes)
                        {
                            // Is Tag?
                            if (xmlNode03.Name != "tag")
                                continue;

                            // Everything Search
                            foreach (XmlAttribute xmlAttribute in xmlNode03.Attributes)
                            {
                                // No k attribute, get outta here
                                if (xmlAttribute.Name != "k")
                                    continue;

                                // Add If second part exists
                                switch (xmlAttribute.Value)
                                {
                                    // Europa Europa
                                    case "suburb":

                                        // Make a final draft for name
                                        name = xmlNode03.Attributes[1].Value;
                                        // Inside a switch, break only leaves the switch; the
                                        // attribute loop goes on. The name comes from the tag's
                                        // second attribute, so the reply is expected to give each
                                        // tag its key first and its value second.
                                        break;

                                    // Any of these three keys sets the name, and a later matching
                                    // tag in the same area overwrites an earlier one, so the last
                                    // such tag in document order wins.
                                    case "state_district":

                                        // Make a final draft for name
                                        name = xmlNode03.Attributes[1].Value;
                                        // Same handling as suburb; the keys have no priority among
                                        // themselves.
                                        break;

                                    // A generic name tag also counts; for areas carrying several
                                    // of these tags, tag order in the reply decides the result.
                                    case "name":

                                        // Make a final draft for name
                                        name = xmlNode03.Attributes[1].Value;
                                        // An area with none of these keys is still added with a
                                        // null name, and the final selection skips it.
                                        break;
                                }
                            }
                        }

                        // Final List
                        finalList.Add(new KeyValuePair<long, string>(
                            Convert.ToInt64(xmlNode02.Attributes[0].Value),
                            name));
                    }
                }
            }

            // Remove Duplicates
            finalList = finalList.Distinct().ToList();

            // Sort By
            finalList = finalList.OrderByDescending(x => x.Key).ToList();

            // Iterate thru Keys and get the first that has a name
            var firstKey = finalList.Select(x => x.Value).FirstOrDefault(x => x != null);

            // Has new ID
            return firstKey ?? "";
        }

        #endregion
    }
}

// Stand-in for GMap.NET (a map control whose tiles come from outside map servers; not served by any package
// registry): the control keeps position, zoom and provider, raises its events and draws a plain surface.
// Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    public delegate void MapZoomChanged();

    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) : this()
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; private set; }

        public double Lng { get; private set; }
    }

    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat) : this()
        {
            Lat = lat;
            Lng = lng;
            WidthLng = widthLng;
            HeightLat = heightLat;
        }

        public double Lat { get; private set; }

        public double Lng { get; private set; }

        public double WidthLng { get; private set; }

        public double HeightLat { get; private set; }
    }
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
    }

    public sealed class BingMapProvider : GMapProvider
    {
        public static readonly BingMapProvider Instance = new BingMapProvider();
    }

    public sealed class BingSatelliteMapProvider : GMapProvider
    {
        public static readonly BingSatelliteMapProvider Instance = new BingSatelliteMapProvider();
    }

    public sealed class GoogleMapProvider : GMapProvider
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();
    }

    public sealed class GoogleTerrainMapProvider : GMapProvider
    {
        public static readonly GoogleTerrainMapProvider Instance = new GoogleTerrainMapProvider();
    }
}

namespace GMap.NET.WindowsPresentation
{
    /// <summary>A named group of map layers, shown while enabled.</summary>
    public class GMapLayerGroup
    {
        public GMapLayerGroup(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Enabled { get; set; }
    }

    /// <summary>The map: dragging with DragButton moves the position, the wheel zooms.</summary>
    public class GMapControl : Border
    {
        private int _zoom = 10;
        private Point? _dragStart;

        public GMapControl()
        {
            GMapLayers = new List<GMapLayerGroup>();
            MapContent = new Grid() { Background = Brushes.LightSteelBlue };
            Child = MapContent;
        }

        public event MapZoomChanged OnMapZoomChanged;

        public GMapProvider MapProvider { get; set; }

        /// <summary>
        /// Setting Position in this stub only stores it, whereas the real control recentres its map
        /// and raises its position-changed event.
        /// </summary>
        public PointLatLng Position { get; set; }

        public MouseButton DragButton { get; set; }

        public RectLatLng SelectedArea { get; set; }

        public List<GMapLayerGroup> GMapLayers { get; private set; }

        public FrameworkElement MapContent { get; private set; }

        public ImageSource ToImageSource(int width, int height)
        {
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(this), null, new Rect(0, 0, width, height));
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.ChangedButton == DragButton)
            {
                _dragStart = e.GetPosition(this);
                CaptureMouse();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart == null)
            {
                return;
            }
            // a world of 256 pixels at zoom 0, doubling with each zoom level
            Point point = e.GetPosition(this);
            // Latitude moves linearly here, whereas the real control pans through its Mercator
            // projection, where one pixel spans fewer degrees of latitude away from the equator.
            double degreesPerPixel = 360.0 / (256 << _zoom);
            Position = new PointLatLng(
                Math.Max(-85, Math.Min(85, Position.Lat + (point.Y - _dragStart.Value.Y) * degreesPerPixel)),
                Position.Lng - (point.X - _dragStart.Value.X) * degreesPerPixel);
            _dragStart = point;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.ChangedButton == DragButton && _dragStart != null)
            {
                _dragStart = null;
                ReleaseMouseCapture();
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            int zoom = Math.Max(0, Math.Min(20, _zoom + (e.Delta > 0 ? 1 : -1)));
            if (zoom != _zoom)
            {
                _zoom = zoom;
                if (OnMapZoomChanged != null)
                {
                    OnMapZoomChanged();
                }
            }
        }
    }
}

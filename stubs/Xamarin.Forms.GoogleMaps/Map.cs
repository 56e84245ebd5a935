// Stand-in for Xamarin.Forms.GoogleMaps' Map: it keeps the region it was last moved to, and once
// the camera has settled there (posted to the main thread, as a real camera stops later) it raises
// CameraIdled with the camera's target.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType
    {
        Street
    }

    public class Map : View
    {
        public MapType MapType { get; set; }
        public MapSpan VisibleRegion { get; private set; }

        public event EventHandler<CameraIdledEventArgs> CameraIdled;

        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
            var position = new CameraPosition(mapSpan.Center);
            Device.BeginInvokeOnMainThread(() => CameraIdled?.Invoke(this, new CameraIdledEventArgs(position)));
        }
    }

    public sealed class CameraPosition
    {
        public CameraPosition(Position target)
        {
            Target = target;
        }

        public Position Target { get; }
    }

    public sealed class CameraIdledEventArgs : EventArgs
    {
        public CameraIdledEventArgs(CameraPosition position)
        {
            Position = position;
        }

        public CameraPosition Position { get; }
    }
}

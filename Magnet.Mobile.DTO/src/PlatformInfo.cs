/*
 * Pairs a device type with a socket timeout value.
 */
namespace Magnet.Mobile.DTO
{
    using System;

    public class PlatformInfo
    {
        public DeviceType DeviceType { get; set; }
        public TimeSpan SocketTimeout { get; set; }
    }
}

/*
 * Describes the running client: its DeviceType and a TimeSpan timeout for socket operations.
 */
using System;

namespace Magnet.Mobile.DTO
{
    public class PlatformInfo
    {
        #region ctor

        public PlatformInfo()
        {
            
        }

        #endregion

        #region Properties

        public DeviceType DeviceType { get; set; }
        public TimeSpan SocketTimeout { get; set; }

        #endregion
    }
}

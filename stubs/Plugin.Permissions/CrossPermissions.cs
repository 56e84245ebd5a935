// Stand-in for Plugin.Permissions: permission status as the Android device answers it. The device's
// setting DEVICE_PERMISSIONS lists the granted permissions ("location,camera"); unset, all are granted.
// A request shows no dialog: the device's setting is the user's answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        LocationWhenInUse
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Restricted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new DevicePermissions();

        private class DevicePermissions : IPermissions
        {
            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            {
                return Task.FromResult(StatusOf(permission));
            }

            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
            {
                return Task.FromResult(permissions.Distinct().ToDictionary(p => p, StatusOf));
            }

            private static PermissionStatus StatusOf(Permission permission)
            {
                var granted = Environment.GetEnvironmentVariable("DEVICE_PERMISSIONS");
                if (granted == null)
                    return PermissionStatus.Granted;
                // LocationWhenInUse, the one permission the app asks for, is the device's "location".
                return granted.Split(',').Any(p => string.Equals(p.Trim(), "location", StringComparison.OrdinalIgnoreCase))
                    ? PermissionStatus.Granted
                    : PermissionStatus.Denied;
            }
        }
    }
}

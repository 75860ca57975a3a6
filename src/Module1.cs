/*
 * Tracks which device ids the virtual surround feature serves, from Feature_Init until
 * Feature_DeInit, and lets AudFXVSurr_SetEnabled write a device's switch only for devices in that
 * table; before Init or after DeInit, adds and removes do nothing and enabling returns false.
 */
using System.Collections.Concurrent;
using ValdeNia_ManagedCommon;

namespace Resolver
{
    //native half of the virtual surround feature: the table of the devices it serves
    public static unsafe class Module1
    {
        private static ConcurrentDictionary<int, bool> devices;

        public static void Feature_Init()
        {
            devices = new ConcurrentDictionary<int, bool>();
        }
        public static void Feature_DeInit()
        {
            devices = null;
        }
        public static void Feature_AddDevice(sDeviceInst* pDevice)
        {
            devices?.TryAdd(pDevice->Device, true);
        }
        public static void Feature_RemoveDevice(sDeviceInst* pDevice)
        {
            devices?.TryRemove(pDevice->Device, out _);
        }
        public static bool AudFXVSurr_SetEnabled(sDeviceInst* pDevice, bool enabled)
        {
            // The field is read once, so a DeInit that runs between the null check and ContainsKey
            // cannot cause a null dereference.
            var table = devices;
            if (table == null || !table.ContainsKey(pDevice->Device))
            {
                return false;
            }
            AudioDevice.VirtualSurround[pDevice->Device] = enabled;
            return true;
        }
    }
}

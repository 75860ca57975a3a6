// Stand-ins for the audio service's own libraries, which are not to be had here, and for the
// audio device itself: only the members that Module.cs and Module1 use.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Common.DeviceDetection;
using SimpleInjector;

namespace SimpleInjector.Packaging
{
    public interface IPackage
    {
        void RegisterServices(Container container);
    }
}

namespace Common.DeviceDetection
{
    public class DeviceDetection_EventArgs : EventArgs
    {
        public int Device { get; set; }
    }
}

namespace Common.Internal
{
    public interface IDeviceFeatureResolver<T>
    {
        bool Add(ref T rpItem);
        bool Delete(T pItem);
        bool Set(T pItem);
        void DeviceAdded(DeviceDetection_EventArgs args);
        void DeviceRemoved(DeviceDetection_EventArgs args);
        int Id { get; set; }
    }
}

namespace Common.DeviceCallbacks
{
    public interface IAudioVolumeCallback
    {
    }
}

namespace Contract.Audio.DolbySpeakerLib
{
    public class DolbySpeaker
    {
        public int Device { get; set; }
        public int State { get; set; }
    }
}

namespace ValdeNia_ManagedCommon
{
    //native device instance
    public struct sDeviceInst
    {
        public int Device;
    }

    //allocates a native sDeviceInst for a device; Dispose frees it
    public unsafe class CDeviceInstM : IDisposable
    {
        private sDeviceInst* inst;

        public CDeviceInstM(int device)
        {
            inst = (sDeviceInst*)Marshal.AllocHGlobal(sizeof(sDeviceInst));
            inst->Device = device;
        }
        public IntPtr DeviceInst() { return (IntPtr)inst; }
        public void Dispose() { Marshal.FreeHGlobal((IntPtr)inst); inst = null; }
    }

    //the audio device: each device's virtual surround switch (on/off)
    public static class AudioDevice
    {
        public static readonly ConcurrentDictionary<int, bool> VirtualSurround = new ConcurrentDictionary<int, bool>();
    }
}

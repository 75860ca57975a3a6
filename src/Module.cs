/*
 * Bridges a Dolby speaker virtual-surround feature between a SimpleInjector container and native
 * Module1 calls. Constructing the package initializes the native feature. RegisterServices appends
 * a singleton resolver to the IDeviceFeatureResolver<DolbySpeaker> collection, and disposing the
 * package de-initializes the feature. The resolver forwards device arrival and removal to the
 * native layer and turns a speaker's State into enabling or disabling virtual surround on that
 * device.
 */
using System;
using System.Collections.Concurrent;
using Common.Internal;
using Common.DeviceDetection;
using ValdeNia_ManagedCommon;
using Common.DeviceCallbacks;
using SimpleInjector;
using SimpleInjector.Advanced;
using SimpleInjector.Packaging;
using Contract.Audio.DolbySpeakerLib;



namespace Resolver
{
    public class AFXVSurrResolver : IDeviceFeatureResolver<DolbySpeaker>, IDisposable
    {
        private int id;

        //internal functions single point of interaction (accesses module internal)
        private void callbackInit()
        {

        }
        

        //external interface functions (AFX Interface source)
        public virtual bool Add(ref DolbySpeaker rpItem)
        {
            return false;
        }
        public virtual bool Delete(DolbySpeaker pItem)
        {
            return false;
        }
        public virtual bool Set(DolbySpeaker pItem)
        {
            // Starts true but is replaced by the native call's return value whenever that call
            // returns.
            bool result = true;
            unsafe
            {
                // The managed device wrapper lives only for this call, so the raw sDeviceInst
                // pointer taken from it is used only inside this using block.
                using (var device = new CDeviceInstM(pItem.Device))
                {
                    // Only State 0 disables surround; any other value, such as 2, enables it.
                    if (pItem.State == 0)
                    {
                        result = Module1.AudFXVSurr_SetEnabled((sDeviceInst*)device.DeviceInst(), false);
                    }
                    else
                    {
                        result = Module1.AudFXVSurr_SetEnabled((sDeviceInst*)device.DeviceInst(), true);
                    }
                }
            }
            return result;
        }

        //AFX Implementation Callbacks per device via Device Detection callback
        public virtual void DeviceAdded(DeviceDetection_EventArgs args)
        {
            unsafe
            {
                using (var device = new CDeviceInstM(args.Device))
                {
                    // Each detection event builds its own wrapper, and the native layer gets the
                    // pointer only while that wrapper is alive.
                    Module1.Feature_AddDevice((sDeviceInst*)device.DeviceInst());
                }
            }
        }
        public virtual void DeviceRemoved(DeviceDetection_EventArgs args)
        {
            unsafe
            {
                using (var device = new CDeviceInstM(args.Device))
                {
                    Module1.Feature_RemoveDevice((sDeviceInst*)device.DeviceInst());
                }
            }
        }
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public IAudioVolumeCallback m_pIWsCb;

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    }
    public class CAudioEffectsVSurrPackage : IPackage, IDisposable 
    {
        //internal functions single point of interaction (accesses module internal)
        public CAudioEffectsVSurrPackage()
        {
            // Native setup runs at construction, before the container can create any resolver, and
            // Dispose(true) pairs with it through Feature_DeInit.
            Module1.Feature_Init();
        }
        private void deinit()
        {
            Module1.Feature_DeInit();
        }

        //external interface functions (AFX Interface source)
        public virtual void RegisterServices(Container container)
        {
            // Appending keeps any other resolvers registered for the same service, and the
            // singleton lifestyle makes the container share one AFXVSurrResolver instance.
            container.AppendToCollection(typeof(IDeviceFeatureResolver<DolbySpeaker>), Lifestyle.Singleton.CreateRegistration<AFXVSurrResolver>(container));
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only when disposing is true and makes the same call as deinit().
                Module1.Feature_DeInit();
            }
        }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

    }
}

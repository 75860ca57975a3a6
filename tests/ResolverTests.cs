/*
 * Drives the package's speaker resolver the way the audio service does. xUnit makes a new class
 * instance for each test, so each test gets its own container and package, and Dispose releases
 * the package afterwards. The switch table AudioDevice.VirtualSurround is static and shared by all
 * tests, so each test uses different device ids.
 */
using System;
using System.Linq;
using Common.DeviceDetection;
using Common.Internal;
using Contract.Audio.DolbySpeakerLib;
using Resolver;
using SimpleInjector;
using ValdeNia_ManagedCommon;
using Xunit;

public class ResolverTests : IDisposable
{
    private readonly CAudioEffectsVSurrPackage package = new CAudioEffectsVSurrPackage();
    private readonly IDeviceFeatureResolver<DolbySpeaker> resolver;

    //joins the package as the audio service does
    public ResolverTests()
    {
        var container = new Container();
        package.RegisterServices(container);
        // Single throws unless exactly one resolver is registered.
        resolver = container.GetAllInstances<IDeviceFeatureResolver<DolbySpeaker>>().Single();
    }
    public void Dispose() { package.Dispose(); }

    private bool Set(int device, int state) { return resolver.Set(new DolbySpeaker { Device = device, State = state }); }

    [Fact]
    public void SetSwitchesOnlyAddedDevices()
    {
        resolver.DeviceAdded(new DeviceDetection_EventArgs { Device = 1 });
        Assert.True(Set(1, 1));
        Assert.True(AudioDevice.VirtualSurround[1]);
        Assert.True(Set(1, 0));
        Assert.False(AudioDevice.VirtualSurround[1]);
        // Device 2 was never added, so the call is refused and no switch entry is created for it.
        Assert.False(Set(2, 1));
        Assert.False(AudioDevice.VirtualSurround.ContainsKey(2));
        resolver.DeviceRemoved(new DeviceDetection_EventArgs { Device = 1 });
        Assert.False(Set(1, 1));
        // The value false left by Set(1, 0) remains: removing a device stops further Set calls but
        // leaves its last switch value in place.
        Assert.False(AudioDevice.VirtualSurround[1]);
    }

    [Fact]
    public void AddAndDeleteAreRefused()
    {
        var item = new DolbySpeaker { Device = 3 };
        Assert.False(resolver.Add(ref item));
        Assert.False(resolver.Delete(item));
    }

    [Fact]
    public void DisposedPackageRefusesSet()
    {
        resolver.DeviceAdded(new DeviceDetection_EventArgs { Device = 4 });
        package.Dispose();
        // Device 4 was added before Dispose, but Set is still expected to be refused afterwards.
        Assert.False(Set(4, 1));
    }
}

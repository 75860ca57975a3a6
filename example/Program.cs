// Does the audio service's part: loads the package into a container and hands each line of
// standard input (add N, remove N, set N STATE) to every resolver it registered.
using System;
using Common.DeviceDetection;
using Common.Internal;
using Contract.Audio.DolbySpeakerLib;
using Resolver;
using SimpleInjector;
using ValdeNia_ManagedCommon;

var container = new Container();
var package = new CAudioEffectsVSurrPackage();
package.RegisterServices(container);
var resolvers = container.GetAllInstances<IDeviceFeatureResolver<DolbySpeaker>>();
string line;
while ((line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int device = int.Parse(word[1]);
    var detected = new DeviceDetection_EventArgs { Device = device };
    bool refused = false;
    foreach (var resolver in resolvers)
    {
        if (word[0] == "add")
        {
            resolver.DeviceAdded(detected);
        }
        else if (word[0] == "remove")
        {
            resolver.DeviceRemoved(detected);
        }
        else if (word[0] == "set")
        {
            refused |= !resolver.Set(new DolbySpeaker { Device = device, State = int.Parse(word[2]) });
        }
    }
    AudioDevice.VirtualSurround.TryGetValue(device, out bool on);
    Console.WriteLine($"{line}: {(refused ? "refused; " : "")}device {device} virtual surround {(on ? "on" : "off")}");
}
package.Dispose();

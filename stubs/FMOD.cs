// Stand-in for the FMOD audio runtime and its Unity integration, which can't be had here: a VCA keeps
// the volume set on it, as linear gain, and nothing is played.
using System.Collections.Generic;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly Dictionary<string, FMOD.Studio.VCA> vcas = new Dictionary<string, FMOD.Studio.VCA>();

        public static FMOD.Studio.VCA GetVCA(string path)
        {
            if (!vcas.TryGetValue(path, out var vca))
            {
                vcas[path] = vca = new FMOD.Studio.VCA();
            }
            return vca;
        }
    }
}

namespace FMOD.Studio
{
    public struct EventInstance
    {
    }

    public class VCA
    {
        float volume = 1;

        public void setVolume(float volume) => this.volume = volume;

        public float getVolume() => volume;
    }
}

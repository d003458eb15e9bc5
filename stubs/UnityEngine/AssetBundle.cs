// Stand-in for UnityEngine.AssetBundle (the engine's bundle format cannot be had here). A stand-in
// bundle file holds one asset as the Resources folder keeps it: a view's text, a PNG/JPEG image, a
// WAV/OGG/MP3 sound, or a text or data file, copied under the bundle's name. Its main asset is built
// by the same code that Resources uses, of the kind that the bytes themselves tell: image and sound
// headers, and a view's first line, its root ".". There is no other bundle format.
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle
    {
        internal AssetBundle(string name, byte[] bytes)
        {
            mainAsset = Resources.Build(name, Kind(bytes), bytes, typeof(Object));
        }

        public Object mainAsset { get; private set; }

        /// <summary>Drops the bundle; the asset already taken from it stays, as the game asks (false).</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            mainAsset = null;
        }

        /// <summary>The file extension that the bytes' kind stands for.</summary>
        private static string Kind(byte[] b)
        {
            if (Starts(b, 0x89, (byte)'P', (byte)'N', (byte)'G'))
            {
                return ".png";
            }
            if (Starts(b, 0xFF, 0xD8, 0xFF))
            {
                return ".jpg";
            }
            if (Starts(b, Encoding.ASCII.GetBytes("RIFF")) && b.Length >= 12 && Encoding.ASCII.GetString(b, 8, 4) == "WAVE")
            {
                return ".wav";
            }
            if (Starts(b, Encoding.ASCII.GetBytes("OggS")))
            {
                return ".ogg";
            }
            if (Starts(b, Encoding.ASCII.GetBytes("ID3")) || (b.Length > 1 && b[0] == 0xFF && (b[1] & 0xE0) == 0xE0))
            {
                return ".mp3";
            }
            string firstLine = Encoding.UTF8.GetString(b).Split('\r', '\n')[0];
            string root = firstLine.Split(' ', '\t')[0].TrimStart('!');
            return root == "." ? ".prefab" : ".txt";
        }

        private static bool Starts(byte[] b, params byte[] head)
        {
            return b.Length >= head.Length && head.SequenceEqual(b.Take(head.Length));
        }
    }
}

// Stand-in for the RuntimeAudioClipLoader asset: loads a sound file at run time. The clip is
// named after the file (no samples are decoded); a missing file gives null and an error log.
using System.IO;
using UnityEngine;

namespace RuntimeAudioClipLoader
{
    public static class Manager
    {
        public static AudioClip Load(string path, bool doStream, bool loadInBackground, bool useCache)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("RuntimeAudioClipLoader: file not found: " + path);
                return null;
            }
            return AudioClip.Create(Path.GetFileNameWithoutExtension(path), 1, 1, 44100, false);
        }
    }
}

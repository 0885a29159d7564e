// Stand-in for the platform library's audio device.
using LabCavePlatform.DesignPatterns;
using UnityEngine;

namespace LabCavePlatform.Audio
{
    public class AudioManager : Singleton<AudioManager>
    {
        private float _volume = 1f;

        public float Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public void PlayAudio(string sound, bool loop, float volume, float delay)
        {
            Debug.Log("Audio: play " + sound);
        }

        public void StopAudio(string sound)
        {
            Debug.Log("Audio: stop " + sound);
        }
    }
}

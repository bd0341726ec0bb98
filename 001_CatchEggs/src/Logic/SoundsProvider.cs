using System.Collections.Generic;
using CatchEggs.Model;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace CatchEggs.Logic
{
    public class SoundsProvider
    {
        Dictionary<SoundType, SoundEffect> sounds;
        bool soundEnabled;

        /// <summary>
        /// All three sounds are loaded once here; the sound setting is read only at construction,
        /// so changes apply to the next game.
        /// </summary>
        public SoundsProvider()
        {
            sounds = new Dictionary<SoundType, SoundEffect>();
            sounds.Add(SoundType.Missed, SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/missed.wav")));
            sounds.Add(SoundType.Change, SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/change.wav")));
            sounds.Add(SoundType.Collected, SoundEffect.FromStream(TitleContainer.OpenStream("Sounds/collected.wav")));
            soundEnabled = new SettingsProvider().SoundEnabled;
        }

        public void PlaySound(SoundType soundType)
        {
            // A new instance per call lets sounds overlap instead of cutting each other off.
            if (soundEnabled)
                sounds[soundType].CreateInstance().Play();
        }
    }
}

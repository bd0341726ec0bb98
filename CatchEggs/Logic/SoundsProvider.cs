/*
 * Loads three sound effects once from the app package and plays them by SoundType when sound is
 * enabled.
 */
using System.Collections.Generic;
using System.IO;
using CatchEggs.Model;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace CatchEggs.Logic
{
    public class SoundsProvider
    {
        Dictionary<SoundType, SoundEffect> sounds;
        bool soundEnabled;

        public SoundsProvider()
        {
            sounds = new Dictionary<SoundType, SoundEffect>();
            using (Stream missed = TitleContainer.OpenStream("Sounds/missed.wav"))
                sounds.Add(SoundType.Missed, SoundEffect.FromStream(missed));
            using (Stream change = TitleContainer.OpenStream("Sounds/change.wav"))
                sounds.Add(SoundType.Change, SoundEffect.FromStream(change));
            using (Stream collected = TitleContainer.OpenStream("Sounds/collected.wav"))
                sounds.Add(SoundType.Collected, SoundEffect.FromStream(collected));
            // Read once here, so a settings change only affects providers created afterwards.
            soundEnabled = new SettingsProvider().SoundEnabled;
        }

        public void PlaySound(SoundType soundType)
        {
            // Each call makes a new instance, so sounds can overlap; a SoundType not loaded above
            // throws from the dictionary.
            if (soundEnabled)
                sounds[soundType].CreateInstance().Play();
        }
    }
}

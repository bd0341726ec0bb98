/*
 * Keeps the sound flag and the saved game state in the phone's isolated application settings, and
 * reports trial status from the marketplace license. Every property reads and writes the shared
 * static settings store through two generic helpers, so separate instances always see the same
 * values. Reading a missing key stores the default as well as returning it.
 */
using System;
using System.Linq;
using Microsoft.Phone.Marketplace;
using CatchEggs.Model;
using System.ComponentModel;
using System.IO.IsolatedStorage;

namespace CatchEggs.Logic
{
    public class SettingsProvider:INotifyPropertyChanged
    {
        public string ApplicationId
        {
            get
            {
                return "00000000-0000-0000-0000-000000000000";
            }
        }

        public bool SoundEnabled
        {
            get
            {
                return GetValueOrDefault<bool>("SoundEnabled", false);
            }
            set
            {
                SetValue<bool>("SoundEnabled", value);
            }
        }

        public bool IsTrial
        {
            get
            {
                // A new license object is queried on every read, so the trial status is never
                // cached here.
                LicenseInformation li = new LicenseInformation();
                return li.IsTrial();
            }
        }

        public GameState GameState
        {
            get
            {
                return GetValueOrDefault<GameState>("GameState", null);  
            }
            set
            {
                SetValue<GameState>("GameState", value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,args);
            }
        }

        /// <summary>
        /// Updates in place when the key exists, because Add throws on a duplicate key.
        /// </summary>
        private static void SetValue<T>(string key, T value)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                IsolatedStorageSettings.ApplicationSettings[key] = value;
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            }
        }

        private static T GetValueOrDefault<T>(string key, T defaultValue)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                // Throws if the stored value is not a T, so each key must always be written with
                // the same type.
                return (T)IsolatedStorageSettings.ApplicationSettings[key];
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings.Add(key, defaultValue);
                return defaultValue;
            }
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using CatchEggs.Logic;
using CatchEggs.Model;
using CatchEggsClassicModel;
using CatchEggsClassicModel.Tables;
using Microsoft.Xna.Framework.Audio;
using PhoneHost;
using Xunit;

namespace CatchEggs.Tests
{
    /// <summary>
    /// Starts the app on the console phone with no saved game, sound off and no stored results;
    /// what the app writes is kept in Output.
    /// </summary>
    public abstract class PhoneTest
    {
        protected readonly StringWriter Output = new StringWriter();

        protected PhoneTest()
        {
            foreach (DispatcherTimer timer in DispatcherTimer.Running.ToList())
                timer.Stop();
            SettingsProvider settings = new SettingsProvider();
            settings.GameState = null;
            settings.SoundEnabled = false;
            StatisticsRepository repo = new StatisticsRepository();
            repo.DB.Statistics.DeleteAllOnSubmit(repo.DB.Statistics);
            repo.DB.SubmitChanges();
            System.Console.SetOut(Output);
            Answer();
            Program.Start();
        }

        /// <summary>
        /// The lines the player answers the next message boxes with.
        /// </summary>
        protected static void Answer(params string[] answers)
        {
            System.Console.SetIn(new StringReader(string.Join("\n", answers)));
        }

        protected static void Run(params string[] commands)
        {
            foreach (string command in commands)
                Assert.True(Program.Run(command));
        }

        protected static T Find<T>(string name)
        {
            return (T)Program.Page.FindName(name);
        }

        protected static void SaveGame(int points, int lives, PlayerState player, params Egg[] eggs)
        {
            new SettingsProvider().GameState = new GameState { Points = points, Level = points / 25 + 1, Lives = lives, PlayerState = player, Eggs = new List<Egg>(eggs) };
        }

        protected static void StoreResults(params int[] points)
        {
            StatisticsRepository repo = new StatisticsRepository();
            foreach (int p in points)
                repo.DB.Statistics.InsertOnSubmit(new StatisticsEntry { Points = p, Level = 1, StatisticsDate = System.DateTime.Now });
            repo.DB.SubmitChanges();
        }

        /// <summary>
        /// The sounds MonoGame has started; nothing here updates its pool, so none leaves the list.
        /// </summary>
        protected static int PlayingSounds()
        {
            FieldInfo playing = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool")
                .GetField("_playingInstances", BindingFlags.Static | BindingFlags.NonPublic);
            return ((IList)playing.GetValue(null)).Count;
        }
    }
}

/*
 * Runs the rules of one game on a shared GameState. Each Update call catches, advances and adds
 * eggs, counts points and lives, and plays one sound. Setting PlayerState also catches any egg
 * waiting at the player's spot right away, between ticks. The page reads GameState to draw, and it
 * uses the helper methods to look up images and margins by player position or by egg type and
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CatchEggs.Model;
using System.Windows.Media;
using System.Windows;

namespace CatchEggs.Logic
{
    public class GameMaster 
    {
        bool eggsCheckInProgress = false;

        #region Services

        ImagesProvider imagesProvider;
        MarginProvider marginProvider;
        SoundsProvider soundsProvider;
        EggsGenerator eggsGenerator;

        #endregion Services

        /// <summary>
        /// Reads and writes through GameState, so replacing GameState also changes the position.
        /// The setter runs CheckEggs so that a move can catch an egg at once; its catch sound plays
        /// on the next Update, because the flag is cleared only there.
        /// </summary>
        public PlayerState PlayerState { 
            get
            {
                return GameState.PlayerState;
            }
            set
            {
                GameState.PlayerState = value;
                CheckEggs();
            }
        }

        public GameState GameState { get; set; }

        /// <summary>
        /// These flags are set during a tick, or by a catch from the PlayerState setter, and are
        /// cleared at the end of Update. A catch wins over a break when the sound is chosen.
        /// </summary>
        private bool wasBroken;
        private bool wasCatched;

        #region Constructor

        /// <summary>
        /// A new game starts with three lives, no points and level 0; the level first becomes 1
        /// when CheckLevel runs.
        /// </summary>
        public GameMaster()
        {
            GameState = new GameState()
            {
                PlayerState = PlayerState.NotSet,
                Eggs = new List<Egg>(),
                Level = 0,
                Lives = 3,
                Points = 0
            };
            this.imagesProvider = new ImagesProvider();
            this.marginProvider = new MarginProvider();
            this.eggsGenerator = new EggsGenerator();
            this.soundsProvider = new SoundsProvider();
        }

        #endregion Constructor

        #region Operations

        public bool Update()
        {
            // Catching first takes eggs already at Five before UpdateEggs turns them into Broken.
            // New eggs are added last, so they are not advanced in the tick they appear.
            CheckEggs();
            UpdateEggs();
            AddEggs();

            if (wasCatched)
                soundsProvider.PlaySound(SoundType.Collected);
            else if(wasBroken)
                soundsProvider.PlaySound(SoundType.Missed);
            else
                soundsProvider.PlaySound(SoundType.Change);

            wasCatched = wasBroken = false;

            return GameState.Lives > 0;
        }

        private void AddEggs()
        {
            GameState.Eggs.AddRange(eggsGenerator.Generate(GameState.Eggs.Count, GameState.Level));
        }

        /// <summary>
        /// Advances every egg one step. The index steps back after each RemoveAt so the next egg
        /// isn't skipped. An egg moving onto Five at the player's spot is caught at once. An
        /// uncaught egg goes Five, then Broken (miss sound), then ToRemove, where it is removed and
        /// Lives drops, for example from 3 to 2.
        /// </summary>
        private void UpdateEggs()
        {
            for (int ind = 0; ind < GameState.Eggs.Count; ind++)
            {
                GameState.Eggs[ind].Update();
                if (GameState.Eggs[ind].State == EggState.ToRemove)
                {
                    GameState.Eggs.RemoveAt(ind);
                    ind--;
                    GameState.Lives = GameState.Lives - 1;
                }
                else if (GameState.Eggs[ind].State == EggState.Broken)
                {
                    wasBroken = true;
                }
                else if (GameState.Eggs[ind].State == EggState.Five && (int)GameState.Eggs[ind].Type == (int)PlayerState)
                {
                    GameState.Points++;
                    GameState.Eggs.RemoveAt(ind);
                    ind--;
                    wasCatched = true;
                }
            }
        }

        public void CheckEggs()
        {
            if (this.PlayerState != PlayerState.NotSet)
            {
                for (int ind = 0; ind < GameState.Eggs.Count; ind++)
                {
                    // Egg and player are matched by the numeric values of their enums.
                    if (GameState.Eggs[ind].State == EggState.Five && (int)GameState.Eggs[ind].Type == (int)PlayerState)
                    {
                        GameState.Points++;
                        GameState.Eggs.RemoveAt(ind);
                        ind--;
                        wasCatched = true;
                    }
                }
                CheckLevel();
            }
        }

        private void CheckLevel()
        {
            // Integer division: 0 to 24 points give level 1, 25 gives 2 and 50 gives 3.
            GameState.Level = GameState.Points / 25 + 1;
        }


        #endregion Operations

        #region Helpers

        public ImageSource GetPlayerImage()
        {
            return imagesProvider.PlayerImages[this.PlayerState];
        }

        public ImageSource GetEggImage(EggType eggType, EggState eggState)
        {
            return imagesProvider.EggImages[eggType][eggState];
        }

        public Thickness GetEggPosition(EggType eggType, EggState eggState)
        {
            return marginProvider.Margins[eggType][eggState];
        }

        #endregion Helpers

    }
}

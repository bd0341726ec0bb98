/*
 * Loads every bitmap the game draws into lookup tables keyed by player pose, and by egg corner and
 * animation state. Images come from resources embedded in the CatchEggs assembly through relative
 * pack URIs, and each entry gets its own BitmapImage even when files repeat. All tables are filled
 * in the constructor, so callers can index them right after construction. The egg table must hold
 * every type and state the game asks for, since a missing key throws.
 */
using System;
using System.Collections.Generic;
using CatchEggs.Model;
using System.Windows.Media.Imaging;

namespace CatchEggs.Logic
{
    public class ImagesProvider
    {
        /// <summary>
        /// Maps each player pose to its sprite. Only the constructor assigns this property, though
        /// entries can still be changed through the dictionary.
        /// </summary>
        public Dictionary<PlayerState, BitmapImage> PlayerImages { get; private set; }
        /// <summary>
        /// The outer key is the egg's corner and the inner key is its state. The setter is public,
        /// so callers may swap the whole table.
        /// </summary>
        public Dictionary<EggType, Dictionary<EggState, BitmapImage>> EggImages { get; set; }
        
        public ImagesProvider()
        {
            // NotSet maps to the default player.png, so a pose that has not been chosen yet still
            // has an image.
            PlayerImages = new Dictionary<PlayerState, BitmapImage>
            {
                {PlayerState.NotSet, new BitmapImage(new Uri("/CatchEggs;component/Images/Player/player.png", UriKind.Relative))},
                {PlayerState.TopLeft, new BitmapImage(new Uri("/CatchEggs;component/Images/Player/topLeft.png", UriKind.Relative))},
                {PlayerState.TopRight, new BitmapImage(new Uri("/CatchEggs;component/Images/Player/topRight.png", UriKind.Relative))},
                {PlayerState.BottomLeft, new BitmapImage(new Uri("/CatchEggs;component/Images/Player/bottomLeft.png", UriKind.Relative))},
                {PlayerState.BottomRight, new BitmapImage(new Uri("/CatchEggs;component/Images/Player/bottomRight.png", UriKind.Relative))}
            };

            // The empty inner tables are created first because the Add calls below index into
            // them; a missing corner here would throw KeyNotFoundException.
            EggImages = new Dictionary<EggType, Dictionary<EggState, BitmapImage>>
            {
                {EggType.TopLeft, new Dictionary<EggState, BitmapImage>()},
                {EggType.BottomLeft, new Dictionary<EggState, BitmapImage>()},
                {EggType.TopRight, new Dictionary<EggState, BitmapImage>()},
                {EggType.BottomRight, new Dictionary<EggState, BitmapImage>()}
            };

            // Left corners use egg1 to egg5 in order for states One to Five, then a shared broken
            // image.
            EggImages[EggType.TopLeft].Add(EggState.One, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg1.png", UriKind.Relative)));
            EggImages[EggType.TopLeft].Add(EggState.Two, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg2.png", UriKind.Relative)));
            EggImages[EggType.TopLeft].Add(EggState.Three, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg3.png", UriKind.Relative)));
            EggImages[EggType.TopLeft].Add(EggState.Four, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg4.png", UriKind.Relative)));
            EggImages[EggType.TopLeft].Add(EggState.Five, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg5.png", UriKind.Relative)));
            // Add throws ArgumentException if the same state is added twice for a corner.
            EggImages[EggType.TopLeft].Add(EggState.Broken, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/eggBroken.png", UriKind.Relative)));

            EggImages[EggType.BottomLeft].Add(EggState.One, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg1.png", UriKind.Relative)));
            EggImages[EggType.BottomLeft].Add(EggState.Two, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg2.png", UriKind.Relative)));
            EggImages[EggType.BottomLeft].Add(EggState.Three, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg3.png", UriKind.Relative)));
            EggImages[EggType.BottomLeft].Add(EggState.Four, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg4.png", UriKind.Relative)));
            EggImages[EggType.BottomLeft].Add(EggState.Five, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg5.png", UriKind.Relative)));
            EggImages[EggType.BottomLeft].Add(EggState.Broken, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/eggBroken.png", UriKind.Relative)));
            
            EggImages[EggType.TopRight].Add(EggState.One, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg1.png", UriKind.Relative)));
            // Right corners swap the files for Two and Four, showing egg4 at Two and egg2 at Four,
            // while One, Three and Five match the left side.
            EggImages[EggType.TopRight].Add(EggState.Two, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg4.png", UriKind.Relative)));
            EggImages[EggType.TopRight].Add(EggState.Three, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg3.png", UriKind.Relative)));
            EggImages[EggType.TopRight].Add(EggState.Four, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg2.png", UriKind.Relative)));
            EggImages[EggType.TopRight].Add(EggState.Five, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg5.png", UriKind.Relative)));
            EggImages[EggType.TopRight].Add(EggState.Broken, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/eggBroken.png", UriKind.Relative)));

            // BottomRight repeats the TopRight mapping exactly.
            EggImages[EggType.BottomRight].Add(EggState.One, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg1.png", UriKind.Relative)));
            EggImages[EggType.BottomRight].Add(EggState.Two, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg4.png", UriKind.Relative)));
            EggImages[EggType.BottomRight].Add(EggState.Three, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg3.png", UriKind.Relative)));
            EggImages[EggType.BottomRight].Add(EggState.Four, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg2.png", UriKind.Relative)));
            EggImages[EggType.BottomRight].Add(EggState.Five, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/egg5.png", UriKind.Relative)));
            EggImages[EggType.BottomRight].Add(EggState.Broken, new BitmapImage(new Uri("/CatchEggs;component/Images/Eggs/eggBroken.png", UriKind.Relative)));
        }
    }
}

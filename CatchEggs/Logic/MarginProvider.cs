/*
 * Holds screen offsets for each egg corner and state as Thickness values, ordered left, top, right
 * and bottom. Left corners are offset from the left edge and right corners from the right edge by
 * the same horizontal steps, so the two sides mirror. All values are filled in the constructor.
 */
using System.Collections.Generic;
using CatchEggs.Model;
using System.Windows;

namespace CatchEggs.Logic
{
    public class MarginProvider
    {        
        public Dictionary<EggType, Dictionary<EggState, Thickness>> Margins { get; set; }

        public MarginProvider()
        {
            // The inner tables must exist before the Add calls below, which would otherwise throw
            // KeyNotFoundException.
            Margins = new Dictionary<EggType, Dictionary<EggState, Thickness>>
            {
                {EggType.TopLeft, new Dictionary<EggState, Thickness>()},
                {EggType.BottomLeft, new Dictionary<EggState, Thickness>()},
                {EggType.TopRight, new Dictionary<EggState, Thickness>()},
                {EggType.BottomRight, new Dictionary<EggState, Thickness>()}
            };

            // From One to Five the offsets grow, moving the egg inward and down; TopLeft goes from
            // left 55, top 130 to left 145, top 180.
            Margins[EggType.TopLeft].Add(EggState.One, new Thickness(55, 130, 0, 0));
            Margins[EggType.TopLeft].Add(EggState.Two, new Thickness(75, 145, 0, 0));
            Margins[EggType.TopLeft].Add(EggState.Three, new Thickness(100, 155, 0, 0));
            Margins[EggType.TopLeft].Add(EggState.Four, new Thickness(120, 165, 0, 0));
            Margins[EggType.TopLeft].Add(EggState.Five, new Thickness(145, 180, 0, 0));
            // Every Broken entry sits at top 380 and 140 from its own side, whatever the starting
            // corner.
            Margins[EggType.TopLeft].Add(EggState.Broken, new Thickness(140, 380, 0, 0));

            Margins[EggType.BottomLeft].Add(EggState.One, new Thickness(55, 230, 0, 0));
            Margins[EggType.BottomLeft].Add(EggState.Two, new Thickness(75, 245, 0, 0));
            Margins[EggType.BottomLeft].Add(EggState.Three, new Thickness(100, 255, 0, 0));
            Margins[EggType.BottomLeft].Add(EggState.Four, new Thickness(120, 265, 0, 0));
            Margins[EggType.BottomLeft].Add(EggState.Five, new Thickness(145, 280, 0, 0));
            Margins[EggType.BottomLeft].Add(EggState.Broken, new Thickness(140, 380, 0, 0));

            Margins[EggType.TopRight].Add(EggState.One, new Thickness(0, 130, 55, 0));
            Margins[EggType.TopRight].Add(EggState.Two, new Thickness(0, 145, 75, 0));
            Margins[EggType.TopRight].Add(EggState.Three, new Thickness(0, 155, 100, 0));
            Margins[EggType.TopRight].Add(EggState.Four, new Thickness(0, 165, 120, 0));
            Margins[EggType.TopRight].Add(EggState.Five, new Thickness(0, 180, 145, 0));
            Margins[EggType.TopRight].Add(EggState.Broken, new Thickness(0, 380, 140, 0));

            // BottomRight's tops run from 240 to 290, ten more than BottomLeft's at each state,
            // while the horizontal offsets match.
            Margins[EggType.BottomRight].Add(EggState.One, new Thickness(0, 240, 55, 0));
            Margins[EggType.BottomRight].Add(EggState.Two, new Thickness(0, 255, 75, 0));
            Margins[EggType.BottomRight].Add(EggState.Three, new Thickness(0, 265, 100, 0));
            Margins[EggType.BottomRight].Add(EggState.Four, new Thickness(0, 275, 120, 0));
            Margins[EggType.BottomRight].Add(EggState.Five, new Thickness(0, 290, 145, 0));
            Margins[EggType.BottomRight].Add(EggState.Broken, new Thickness(0, 380, 140, 0));
        }
    }
}

/*
 * Produces at most one new egg per call, gated by a coin flip and by a cap on eggs present at once
 * that rises with the level. Generate asks GetMaxItems for the cap and GenerateType for a random
 * corner, and both draw from one Random seeded from the clock.
 */
using System;
using System.Collections.Generic;
using CatchEggs.Model;

namespace CatchEggs.Logic
{
    public class EggsGenerator
    {
        private Random random = new Random((DateTime.Now.Millisecond * DateTime.Now.Second));

        public IList<Egg> Generate(int currentItems, int level)
        {
            var generatedEggs = new List<Egg>();

            // Roughly half of calls skip spawning, but an empty board always gets a try. For
            // example, level 10 with 3 eggs present gives a cap of 3, so no egg is added.
            if (random.NextDouble() > 0.5 || currentItems == 0)
            {
                var maxItems = GetMaxItems(currentItems, level);

                if (maxItems > currentItems)
                {
                    var egg = new Egg();
                    egg.State = EggState.One;
                    egg.Type = GenerateType();
                    generatedEggs.Add(egg);
                }
            }

            return generatedEggs;
        }

        private EggType GenerateType()
        {
            var val = random.NextDouble();

            if (val < 0.25)
                return EggType.TopRight;
            else if (val < 0.50)
                return EggType.TopLeft;
            else if (val < 0.75)
                return EggType.BottomLeft;
            else
                return EggType.BottomRight;
        }

        private int GetMaxItems(int currentItems, int level)
        {
            if (level < 4)
                return 1;
            else if (level < 9)
                return 2;
            else if (level < 15)
                return 3;
            else if (level < 20)
                return 4;
            else
                return 5;
        }
    }
}

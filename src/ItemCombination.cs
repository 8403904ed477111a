using System.Collections.Generic;

namespace EscapeTheCar
{
    //complete list of combinations
    //
    //flashlight+batteries = flashlight with batteries
    //the only reason any of these items are even stored, vs. just being pieces of the world, is so that they can be combined.
    public class ItemCombination
    {
        public Item item1;
        public Item item2;
        public Item result;
        public bool keepItem1;
        public bool keepItem2;

        /// <summary>
        /// null until createCombinations runs; each call builds a fresh list, so calling it again
        /// resets the combinations instead of adding duplicates.
        /// </summary>
        public static List<ItemCombination> itemCombinations;

        public static void createCombinations()
        {
            itemCombinations = new List<ItemCombination>();
            itemCombinations.Add(new ItemCombination(Item.FLASHLIGHT, Item.BATTERIES, Item.FLASHLIGHT_BATTERIES, false, false));
        }

        public ItemCombination(Item item1, Item item2, Item result, bool keepItem1, bool keepItem2)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.result = result;
            this.keepItem1 = keepItem1;
            this.keepItem2 = keepItem2;
        }
    }
}

/*
 * Defines the game's items as static single instances that code compares by reference. createItems
 * builds each one with an ID, name and viewable flag, loads its textures by ID, and fills the
 * items list. Each item owns an ItemInventoryArea of inventory box size.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    public class Item
    {
        public int ID;
        public string name;
        public bool viewable;

        public bool collected;

        public Texture2D displayGraphic; //used in both ItemPickupArea and ItemInventoryArea
        public Texture2D viewableGraphic; //only loaded for itens that are viewable

        public bool attachedToCursor;

        public ItemInventoryArea inventoryArea;

        /// <summary>
        /// Filled in ID order 0 to 8, so an item's index in the list equals its ID.
        /// </summary>
        public static List<Item> items;

        //the items
        public static Item FLASHLIGHT;
        public static Item SMALL_KEY;
        public static Item SCREWDRIVER;
        public static Item BATTERIES;
        public static Item TAPE;
        public static Item FLASHLIGHT_BATTERIES;
        public static Item KNIFE;
        public static Item WIRE_GUIDE;
        public static Item KEY;

        /// <summary>
        /// Must run before any static item is read. Calling it again builds new instances, which no
        /// longer match references held elsewhere.
        /// </summary>
        public static void createItems(ContentManager content)
        {
            FLASHLIGHT = new Item(0, "Flashlight", false, content);
            SMALL_KEY = new Item(1, "Small Key", false, content);
            SCREWDRIVER = new Item(2, "Screwdriver", false, content);
            BATTERIES = new Item(3, "Batteries", false, content);
            TAPE = new Item(4, "Electrical Tape", false, content);
            FLASHLIGHT_BATTERIES = new Item(5, "Flashlight w/ Batteries", false, content);
            KNIFE = new Item(6, "Knife", false, content);
            WIRE_GUIDE = new Item(7, "Wiring Guide", true, content);
            KEY = new Item(8, "Key", false, content);

            items = new List<Item>();
            items.Add(FLASHLIGHT);
            items.Add(SMALL_KEY);
            items.Add(SCREWDRIVER);
            items.Add(BATTERIES);
            items.Add(TAPE);
            items.Add(FLASHLIGHT_BATTERIES);
            items.Add(KNIFE);
            items.Add(WIRE_GUIDE);
            items.Add(KEY);
        }

        public Item(int ID, string name, bool viewable, ContentManager content)
        {
            this.ID = ID;
            this.name = name;
            this.viewable = viewable;

            collected = false;
            attachedToCursor = false;

            inventoryArea = new ItemInventoryArea(null, 0, 0, Inventory.BOX_SIZE, Inventory.BOX_SIZE, this); //ItemInventoryArea is a subclass of CursorArea, so it's scene has to be initialized as null

            // Texture names follow the ID, so the wiring guide (ID 7) loads item7 and, being
            // viewable, item7_viewable.
            displayGraphic = EscapeGame.getTexture("Scenes and Items/item" + ID, content);


            if (viewable == true)
            {
                viewableGraphic = EscapeGame.getTexture("Scenes and Items/item" + ID + "_viewable", content);
            }
        }



    }
}

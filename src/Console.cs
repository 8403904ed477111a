namespace EscapeTheCar
{
    //the centre console: opened and closed by hand like the ashtray, with the flashlight inside
    public class Console : AshtrayLighter
    {
        /// <summary>
        /// Another name for the inherited keyPickup, which here holds the flashlight pickup.
        /// </summary>
        public ItemPickupArea flashlightPickup
        {
            get { return keyPickup; }
            set { keyPickup = value; }
        }

        public Console(Scene scene, int x, int y, int width, int height)
            : base(scene, x, y, width, height, "console", Item.FLASHLIGHT, "flashlight_pickup")
        {
        }
    }
}

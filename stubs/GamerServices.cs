// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and Marketplace), which MonoGame does not
// have and which is not rebuilt here. Only the members that the game calls. Nobody is ever signed in, and the
// Marketplace always answers "trial" (unpaid): neither SimulateTrialMode nor anything in the game unlocks it.

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        private static bool trialMode = true;

        public static bool SimulateTrialMode { get; set; }

        public static bool IsTrialMode
        {
            get { return trialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            //there is no Marketplace here: nothing opens
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}

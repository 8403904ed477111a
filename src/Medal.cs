/*
 * Builds the fixed set of achievement medals once, each with an id from 0 to 4, a name, a
 * description and a texture loaded by id. hasMedal checks a medal against the list of collected
 * ids held in the loaded save file.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    public class Medal
    {
        public int medalID;
        public string medalName;
        public string medalDescription;
        public Texture2D graphic;
        public static List<Medal> medals;

        public static Medal FREEDOM; //complete game normal mode
        public static Medal SOMETHINGS_DIFFERENT; //complete game classic mode
        public static Medal MAKE_HASTE; //complete game under two minutes
        public static Medal SPEED_RUN; //complete game under one minute
        public static Medal EFFICIENT; //complete game under 62 actions

        /// <summary>
        /// Must run after EscapeGame.contentManager is set, because each constructor loads a
        /// texture. Calling it again replaces all five statics and the list.
        /// </summary>
        public static void createMedals()
        {
            FREEDOM = new Medal(0, "Freedom", "Escape in Normal Mode");
            SOMETHINGS_DIFFERENT = new Medal(1, "Something's Different", "Escape in Classic Mode");
            MAKE_HASTE = new Medal(2, "Make Haste", "Escape either mode in under two minutes");
            SPEED_RUN = new Medal(3, "Speed Run", "Escape either mode in under one minute");
            EFFICIENT = new Medal(4, "Efficient", "Escape either mode using less than 62 actions");
            medals = new List<Medal>();
            medals.Add(FREEDOM);
            medals.Add(SOMETHINGS_DIFFERENT);
            medals.Add(MAKE_HASTE);
            medals.Add(SPEED_RUN);
            medals.Add(EFFICIENT);
        }

        public Medal(int id, string inName, string inDesc)
        {
            medalID = id;
            medalName = inName;
            medalDescription = inDesc;
            // The asset name is built from the id, so id 3 loads "medal3".
            graphic = EscapeGame.contentManager.Load<Texture2D>("medal" + id);
        }

        /// <summary>
        /// Matches by id against saveFile.medalsCollected, so saveFile must be loaded. Duplicate
        /// ids in that list do not change the result.
        /// </summary>
        public static bool hasMedal(Medal medal)
        {
            for (int i = 0; i < EscapeGame.saveFile.medalsCollected.Count; i++)
            {
                if (EscapeGame.saveFile.medalsCollected[i] == medal.medalID)
                    return true;
            }
            return false;
        }
    }
}

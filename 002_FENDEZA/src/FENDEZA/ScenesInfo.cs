/*
 * Scene name constants. WindowsInfo.Init uses Courtyard, House, Loading, Update and Sunset as keys
 * for its per-scene window lists.
 */
namespace FENDEZA
{
    public class ScenesInfo
    {
        public const string Start = "Start";
        public const string Loading = "Loading";
        public const string House = "House";
        public const string Courtyard = "Courtyard";
        public const string Update = "Update";
        public const string Sunset = "Sunset";


        public static void Init()
        {

        }

    }
}

/*
 * Holds four integer trip settings (baggage, bento, map and treasure); the parameterless
 * constructor sets all of them to zero.
 */
namespace FENDEZA
{
    public class TripConfig
    {
        public int Baggage;
        public int Bento;
        public int Map;
        public int Treasure;
        
        public TripConfig()
        {
            Baggage = 0;
            Bento = 0;
            Map = 0;
            Treasure = 0;
        }

        public TripConfig(int baggage, int bento, int map, int treasure)
        {
            this.Baggage = baggage;
            this.Bento = bento;
            this.Map = map;
            this.Treasure = treasure;
        }
    }
}

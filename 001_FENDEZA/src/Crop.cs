/*
 * Holds a planted seed's id, its plant time and a counter that the id-and-time constructor sets to
 * 3.
 */
using System;

namespace FENDEZA
{
    public class Crop
    {
        public int seedID;
        public DateTime plantTime;
        public int times;
        
        
        public Crop()
        {
        }

        public Crop(int id, DateTime time)
        {
            seedID = id;
            plantTime = time;
            times = 3;
        }
    }
}

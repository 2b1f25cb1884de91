/*
 * Adds hit points to Item: a treasure is one unit whose State reports 2 once HP falls below half
 * of MaxHP, and 1 otherwise.
 */
namespace FENDEZA
{
    public class Treasure : Item
    {
        public int MaxHP;
        public int HP;

        public Treasure()
        {
        }

        /// <summary>
        /// Treasures always count as one, and HP starts full.
        /// </summary>
        public Treasure(int id, int maxHp) : base(id, 1)
        {
            ID = id;
            MaxHP = maxHp;
            HP = MaxHP;
        }

        public int State
        {
            get
            {
                // Float division avoids rounding: with MaxHP 5, HP 2 gives 2 < 2.5, so State is 2,
                // while HP 3 gives 1.
                if (HP < MaxHP / 2f)
                    return 2;
                return 1;
            }
        }
    }
}

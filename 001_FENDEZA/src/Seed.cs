/*
 * Declares Seed, an Item subtype with no added members.
 */
namespace FENDEZA
{
    public class Seed : Item
    {
        public Seed()
        {
        }

        public Seed(int id, int count) : base(id, count)
        {
        }
    }
}

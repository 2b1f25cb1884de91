/*
 * Changes the profile's Currency balance and refreshes the menu display with wMenu.SetCurrency
 * after each change; the AndSave variants also persist the profile.
 */
namespace FENDEZA
{
    public class Currency
    {
        public static void AddAndSave(int value)
        {
            GameProfile.Profile.Currency += value;
            wMenu.SetCurrency();
            GameProfile.SaveProfile();
        }

        public static bool MinusAndSave(int value)
        {
            // The balance may not go below zero here: with 50 held, a request for 80 returns false
            // and changes nothing, and a request for 50 leaves 0.
            if (GameProfile.Profile.Currency >= value)
            {
                GameProfile.Profile.Currency -= value;
                wMenu.SetCurrency();
                GameProfile.SaveProfile();
                return true;
            }

            return false;
        }
        
        public static void Add(int value)
        {
            // This updates the balance and display but does not save; a later SaveProfile call
            // persists it.
            GameProfile.Profile.Currency += value;
            wMenu.SetCurrency();
        }

        public static bool Minus(int value)
        {
            if (GameProfile.Profile.Currency >= value)
            {
                GameProfile.Profile.Currency -= value;
                wMenu.SetCurrency();
                return true;
            }
            return false;
        }
    }
}

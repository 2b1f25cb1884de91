/*
 * Adjusts the profile's single Currency total and refreshes the menu display through
 * wMenu.SetCurrency after each change; the AndSave variants also save the profile.
 */
using UnityEngine;

namespace FENDEZA
{
    public class Currency
    {
        public Currency() { }
        public static void AddAndSave(int value)
        {
            GameProfile.Profile.Currency += value;
            wMenu.SetCurrency();
            GameProfile.SaveProfile();
        }
        public static bool MinusAndSave(int value)
        {
            // A subtraction that would go below zero is refused with no change: with 10 held,
            // Minus(15) returns false and leaves 10.
            if (GameProfile.Profile.Currency >= value)
            {
                GameProfile.Profile.Currency -= value;
                wMenu.SetCurrency();
                GameProfile.SaveProfile();
                return true;
            }
            else
            {
                return false;
            }
        }
        public static void Add(int value)
        {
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
            else
            {
                return false;
            }
        }
    }
}

/*
 * Scene name strings that WindowsInfo uses as dictionary keys; Start has no entry there, and Init
 * has an empty body.
 */
using UnityEngine;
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

/*
 * Declares DataManager, a class in the global namespace with no members.
 */
using FENDEZA;
using UnityEngine;
using UnityEngine.Networking;

public class DataManager
{

}

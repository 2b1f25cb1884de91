/*
 * Declares Data, a class in the global namespace with no members.
 */
using UnityEngine;

public class Data
{
}

/*
 * Empty class whose only member is a constructor that does nothing.
 */
using UnityEngine;

public class DataManager
{
	public DataManager()
	{

	}
}

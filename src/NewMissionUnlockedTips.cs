/*
 * Empty class that holds no state and has only a parameterless constructor.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NewMissionUnlockedTips
{
	public NewMissionUnlockedTips()
	{
	}
}

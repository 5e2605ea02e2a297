using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static event relay. Each method forwards its arguments to the matching action field and does
/// nothing when no handler is subscribed.
/// </summary>
public static class Messager
{
	/// <summary>
	/// Raised by onAnimalHit with the animal, its hit results and the caller's flag, passed on
	/// unchanged.
	/// </summary>
	public static System.Action<Animal, List<Animal.HitResult>, bool> action_0;

	public static System.Action<Animal> action_1;

	public static System.Action<Animal> action_2;

	public static System.Action<RaycastHit> action_3;

	public static System.Action<object> action_4;

	public static System.Action<LevelManager.LevelState> action_5;

	public static System.Action<Weapon, bool, Vector3> action_6;

	public static System.Action<Weapon, Vector3> action_7;

	public static System.Action<Vector3, string> action_8;

	public static System.Action<bool> action_9;

	/// <summary>
	/// Handlers are read from the static fields at call time, so subscribing or unsubscribing takes
	/// effect on the next event.
	/// </summary>
	public static void onAnimalExited(Animal animal)
	{
		if (action_2 != null)
		{
			action_2(animal);
		}
	}

	public static void onAnimalHit(Animal animal, List<Animal.HitResult> hitResults, bool flag)
	{
		if (action_0 != null)
		{
			action_0(animal, hitResults, flag);
		}
	}

	public static void onAnimalKilled(Animal animal)
	{
		if (action_1 != null)
		{
			action_1(animal);
		}
	}

	public static void onEnvironmentHit(RaycastHit hit)
	{
		if (action_3 != null)
		{
			action_3(hit);
		}
	}

	public static void OnExplosion(Vector3 position, string effectName)
	{
		if (action_8 != null)
		{
			action_8(position, effectName);
		}
	}

	public static void OnLevelEnd(LevelManager.LevelState levelState)
	{
		if (action_5 != null)
		{
			action_5(levelState);
		}
	}

	public static void OnLevelTimeEnd(object sender)
	{
		if (action_4 != null)
		{
			action_4(sender);
		}
	}

	public static void OnStartRocket(Weapon weapon, Vector3 position)
	{
		if (action_7 != null)
		{
			action_7(weapon, position);
		}
	}

	public static void OnWeaponEffect(Weapon weapon, bool flag, Vector3 position)
	{
		if (action_6 != null)
		{
			action_6(weapon, flag, position);
		}
	}

	public static void SetViewMode(bool viewMode)
	{
		if (action_9 != null)
		{
			action_9(viewMode);
		}
	}
}

/*
 * Static event hub: each field is a public delegate that any code can subscribe to, and each
 * method raises one delegate with its arguments unchanged. When nothing has subscribed, the
 * delegate is null, and the matching method checks for that and does nothing. Callers never need
 * to know who is listening. Several method names differ from the event they raise, such as
 * SetViewMode raising OnUseNVG.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Messager
{
	/// <summary>
	/// Raised by onAnimalHit with the animal, its hit results and the fast-playback flag, passed on
	/// unchanged.
	/// </summary>
	public static System.Action<Animal, List<Animal.HitResult>, bool> AnimalHit;

	public static System.Action<Animal> AnimalKilled;

	public static System.Action<Animal> AnimalExited;

	public static System.Action<RaycastHit> EnvironmentHit;

	public static System.Action<object> LevelTimeEnd;

	public static System.Action<LevelManager.LevelState> LevelEnd;

	public static System.Action<Weapon, bool, Vector3> WeaponEffect;

	public static System.Action<Weapon, Vector3> StartRocket;

	public static System.Action<Vector3, string> Exploded;

	public static System.Action<bool> OnUseNVG;

	public static void onAnimalExited(Animal animal)
	{
		if (AnimalExited != null)
		{
			AnimalExited(animal);
		}
	}

	public static void onAnimalHit(Animal animal, List<Animal.HitResult> hitResults, bool fastPlayback)
	{
		if (AnimalHit != null)
		{
			AnimalHit(animal, hitResults, fastPlayback);
		}
	}

	public static void onAnimalKilled(Animal animal)
	{
		if (AnimalKilled != null)
		{
			AnimalKilled(animal);
		}
	}

	public static void onEnvironmentHit(RaycastHit hit)
	{
		if (EnvironmentHit != null)
		{
			EnvironmentHit(hit);
		}
	}

	/// <summary>
	/// Raises Exploded, not an event named after this method.
	/// </summary>
	public static void OnExplosion(Vector3 position, string effectName)
	{
		if (Exploded != null)
		{
			Exploded(position, effectName);
		}
	}

	public static void OnLevelEnd(LevelManager.LevelState levelState)
	{
		if (LevelEnd != null)
		{
			LevelEnd(levelState);
		}
	}

	/// <summary>
	/// The sender is forwarded as a plain object, so subscribers must cast it themselves.
	/// </summary>
	public static void OnLevelTimeEnd(object sender)
	{
		if (LevelTimeEnd != null)
		{
			LevelTimeEnd(sender);
		}
	}

	public static void OnStartRocket(Weapon weapon, Vector3 position)
	{
		if (StartRocket != null)
		{
			StartRocket(weapon, position);
		}
	}

	/// <summary>
	/// The stop flag is passed through as given, so each subscriber decides whether to start or
	/// stop the effect.
	/// </summary>
	public static void OnWeaponEffect(Weapon weapon, bool stop, Vector3 position)
	{
		if (WeaponEffect != null)
		{
			WeaponEffect(weapon, stop, position);
		}
	}

	/// <summary>
	/// Raises OnUseNVG with the flag, so subscribers to that event react to view mode changes.
	/// </summary>
	public static void SetViewMode(bool viewMode)
	{
		if (OnUseNVG != null)
		{
			OnUseNVG(viewMode);
		}
	}
}

/*
 * Holds a damage multiplier (default 1), a kill bonus value, an infrared flag and a name key that
 * GetDisplayBodyName localizes.
 */
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class BodyData
{
	public string GetDisplayBodyName()
	{
		return LocalizationText.GetLocalizeTextByKey(this.BodyName);
	}

	public float DamgeMultiple = 1f;

	public string BodyName;

	public float KillBounsRating;

	public int isUseInfrared;
}

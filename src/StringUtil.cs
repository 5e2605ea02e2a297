/*
 * Both public entry points build their text through GetInfoStr and differ only in the count they
 * pass: the goal alone, or kills over goal, such as "1/3".
 */
using UnityEngine;

/// <summary>
/// Mission texts: "Kill 3 Zebras with a Heart shot." for a level, and the same with the kills so
/// far ("Kill 1/3 ...") while it is played.
/// </summary>
public class StringUtil
{
    public static string GetObjectInfoStr(LevelManager levelManager)
    {
        LevelData levelData = levelManager.CurrentLevelData;
        return GetObjectInfoStr(levelData, DataManager.GetAnimData(levelData.target));
    }

    public static string GetObjectInfoStr(LevelData levelData, AnimalData animalData)
    {
        return GetInfoStr(levelData, animalData, levelData.goal.ToString());
    }

    public static string GetPlayingObjectInfoStr(LevelManager levelManager)
    {
        LevelData levelData = levelManager.CurrentLevelData;
        return GetInfoStr(levelData, DataManager.GetAnimData(levelData.target), levelManager.KillCount + "/" + levelData.goal);
    }

    private static string GetInfoStr(LevelData levelData, AnimalData animalData, string count)
    {
        // Falls back to the raw target id when no animal data is found.
        string animalName = animalData != null ? animalData.GetDisplayName(levelData.goal) : levelData.target;
        // The localized template marks the count with '*' and the animal with '#', so "1/3" and
        // "Zebras" fill those places.
        string text = LocalizationText.GetLocalizeTextByKey("KillAnimalInfo").Replace("*", count).Replace("#", animalName);
        // The body-shot clause is appended only when the level names an organ.
        if (!string.IsNullOrEmpty(levelData.OrgameName))
        {
            text += LocalizationText.GetLocalizeTextByKey("WithBodyShot").Replace("*", levelData.DisplayOrganName);
        }
        return text;
    }
}

/*
 * Keeps the current view mode and, on a real change, plays the infrared switch sound and
 * broadcasts whether the new mode is thermal; shadow calls pass every renderer under the animal to
 * CharacterShadow when one exists.
 */
using UnityEngine;

/// <summary>
/// The level's view mode (plain or thermal, told to InfraredManager and InfrarSkyboxManager
/// through Messager.SetViewMode) and the animals' shadows (CharacterShadow). Added by
/// UILoadControl.
/// </summary>
public class ViewManager : SingletonUnity<ViewManager>
{
    private InfraredManager.ViewMode viewMode = InfraredManager.ViewMode.Default;

    public InfraredManager.ViewMode Mode
    {
        get { return this.viewMode; }
    }

    public void SetViewMode(InfraredManager.ViewMode mode)
    {
        // Setting the mode already in force returns early, so repeated calls with one mode play
        // the sound only once.
        if (this.viewMode != mode)
        {
            this.viewMode = mode;
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UI_WEAPON_IR);
            // Listeners get only a bool, true just for Infrared; any other mode reads as plain
            // view.
            Messager.SetViewMode(mode == InfraredManager.ViewMode.Infrared);
        }
    }

    public void SetDefaultMode()
    {
        this.SetViewMode(InfraredManager.ViewMode.Default);
    }

    public void RegisterAnimalShadow(Animal animal)
    {
        // Without a CharacterShadow instance, shadow registration and removal silently do nothing.
        if (SingletonUnity<CharacterShadow>.HasInstance)
        {
            SingletonUnity<CharacterShadow>.Instance.RegisterShadow(animal.GetComponentsInChildren<Renderer>(), false);
        }
    }

    public void RemoveDieShadow(Animal animal)
    {
        if (SingletonUnity<CharacterShadow>.HasInstance)
        {
            SingletonUnity<CharacterShadow>.Instance.RemoveShadow(animal.GetComponentsInChildren<Renderer>());
        }
    }
}

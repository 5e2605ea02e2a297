/*
 * Base for tutorial steps, holding the tutorial controller and UI controller they call.
 */
using UnityEngine;

public class TutorialsBase : MonoBehaviour {
    public PlayerTutorialsController playerTutorialsController;
    public TutorialsUIController controller;
}

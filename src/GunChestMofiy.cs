/*
 * Moves this object to chestMenuPos once at start, but only when the loaded scene is named Main.
 */
using System;
using UnityEngine;

public class GunChestMofiy : MonoBehaviour
{
    public Vector3 chestMenuPos;

    public GunChestMofiy()
    {
    }

    private void Start()
    {
        if (Application.loadedLevelName.Equals("Main"))
        {
            base.transform.localPosition = this.chestMenuPos;
        }
    }

    private void Update()
    {
    }
}

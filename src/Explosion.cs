/*
 * Applies an explosion's area hit once per enable. On the first Update after OnEnable, each listed
 * Animal inside a vertical cylinder around the position is hit, and then every listed animal is
 * notified.
 */
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private bool hasProcessed;
    public float XZRange = 10f;
    public float YRange = 20f;

    private void OnEnable()
    {
        this.hasProcessed = false;
    }

    public void ProcessHit()
    {
        Vector3 point = base.transform.position;
        List<Animal> animals = ListedUnity<Animal>.List;
        List<Animal> hitAnimals = new List<Animal>();
        for (int i = 0; i < animals.Count; i++)
        {
            float horizontalRange = this.XZRange + animals[i].EmptyRadius;
            float verticalRange = animals[i].Height + this.YRange;
            // Compares squared XZ distance against the squared sum of XZRange and the animal's
            // EmptyRadius; the vertical test then allows YRange plus the animal's Height.
            if (VectorXZ.SqrMagnitude((VectorXZ) (animals[i].Position - point)) < (horizontalRange * horizontalRange))
            {
                if (Mathf.Abs(animals[i].Position.y - point.y) < verticalRange)
                {
                    hitAnimals.Add(animals[i]);
                    animals[i].NotifyHit();
                }
            }
        }
        // SpecialProcessingHit runs only after the scan has called NotifyHit on every hit animal.
        for (int j = 0; j < hitAnimals.Count; j++)
        {
            hitAnimals[j].SpecialProcessingHit(false);
        }
        this.SetFlee();
    }

    private void SetFlee()
    {
        List<Animal> list = ListedUnity<Animal>.List;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Notify(NotifierEvent.DirectDetection, null);
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (!this.hasProcessed)
        {
            this.hasProcessed = true;
            this.ProcessHit();
        }
    }
}

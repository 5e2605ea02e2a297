using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pushes the animal away from every other living animal of the list closer than radius, the
/// harder the closer, and reports each such contact to the collision callback.
/// </summary>
public class ObjectAdjustor : Adjustor
{
    private float radius;
    private List<Animal> animals;
    private Action<Animal, Animal, VectorXZ> onCollision;

    public ObjectAdjustor(float radius, List<Animal> animals)
    {
        this.radius = radius;
        this.animals = animals;
    }

    public void SetOnCollision(Action<Animal, Animal, VectorXZ> collision)
    {
        onCollision = collision;
    }

    public override VectorXZ CalculateDirection(Animal animal)
    {
        Vector3 push = Vector3.zero;
        for (int i = 0; i < animals.Count; i++)
        {
            Animal other = animals[i];
            Vector3 away = animal.Vector3_1 - other.Vector3_1;
            away.y = 0f;
            float distance = away.magnitude;
            // Dead and pooled animals (Boolean_6 false) are no obstacle.
            if (other == animal || !other.Boolean_6 || distance >= radius || distance <= 0f)
            {
                continue;
            }
            // Full strength at contact, none at radius.
            Vector3 step = away * ((radius - distance) / (radius * distance));
            push += step;
            if (onCollision != null)
            {
                onCollision(animal, other, (VectorXZ)step);
            }
        }
        return (VectorXZ)push;
    }
}

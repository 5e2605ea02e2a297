using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steers the animal aside from every other living animal ahead of it and closer than radius, the
/// harder the closer, and reports each such contact to the collision callback. Sideways, since a
/// push straight back would not change the heading of an animal running into another's back.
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
        Vector3 forward = animal.Forward.toVector3(0f);
        Vector3 push = Vector3.zero;
        for (int i = 0; i < animals.Count; i++)
        {
            Animal other = animals[i];
            Vector3 toOther = other.Position - animal.Position;
            toOther.y = 0f;
            float distance = toOther.magnitude;
            float ahead = Vector3.Dot(toOther, forward);
            // Dead and pooled animals (IsAlive false) are no obstacle, nor is one behind: that one
            // steers itself.
            if (other == animal || !other.IsAlive || distance >= radius || ahead < 0f)
            {
                continue;
            }
            // Away from the side the other is on (to the right when it is dead ahead); full strength
            // at contact, none at radius.
            Vector3 side = forward * ahead - toOther;
            if (side.sqrMagnitude < 1E-06f)
            {
                side = Vector3.Cross(Vector3.up, forward);
            }
            Vector3 step = side.normalized * ((radius - distance) / radius);
            push += step;
            if (onCollision != null)
            {
                onCollision(animal, other, (VectorXZ)step);
            }
        }
        return (VectorXZ)push;
    }
}

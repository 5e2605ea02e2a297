/*
 * Runs a bird's death fall. It starts from the velocity passed in args[0], spins about the
 * vertical axis, slows under per-axis drag and falls under gravity. Once a downward ray finds
 * terrain, the bird is set on it and plays the impact animation. The animal is destroyed five
 * seconds after entering, whether it has landed or not.
 */
using System;
using UnityEngine;




public class BirdDie : FSMState<Animal>
{
    private float dieTime;

    private bool hasLanded;

    private bool isDropping;

    private float spinSpeed;

    private RaycastHit groundHit;

    private Vector3 velocity;

    private float gravity = 15f;

    private int terrainMask = 1 << 11;

    private Vector3 drag = new Vector3(1.5f, 1f, 1.5f);

    private Vector3 spinAxis = Vector3.down;

    public BirdDie(Animal animal)
    {
        this.Owner = animal;
    }

    public override void Enter(int previousState, params object[] args)
    {
        this.velocity = (Vector3)args[0];
        this.dieTime = Time.time;
        // Mathf.Sign returns 1 for zero, so draws of -2 and -1 give -1 and draws of 0 and 1 give
        // 1: an even chance of either spin direction.
        this.spinAxis = new Vector3(0f, Mathf.Sign(UnityEngine.Random.Range(-2, 2)), 0f);
        this.Owner.PlayAnim(AnimationType.HitToDrop);
        this.spinSpeed = UnityEngine.Random.Range(20, 35);
        this.isDropping = false;
        this.hasLanded = false;
    }

    public override void Update()
    {
        if (Time.time - this.dieTime > 5f)
        {
            AnimalFactroy.Instance.DestroyAnimal(this.Owner);
            return;
        }
        if (!this.hasLanded)
        {
            if (this.Owner.IsAnimDone() && !this.isDropping)
            {
                this.isDropping = true;
                this.Owner.PlayAnim(AnimationType.Drop, WrapMode.Loop, 0.1f);
            }
            this.spinSpeed += 30f * Time.deltaTime;
            this.Owner.transform.Rotate(this.spinAxis * Time.deltaTime * this.spinSpeed, Space.World);
            // Each axis loses its velocity times its drag factor times deltaTime, so horizontal
            // motion decays faster (factor 1.5) than vertical (factor 1).
            this.velocity -= Vector3.Scale(this.velocity, this.drag * Time.deltaTime);
            this.velocity.y -= this.gravity * Time.deltaTime;
            this.Owner.Position += this.velocity * Time.deltaTime;
            // Terrain layer 11 only, probed 1.5 units below. On a hit the bird is placed half of
            // Height above the ground point.
            if (Physics.Raycast(this.Owner.Position, Vector3.down, out this.groundHit, 1.5f, this.terrainMask))
            {
                this.Owner.Position = this.groundHit.point + Vector3.up * this.Owner.Height * 0.5f;
                this.Owner.PlayAnim(AnimationType.Impact);
                this.hasLanded = true;
            }
        }
    }
}

// A stand-in for the Unity engine, written from the game's calls; no part of the game.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A circle on x and z, its radius scaled by the larger of localScale.x and z.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;

        float Reach => radius * Math.Max(transform.localScale.x, transform.localScale.z);

        internal static IEnumerable<Collider> Solids =>
            Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => !c.isTrigger);

        internal bool Covers(Vector3 at, float reach)
        {
            Vector3 here = transform.position;
            return Vector3.Distance(new Vector3(at.x, 0, at.z), new Vector3(here.x, 0, here.z)) < Reach + reach;
        }

        internal bool Overlaps(Collider other, Vector3 at) => other.Covers(at, Reach);
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves by the vector, unless the new spot overlaps a solid collider: then it stays.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 to = transform.position + motion;
            Collider hit = Solids.FirstOrDefault(c => c.gameObject != gameObject && Overlaps(c, to));
            if (hit == null)
                transform.position = to;
            else
                Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = hit });
        }

        public void SimpleMove(Vector3 speed) => Move(speed * Time.deltaTime);
    }

    public class ControllerColliderHit
    {
        public Collider collider;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
    }

    /// <summary>Heads straight for its destination at speed units a second on x and z: the water is open.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public NavMeshPath path = new NavMeshPath();
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        public bool CalculatePath(Vector3 target, NavMeshPath path) => !Collider.Solids.Any(c => c.Covers(target, 0));

        void Update()
        {
            if (destination is not Vector3 target)
                return;
            Vector3 at = transform.position, flat = new Vector3(target.x, at.y, target.z);
            float left = Vector3.Distance(at, flat), step = speed * Time.deltaTime;
            transform.position = left <= step ? flat : at + (flat - at) * (step / left);
        }
    }
}

// Stand-in for Unity's physics, camera, animation, sound and particles: plain physics with no gravity or
// rotation (axis-aligned boxes, trigger and collision enter events), state-keeping animator, and sound
// and particles that print a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float angularDrag = 0.05f;

        // With mass 1 an impulse adds the force to the velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored, so ForceMode.Force also adds the whole vector at once, whereas
            // Unity scales a force by the timestep and the mass.
            velocity = velocity + force;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Extents => new Vector3(0.5f, 0.5f, 0.5f);

        internal bool Overlaps(Vector3 center, Vector3 extents)
        {
            Vector3 c = Center, e = Extents;
            return Math.Abs(c.x - center.x) < e.x + extents.x && Math.Abs(c.y - center.y) < e.y + extents.y && Math.Abs(c.z - center.z) < e.z + extents.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Extents => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Extents => new Vector3(radius, radius, radius);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);

        // Moves axis by axis; a step that would newly run into a solid collider is shortened until it
        // stops at the collider.
        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }
            for (int axis = 0; axis < 3; axis++)
            {
                Vector3 step = new Vector3(axis == 0 ? motion.x : 0, axis == 1 ? motion.y : 0, axis == 2 ? motion.z : 0);
                List<Collider> before = Physics.Touching(this, false);
                for (int tries = 0; tries < 10 && step.magnitude > 0; tries++, step = step * 0.5f)
                {
                    transform.position = transform.position + step;
                    if (Physics.Touching(this, false).TrueForAll(before.Contains))
                    {
                        break;
                    }
                    transform.position = transform.position - step;
                }
            }
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Host.ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled)
                    {
                        found.Add(col);
                    }
                }
            }
            return found;
        }

        static bool Within(Transform t, Transform body)
        {
            for (; t != null; t = t.parent)
            {
                if (t == body)
                {
                    return true;
                }
            }
            return false;
        }

        internal static List<Collider> Touching(Collider body, bool triggers)
        {
            return Colliders().FindAll(c => (triggers || !c.isTrigger) && !Within(c.transform, body.transform) && c.Overlaps(body.Center, body.Extents));
        }

        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Vector3 extents = new Vector3(radius, radius, radius);
            // Triggers are always skipped and queryTriggerInteraction is ignored, whereas in Unity
            // QueryTriggerInteraction.Collide makes triggers count.
            return Colliders().Exists(c => !c.isTrigger && (layerMask.value & (1 << c.gameObject.layer)) != 0 && c.Overlaps(position, extents));
        }

        // One step: bodies move, then each body that newly overlaps a collider gets the enter messages.
        internal static void Simulate(float dt)
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider body in Colliders())
            {
                Rigidbody rb = body.GetComponent<Rigidbody>();
                if (rb == null && !(body is CharacterController))
                {
                    continue;
                }
                if (rb != null)
                {
                    body.transform.position = body.transform.position + rb.velocity * dt;
                    rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * dt);
                }
                foreach (Collider other in Touching(body, true))
                {
                    now.Add((body, other));
                    if (contacts.Contains((body, other)) || body.destroyed || !body.enabled)
                    {
                        continue;
                    }
                    if (other.isTrigger || body.isTrigger)
                    {
                        SendAll(body.gameObject, "OnTriggerEnter", other);
                        SendAll(other.gameObject, "OnTriggerEnter", body);
                    }
                    else if (rb != null)
                    {
                        Collision hit = new Collision { relativeVelocity = rb.velocity };
                        rb.velocity = Vector3.zero;
                        SendAll(body.gameObject, "OnCollisionEnter", hit);
                        SendAll(other.gameObject, "OnCollisionEnter", hit);
                    }
                }
            }
            contacts = now;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Host.Send(mb, message, arg);
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // The camera's enabled flag is not checked, whereas Unity's Camera.main returns only
            // an enabled camera tagged MainCamera.
            get { return Host.ActiveObjects().Find(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null)?.GetComponent<Camera>(); }
        }

        // One world unit a pixel, along +z from the camera's plane.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Host.Print("sound: " + gameObject.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play(bool withChildren = true)
        {
            Host.Print("particles: " + gameObject.name);
        }
    }
}

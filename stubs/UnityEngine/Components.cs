// Stand-in for Unity's built-in components (Unity cannot be had here): camera, sprites, 2D
// physics moving by velocity and gravity (contacts come from the host), animator, audio.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (GameObject go in Engine.objects) {
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                }
                return null;
            }
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D {
        public GameObject gameObject;
    }

    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

    /// <summary>Velocity moves the transform each frame; gravityScale pulls it down.</summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float angularVelocity;
        public RigidbodyInterpolation2D interpolation;

        internal override void Stepping() {
            velocity.y -= 9.81f * gravityScale * Time.deltaTime;
            transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
        }
    }

    public enum AnimatorRecorderMode { Offline, Playback, Record }

    public struct AnimatorStateInfo {
        internal string state;

        public bool IsName(string name) { return name == state; }
    }

    /// <summary>
    /// Keeps the parameters and the state played. A clip the host adds plays at the speed of its
    /// speed parameter (1 without one) and sends its end event when it plays forward to its end.
    /// </summary>
    public class Animator : Behaviour {
        class Clip {
            internal float length;
            internal string speedParameter, endEvent;
        }

        public AnimatorRecorderMode recorderMode;
        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float time;

        public void AddClip(string stateName, float length, string speedParameter, string endEvent) {
            clips[stateName] = new Clip { length = length, speedParameter = speedParameter, endEvent = endEvent };
        }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) {
            state = stateName;
            time = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
            return new AnimatorStateInfo { state = state };
        }

        internal override void Stepping() {
            Clip clip;
            if (!clips.TryGetValue(state, out clip)) return;
            object speed = 1f;
            if (clip.speedParameter != null) parameters.TryGetValue(clip.speedParameter, out speed);
            float before = time;
            time = Math.Clamp(time + Time.deltaTime / clip.length * (speed is float ? (float)speed : 0), 0, 1);
            if (before < 1 && time >= 1 && clip.endEvent != null) gameObject.SendMessage(clip.endEvent, null);
        }
    }

    public class AudioClip : Object { }

    /// <summary>Play prints the clip it plays.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() {
            if (clip != null) Console.WriteLine("play " + clip.name);
        }
    }
}

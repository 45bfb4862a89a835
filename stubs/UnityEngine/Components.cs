// Stand-in for the Unity engine's built-in components: Camera, 2D physics, audio, animation,
// sprites, canvas groups and the UI's Text, Button and Image.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                // The enabled state is not checked here. Unity's Camera.main returns the first
                // enabled camera tagged MainCamera.
                foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("MainCamera"))
                    return gameObject.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return transform.position + new Vector3((position.x * 2 / Screen.width - 1) * halfWidth, (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);
        }

        /// <summary>
        /// Every camera is treated as orthographic here, so distance never shrinks a position. A
        /// perspective Unity camera projects by depth.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 offset = position - transform.position;
            return new Vector3((offset.x / halfWidth + 1) * Screen.width / 2, (offset.y / orthographicSize + 1) * Screen.height / 2, offset.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override bool OverlapPoint(Vector2 point)
        {
            return Mathf.Abs(point.x - transform.position.x) <= size.x / 2 && Mathf.Abs(point.y - transform.position.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Finds the enabled collider of an active object under the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored, and the first overlapping collider in object order is
            // taken. Unity casts along the direction and reports the nearest hit.
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject gameObject in Engine.objects)
            {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                if (hit.collider == null && gameObject.activeInHierarchy && collider != null && collider.enabled && collider.OverlapPoint(origin))
                    hit.collider = collider;
            }
            return hit;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(float length)
        {
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop = false;
        bool playing = false;
        bool paused = false;
        float start = 0;

        public bool isPlaying
        {
            get { return playing && !paused && clip != null && Time.time >= start && (loop || Time.time < start + clip.length); }
        }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            start = Time.time + delay;
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float length;
    }

    public class Animation : Behaviour
    {
        public string played;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                states.TryGetValue(name, out state);
                return state;
            }
        }

        /// <summary>
        /// Gives the animation a named clip of the given length, as the scene file would.
        /// </summary>
        public void AddClip(string name, float length)
        {
            states[name] = new AnimationState { length = length };
        }

        /// <summary>
        /// Only the clip name is recorded and nothing moves, unlike Unity, which plays the clip
        /// over its length.
        /// </summary>
        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation))
                return false;
            played = animation;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder = 0;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
    }
}

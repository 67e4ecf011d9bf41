// Stand-in for the Unity engine's rendering, animation and audio components (UnityEngine):
// they keep what the game sets, and print what the player would see or hear.
using System;

namespace UnityEngine {
    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component {
        public Material material { get; set; }
    }

    public class Animator : Behaviour {
        public void SetTrigger(string name) { Console.WriteLine($"[Animator] {gameObject.name}: {name}"); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip) {
            if (!mute)
                Console.WriteLine($"[Sound] {clip.name}");
        }
    }
}

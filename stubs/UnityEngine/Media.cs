// Stand-in for Unity's engine: sprites, texts, buttons, sound and gizmos. There is no renderer and no
// speaker: the game's state is read from these components, and sounds and gizmo lines are printed.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;

        /// <summary>Stand-in only: the size of the sprite, which the scene gives it.</summary>
        public Vector2 spriteSize = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, spriteSize);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;

        public void Play() => Console.WriteLine($"sound: {clip?.name} (volume {volume:F2}, pitch {pitch:F2})");
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo: {color} {from} -> {to}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

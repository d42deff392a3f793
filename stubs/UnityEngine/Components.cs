// Stand-in for the Unity engine: sprites, colliders, bodies, cameras, sound, cursor, input and UI.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Renderer: Component
    {
        public abstract Bounds bounds { get; }
    }

    // A blank placeholder sprite: only its size and colour.
    public class SpriteRenderer: Renderer
    {
        public Color color = new Color( 1, 1, 1 );
        public int sortingOrder;
        public bool flipX;
        public Vector2 size = new Vector2( 1, 1 );

        public override Bounds bounds
        {
            get { return this.SizedBounds( this.size ); }
        }
    }

    public abstract class Collider2D: Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D: Collider2D
    {
        public Vector2 size = new Vector2( 1, 1 );

        public override Bounds bounds
        {
            get { return this.SizedBounds( this.size ); }
        }
    }

    public class Rigidbody2D: Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Camera: Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect( 0, 0, 1, 1 );

        public static Camera[] allCameras
        {
            get { return Engine.Active<Camera>().Where( c => c.enabled ).ToArray(); }
        }

        // The view is 2 × orthographicSize high, as wide as the rect's pixel aspect, centred on the camera.
        public Vector3 WorldToScreenPoint( Vector3 p )
        {
            float w = this.rect.width * Screen.width, h = this.rect.height * Screen.height;
            float viewHeight = 2 * this.orthographicSize, viewWidth = viewHeight * w / h;
            Vector3 d = p - this.transform.position;
            return new Vector3( this.rect.x * Screen.width + ( d.x / viewWidth + 0.5f ) * w, this.rect.y * Screen.height + ( d.y / viewHeight + 0.5f ) * h, d.z );
        }
    }

    public class AudioClip: Object
    {
    }

    public class AudioSource: Behaviour
    {
        public void PlayOneShot( AudioClip clip )
        {
            // A disabled source stays silent here without any message, unlike Unity, which logs a
            // warning that a disabled audio source cannot play.
            if( this.enabled )
            {
                Engine.Log( "sound " + clip.name );
            }
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        static CursorLockMode mode;
        static bool shown = true;

        public static CursorLockMode lockState
        {
            get { return mode; }
            set { mode = value; Engine.Log( "cursor " + value ); }
        }

        public static bool visible
        {
            get { return shown; }
            set { shown = value; Engine.Log( value ? "cursor shown" : "cursor hidden" ); }
        }
    }

    public enum KeyCode { Return, KeypadEnter, LeftArrow, RightArrow, UpArrow, Mouse0 }

    // Fed by the host between frames; what goes down, and the mouse movement, last one frame.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        public static void SetKey( KeyCode key, bool isDown )
        {
            if( !isDown )
            {
                held.Remove( key );
            }
            else if( held.Add( key ) )
            {
                down.Add( key );
            }
        }

        public static void SetMouse( float dx, float dy ) { mouseX = dx; mouseY = dy; }

        public static bool GetKey( KeyCode key ) { return held.Contains( key ); }
        public static bool GetKeyDown( KeyCode key ) { return down.Contains( key ); }
        public static bool GetMouseButtonDown( int button ) { return button == 0 && GetKeyDown( KeyCode.Mouse0 ); }
        /// <summary>
        /// Any axis other than the two mouse axes gives 0 here, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis( string axis ) { return axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0; }

        internal static void EndFrame()
        {
            down.Clear();
            mouseX = mouseY = 0;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Text: Behaviour
    {
        string value = string.Empty;

        public string text
        {
            get { return this.value; }
            set { this.value = value; Engine.Log( this.name + ": " + value ); }
        }
    }

    public class Button: MonoBehaviour
    {
        public virtual void OnPointerDown( EventSystems.PointerEventData eventData )
        {
        }
    }
}

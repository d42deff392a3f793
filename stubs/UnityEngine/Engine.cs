// Stand-in for the Unity engine: the frame loop, scene loading and the log that shows what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const float standTolerance = 0.01f;

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where( g => g.activeInHierarchy ).SelectMany( g => g.components.OfType<T>() ).ToList();
        }

        internal static void Awake( IEnumerable<Component> components )
        {
            foreach( MonoBehaviour m in components.OfType<MonoBehaviour>().Where( m => m.gameObject.activeInHierarchy ) )
            {
                m.Send( "Awake" );
            }
        }

        public static void Log( string line )
        {
            Console.WriteLine( Time.time.ToString( "0.00", CultureInfo.InvariantCulture ) + " " + line );
        }

        // Each active sprite: name, position, alpha, flipX, scale.
        public static void Snapshot()
        {
            foreach( SpriteRenderer s in Active<SpriteRenderer>() )
            {
                Log( FormattableString.Invariant( $"snapshot {s.name} {s.transform.position} alpha {s.color.a:0.00} flipX {s.flipX} scale {s.transform.lossyScale.x:0.00}" ) );
            }
        }

        public static void Frame( float deltaTime )
        {
            SceneManager.LoadDue();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().Where( m => m.enabled ).ToList();
            foreach( MonoBehaviour m in behaviours.Where( m => !m.started ) )
            {
                m.started = true;
                m.Send( "Start" );
            }
            if( Input.down.Contains( KeyCode.Mouse0 ) )
            {
                foreach( UI.Button button in Active<UI.Button>() )
                {
                    button.OnPointerDown( new EventSystems.PointerEventData() );
                }
            }
            foreach( MonoBehaviour m in behaviours.Where( m => m.enabled && m.gameObject.activeInHierarchy ) )
            {
                m.Send( "Update" );
            }

            List<Collider2D> colliders = Active<Collider2D>().Where( c => c.enabled ).ToList();
            foreach( Rigidbody2D body in Active<Rigidbody2D>() )
            {
                Move( body, colliders );
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            Bounds[] bounds = colliders.Select( c => c.bounds ).ToArray();
            for( int i = 0; i < colliders.Count; ++i )
            {
                for( int j = i + 1; j < colliders.Count; ++j )
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Only pairs on the same layer touch here, unlike Unity, whose default
                    // collision matrix lets all layers meet. A trigger fires here without any
                    // Rigidbody2D, whereas Unity needs one on at least one of the pair.
                    if( ( a.isTrigger || b.isTrigger ) && a.gameObject.layer == b.gameObject.layer && a.gameObject != b.gameObject && bounds[i].Intersects( bounds[j] ) )
                    {
                        now.Add( ( a, b ) );
                        if( !touching.Contains( ( a, b ) ) )
                        {
                            Trigger( a, b );
                            Trigger( b, a );
                        }
                    }
                }
            }
            touching = now;

            foreach( GameObject g in objects.Where( g => g.destroyAt <= Time.time ).ToList() )
            {
                Remove( g );
            }
            Input.EndFrame();
        }

        static void Trigger( Collider2D self, Collider2D other )
        {
            foreach( MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList() )
            {
                m.Send( "OnTriggerEnter2D", other );
            }
        }

        // Gravity, then velocity; a body falling onto the top of a solid collider on its layer stands on it.
        static void Move( Rigidbody2D body, List<Collider2D> colliders )
        {
            Collider2D own = body.GetComponent<Collider2D>();
            float bottomBefore = own.bounds.min.y;
            // Gravity and movement run once per rendered frame here, where Unity steps 2D physics
            // at a fixed rate. A body stops only by landing on top of a solid, never against its
            // sides or from below.
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.transform.position += (Vector3) body.velocity * Time.deltaTime;
            if( body.velocity.y > 0 )
            {
                return;
            }
            foreach( Collider2D c in colliders.Where( c => !c.isTrigger && c != own && c.gameObject.layer == body.gameObject.layer ) )
            {
                Bounds mine = own.bounds, other = c.bounds;
                if( bottomBefore >= other.max.y - standTolerance && mine.min.y < other.max.y && mine.max.x > other.min.x && mine.min.x < other.max.x )
                {
                    body.transform.position += new Vector3( 0, other.max.y - mine.min.y );
                    body.velocity.y = 0;
                }
            }
        }

        internal static void Remove( GameObject g )
        {
            foreach( Transform child in g.transform )
            {
                Remove( child.gameObject );
            }
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove( g );
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<(string, LoadSceneMode)> due = new List<(string, LoadSceneMode)>();

        public static void Register( string name, Action build ) { builders[name] = build; }

        // The load happens at the start of the next frame.
        public static void LoadScene( string name, LoadSceneMode mode = LoadSceneMode.Single ) { due.Add( ( name, mode ) ); }

        internal static void LoadDue()
        {
            List<(string, LoadSceneMode)> loads = due;
            due = new List<(string, LoadSceneMode)>();
            foreach( (string name, LoadSceneMode mode) in loads )
            {
                if( mode == LoadSceneMode.Single )
                {
                    Engine.objects.ToList().ForEach( Engine.Remove );
                }
                int first = Engine.objects.Count;
                builders[name]();
                Engine.Awake( Engine.objects.Skip( first ).SelectMany( g => g.components ).ToList() );
            }
        }
    }
}

// Stand-in for the Unity engine: objects, components and their life (no renderer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : this.objectName; }
            set { this.objectName = value; }
        }

        static bool Alive( Object o )
        {
            return !ReferenceEquals( o, null ) && !( o is Component c ? c.gameObject.destroyed : o.destroyed );
        }

        public static implicit operator bool( Object o ) { return Alive( o ); }
        public static bool operator ==( Object a, Object b ) { return Alive( a ) || Alive( b ) ? ReferenceEquals( a, b ) : true; }
        public static bool operator !=( Object a, Object b ) { return !( a == b ); }
        public override bool Equals( object o ) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>( T original ) where T: Object
        {
            return Instantiate( original, SourceOf( original ).transform.position, Quaternion.identity, null );
        }

        public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T: Object
        {
            return Instantiate( original, position, rotation, null );
        }

        // A component's whole GameObject is copied; the copy's matching component is returned.
        public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation, Transform parent ) where T: Object
        {
            GameObject source = SourceOf( original );
            GameObject copy = Copy( source, parent );
            copy.name = source.name + "(Clone)";
            // The clone is always active here, unlike Unity, where a clone keeps the active state
            // of its original.
            copy.activeSelf = true;
            copy.transform.position = position;
            Engine.Awake( copy.GetComponentsInChildren() );
            if( original is GameObject )
            {
                return (T) (Object) copy;
            }
            return (T) (Object) ( original is Transform ? copy.transform : copy.components[source.components.IndexOf( (Component) (Object) original )] );
        }

        static GameObject SourceOf( Object original )
        {
            return original as GameObject ?? ( (Component) original ).gameObject;
        }

        static GameObject Copy( GameObject source, Transform parent )
        {
            GameObject copy = new GameObject( source.name ) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach( Component component in source.components )
            {
                // This is a shallow copy, so a clone shares arrays and lists with its original and
                // keeps the values of private fields. Unity copies only serialized fields and
                // gives serialized arrays copies of their own.
                Component c = (Component) component.MemberwiseClone();
                c.gameObject = copy;
                if( c is MonoBehaviour m )
                {
                    m.started = false;
                }
                copy.components.Add( c );
            }
            foreach( Transform child in source.transform )
            {
                Copy( child.gameObject, copy.transform );
            }
            return copy;
        }

        public static void Destroy( Object obj, float t = 0 )
        {
            // Only whole GameObjects are destroyed here; passing a component does nothing, unlike
            // Unity, which removes that component.
            if( obj is GameObject g )
            {
                g.destroyAt = Math.Min( g.destroyAt, Time.time + t );
            }
        }
    }

    public class GameObject: Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal float destroyAt = float.MaxValue;
        public Transform transform;
        public int layer;
        public string tag = "Untagged";

        public GameObject( string name )
        {
            this.name = name;
            this.transform = new Transform { gameObject = this };
            Engine.objects.Add( this );
        }

        internal bool activeInHierarchy
        {
            get { return this.activeSelf && !this.destroyed && ( this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy ); }
        }

        /// <summary>
        /// Activating an object here sends no Awake to behaviours that never had one, unlike Unity,
        /// which calls Awake the first time the object becomes active.
        /// </summary>
        public void SetActive( bool value ) { this.activeSelf = value; }
        public bool CompareTag( string tag ) { return this.tag == tag; }

        public T AddComponent<T>() where T: Component, new()
        {
            T component = new T { gameObject = this };
            this.components.Add( component );
            return component;
        }

        public T GetComponent<T>() where T: class
        {
            foreach( Component c in this.components )
            {
                if( c is T found )
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T: class
        {
            foreach( Component c in this.GetComponentsInChildren() )
            {
                if( c is T found )
                {
                    return found;
                }
            }
            return null;
        }

        internal List<Component> GetComponentsInChildren()
        {
            List<Component> all = new List<Component>( this.components );
            foreach( Transform child in this.transform )
            {
                all.AddRange( child.gameObject.GetComponentsInChildren() );
            }
            return all;
        }

        public static GameObject Find( string name )
        {
            return Engine.objects.Find( g => g.name == name && g.activeInHierarchy );
        }
    }

    public class Component: Object
    {
        public GameObject gameObject;
        public Transform transform { get { return this.gameObject.transform; } }
        public string tag { get { return this.gameObject.tag; } }
        public T GetComponent<T>() where T: class { return this.gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T: class { return this.gameObject.GetComponentInChildren<T>(); }
        public bool CompareTag( string tag ) { return this.gameObject.CompareTag( tag ); }

        // Bounds of a sprite or box of this size, centred on the position, times the world scale.
        internal Bounds SizedBounds( Vector2 size )
        {
            return new Bounds( this.transform.position, Vector3.Scale( size, this.transform.lossyScale ) );
        }
    }

    public class Behaviour: Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour: Behaviour
    {
        internal bool started;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void print( object message ) { Engine.Log( message.ToString() ); }

        // Unity's messages (Awake, Start, Update, OnTriggerEnter2D) are found by name, private or public.
        internal void Send( string message, params object[] args )
        {
            if( !messages.TryGetValue( ( this.GetType(), message ), out MethodInfo method ) )
            {
                method = messages[( this.GetType(), message )] = this.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
            }
            method?.Invoke( this, args );
        }
    }

    // World position is the parent's plus the local one scaled by the parent's scale; rotation never turns it.
    public class Transform: Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3( 1, 1, 1 );
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                this.parentTransform?.children.Remove( this );
                this.parentTransform = value;
                value?.children.Add( this );
            }
        }

        internal Vector3 lossyScale
        {
            get { return this.parent == null ? this.localScale : Vector3.Scale( this.parent.lossyScale, this.localScale ); }
        }

        public Vector3 position
        {
            get { return this.parent == null ? this.localPosition : this.parent.position + Vector3.Scale( this.localPosition, this.parent.lossyScale ); }
            set
            {
                Vector3 scale = this.parent == null ? new Vector3( 1, 1, 1 ) : this.parent.lossyScale;
                Vector3 local = this.parent == null ? value : value - this.parent.position;
                this.localPosition = new Vector3( local.x / scale.x, local.y / scale.y, local.z / scale.z );
            }
        }

        public Transform Find( string childName ) { return this.children.Find( c => c.name == childName ); }
        public void Translate( float x, float y, float z ) { this.position += new Vector3( x, y, z ); }
        public IEnumerator GetEnumerator() { return this.children.ToArray().GetEnumerator(); }
    }
}

// Stand-in for the Unity engine: vectors, bounds, maths, random numbers, time and screen.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3( float x, float y, float z = 0 ) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
        public static Vector3 left { get { return new Vector3( -1, 0, 0 ); } }
        public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
        public float magnitude { get { return (float) Math.Sqrt( x * x + y * y + z * z ); } }

        public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
        public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
        public static Vector3 operator *( Vector3 a, float f ) { return new Vector3( a.x * f, a.y * f, a.z * f ); }
        public static Vector3 operator *( float f, Vector3 a ) { return a * f; }
        public static Vector3 operator /( Vector3 a, float f ) { return a * ( 1 / f ); }

        public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
        public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }

        public static Vector3 Lerp( Vector3 a, Vector3 b, float t )
        {
            return a + ( b - a ) * Mathf.Clamp( t, 0, 1 );
        }

        // Turns the direction by the angle between the two vectors while the length goes linearly.
        public static Vector3 Slerp( Vector3 a, Vector3 b, float t )
        {
            t = Mathf.Clamp( t, 0, 1 );
            float la = a.magnitude, lb = b.magnitude;
            if( la == 0 || lb == 0 )
            {
                return Lerp( a, b, t );
            }
            Vector3 da = a / la, db = b / lb;
            double angle = Math.Acos( Mathf.Clamp( da.x * db.x + da.y * db.y + da.z * db.z, -1, 1 ) );
            double sin = Math.Sin( angle );
            if( sin < 1e-5 )
            {
                return Lerp( a, b, t );
            }
            Vector3 direction = da * (float) ( Math.Sin( ( 1 - t ) * angle ) / sin ) + db * (float) ( Math.Sin( t * angle ) / sin );
            return direction * ( la + ( lb - la ) * t );
        }

        /// <summary>
        /// Only x and y are printed, to two places, unlike Unity, which also prints z.
        /// </summary>
        public override string ToString() { return FormattableString.Invariant( $"({x:0.00}, {y:0.00})" ); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2( float x, float y ) { this.x = x; this.y = y; }

        public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y ); }
        public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color( float r, float g, float b, float a = 1 ) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds( Vector3 center, Vector3 size ) { this.center = center; this.size = size; }

        public Vector3 extents { get { return this.size / 2; } }
        public Vector3 min { get { return this.center - this.extents; } }
        public Vector3 max { get { return this.center + this.extents; } }

        // Touching counts as intersecting.
        public bool Intersects( Bounds o )
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Sin( float f ) { return (float) Math.Sin( f ); }
        public static float Abs( float f ) { return Math.Abs( f ); }
        public static float Clamp( float value, float min, float max ) { return Math.Max( min, Math.Min( max, value ) ); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState( int seed ) { generator = new System.Random( seed ); }
        /// <summary>
        /// The value is at most 1 - 2^-24 and never 1, unlike Unity's Random.value, whose range
        /// includes 1.
        /// </summary>
        public static float value { get { return generator.Next( 1 << 24 ) / (float) ( 1 << 24 ); } }
        public static float Range( float min, float max ) { return min + ( max - min ) * value; }
        public static int Range( int min, int max ) { return max > min ? generator.Next( min, max ) : min; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1100 by 550 here, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1100; } }
        public static int height { get { return 550; } }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
    }

    public static class LayerMask
    {
        public static int NameToLayer( string name )
        {
            // Any other name gives 0 here, unlike Unity, which returns -1 for an undefined layer
            // name.
            return name == "TowerJumper" ? 8 : name == "SpaceShooter" ? 9 : 0;
        }
    }

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    public class RequireComponent: Attribute
    {
        public RequireComponent( Type type ) { }
    }
}

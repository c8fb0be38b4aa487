/*
 * Wraps the engine's long id in a value type. Equality, hashing and the == and != operators all
 * compare only Value, so two ids built from the same number are equal and give the same hash code.
 */
namespace InteropDependencies
{
    using System;

    /// <summary>
    /// The engine's id of a timeline object (media, marker, behavior). Ids above zero are valid.
    /// </summary>
    public struct ObjectId : IEquatable<ObjectId>
    {
        public ObjectId(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public bool Equals(ObjectId other) => Value == other.Value;

        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString();

        public static bool operator ==(ObjectId left, ObjectId right) => left.Equals(right);

        public static bool operator !=(ObjectId left, ObjectId right) => !left.Equals(right);

        /// <summary>
        /// Ids compare only against a plain long, so "id &gt; 0" is the validity check. C# requires
        /// the &gt; and &lt; operators to be declared as a pair, and no ordering between two
        /// ObjectIds is defined.
        /// </summary>
        public static bool operator >(ObjectId left, long right) => left.Value > right;

        public static bool operator <(ObjectId left, long right) => left.Value < right;
    }
}

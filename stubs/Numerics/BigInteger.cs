// Stand-in for the BigInteger library the game was built with (string constructor and static ToInt16/32/64,
// which System.Numerics lacks): a thin wrapper over System.Numerics.BigInteger.
using Big = System.Numerics.BigInteger;

namespace Numerics
{
    public struct BigInteger
    {
        readonly Big v;
        BigInteger(Big v) { this.v = v; }
        public BigInteger(long value) { v = value; }
        public BigInteger(string value) { v = Big.Parse(value); }

        public static short ToInt16(BigInteger b) => (short)b.v;
        public static int ToInt32(BigInteger b) => (int)b.v;
        public static long ToInt64(BigInteger b) => (long)b.v;

        public static bool TryParse(string s, out BigInteger result)
        {
            bool ok = Big.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign, null, out var b);
            result = new BigInteger(b);
            return ok;
        }

        public static implicit operator BigInteger(long value) => new BigInteger(value);
        public static implicit operator Big(BigInteger b) => b.v;
        public static explicit operator int(BigInteger b) => (int)b.v;

        public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.v + b.v);
        public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.v - b.v);
        public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.v * b.v);
        public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.v / b.v);
        public static BigInteger operator %(BigInteger a, BigInteger b) => new BigInteger(a.v % b.v);
        public static bool operator ==(BigInteger a, BigInteger b) => a.v == b.v;
        public static bool operator !=(BigInteger a, BigInteger b) => a.v != b.v;
        public static bool operator <(BigInteger a, BigInteger b) => a.v < b.v;
        public static bool operator >(BigInteger a, BigInteger b) => a.v > b.v;
        public static bool operator <=(BigInteger a, BigInteger b) => a.v <= b.v;
        public static bool operator >=(BigInteger a, BigInteger b) => a.v >= b.v;

        public override bool Equals(object o) => o is BigInteger b && b.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
    }
}

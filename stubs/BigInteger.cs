// Stand-in for the arbitrary-size integer the game carried as System.Numerics.BigInteger: unlike
// the framework's type it is built from a decimal string (new BigInteger("0")). The arithmetic is
// handed on to the framework's BigInteger, reached through the extern alias that
// Directory.Build.targets puts on System.Runtime.Numerics.
extern alias numerics;

using System.Globalization;
using Big = numerics::System.Numerics.BigInteger;

namespace System.Numerics {

	public struct BigInteger {
		private readonly Big value;

		private BigInteger (Big value) { this.value = value; }

		public BigInteger (string value) : this(Big.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture)) {
		}

		public BigInteger (int value) : this(new Big(value)) {
		}

		public BigInteger (long value) : this(new Big(value)) {
		}

		public static implicit operator BigInteger (int value) { return new BigInteger(value); }
		public static implicit operator BigInteger (long value) { return new BigInteger(value); }

		public static BigInteger operator + (BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
		public static BigInteger operator - (BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
		public static BigInteger operator * (BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
		public static BigInteger operator / (BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
		public static BigInteger operator % (BigInteger a, BigInteger b) { return new BigInteger(a.value % b.value); }
		public static BigInteger operator - (BigInteger a) { return new BigInteger(-a.value); }

		public static bool operator == (BigInteger a, BigInteger b) { return a.value == b.value; }
		public static bool operator != (BigInteger a, BigInteger b) { return a.value != b.value; }
		public static bool operator < (BigInteger a, BigInteger b) { return a.value < b.value; }
		public static bool operator > (BigInteger a, BigInteger b) { return a.value > b.value; }
		public static bool operator <= (BigInteger a, BigInteger b) { return a.value <= b.value; }
		public static bool operator >= (BigInteger a, BigInteger b) { return a.value >= b.value; }

		public override bool Equals (object o) { return o is BigInteger b && b.value == value; }
		public override int GetHashCode () { return value.GetHashCode(); }
		public override string ToString () { return value.ToString(CultureInfo.InvariantCulture); }
	}
}

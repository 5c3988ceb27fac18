using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility {
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal static class RandomGenerator {
		private static readonly Random _rand = new Random(DateTime.Now.Millisecond);


		/// <summary>
		/// Generates a random value of the same type defined in the static typed method
		/// </summary>
		/// <typeparam name="T">The type of the requested random value</typeparam>
		/// <returns>A random value of type T</returns>
		public static T GetRandom<T>() {
			return (T) GetRandomFromType(typeof (T));
		}


		/// <summary>
		/// Generates a random value of the supplied type input variable 'type'
		/// </summary>
		/// <param name="type">The type of the requested random value</param>
		/// <returns>A random value of type 'type'</returns>
		public static object GetRandomFromType(Type type) {
			object returnValue = null;

			if (type.IsEnum) {
				var vals = Enum.GetValues(type);
				return vals.GetValue(_rand.Next(vals.Length));
			}

			if (type == typeof (bool) ) {
				return ((_rand.Next(2) == 0) ? true : false);
			}

			if (type == typeof (int) ) {
				return _rand.Next(Int32.MaxValue);
			}

			if (type == typeof (short) ) {
				return (short) _rand.Next(Int16.MaxValue);
			}

			if (type == typeof (byte) ) {
				return (byte) _rand.Next(Byte.MaxValue);
			}

			if (type == typeof (float) ) {
				return (float) (_rand.NextDouble() * _rand.Next(Int32.MaxValue));
			}

			if (type == typeof (double) ) {
				return (double) (_rand.NextDouble() * _rand.Next(Int32.MaxValue));
			}

			//We chose not to put control characters in the random generated string
			if(type == typeof(char)) {
				return _rand.NextChar(lowerCase: true, upperCase: true, digit: true, special: true);
			}

			//We chose not to put control characters in the random generated string
			if(type == typeof(string)) {
				return _rand.NextString(minLength: 8, maxLength: 16, lowerCase: true, upperCase: true, digit: true, special: true);
			}

			if(type == typeof(DateTime)) {
				return new DateTime(_rand.NextLong(DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks));
			}

			return returnValue;
		}

	}
}

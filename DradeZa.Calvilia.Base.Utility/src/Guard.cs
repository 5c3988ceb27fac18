using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using DradeZa.Calvilia.Base.Utility.Attributes;
using NotNullAttribute = DradeZa.Calvilia.Base.Utility.Attributes.NotNullAttribute;

namespace DradeZa.Calvilia.Base.Utility
{
	[ExcludeFromCodeCoverage]
	[GeneratedCode ("Utility", "1.0")]
	internal static class Guard
	{
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_EMPTY = "The argument {0} cannot be empty.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE = "The argument {0} cannot be equal to {1}.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE = "The argument {0} cannot be greater than its ceiling value of {1}.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_INVALID = "The argument {0} is invalid ({1}).";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE = "The argument {0} cannot be lower than its floor value of {1}.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE = "The argument {0} cannot be a negative value.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE = "The argument {0} cannot be a positive value.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_WHITE_SPACE = "The argument {0} cannot be white-spaces.";
		private const string EXCEPTION_ARGUMENT_CANNOT_BE_ZERO = "The argument {0} cannot be equal to zero.";
		private const string EXCEPTION_ARGUMENT_DIRECTORY_NOT_FOUND = "The argument {0} cannot be a directory not found {1}.";
		private const string EXCEPTION_ARGUMENT_FILE_NOT_FOUND = "The argument {0} cannot be a file not found {1}.";
		private const string EXCEPTION_ARGUMENT_IS_REGEX_MATCH = "The argument {0} matches the regular expression {1}.";
		private const string EXCEPTION_ARGUMENT_NOT_REGEX_MATCH = "The argument {0} does not match the regular expression {1}.";
		private const string EXCEPTION_ARGUMENT_NOT_VALID_FILE_NAME = "The argument {0} cannot be an invalid file name {1}.";
		private const string EXCEPTION_ARGUMENT_NOT_VALID_PATH = "The argument {0} cannot be an invalid path {1}.";
		private const string EXCEPTION_DIRECTORY_NOT_FOUND = "Directory not found {0}.";
		private const string EXCEPTION_FILE_NOT_FOUND = "File not found {0}.";
		private const string EXCEPTION_TYPE_IS_NOT_SERIALIZABLE = "The type {0} is not serializable.";
		private const string EXCEPTION_TYPE_IS_UNKNOWN = "unknown";
		private const string EXCEPTION_TYPES_ARE_NOT_ASSIGNABLE = "The type {1} cannot be assigned to variables of type {0}.";

		public static void ArgumentNotInvalid<T> (T argumentValue, [NotNull] Func<T, bool> invalidChecker, string invalidCheckDescription, string argumentName)
		{
			ArgumentNotNull (invalidChecker, nameof (invalidChecker));

			if (invalidChecker (argumentValue))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_INVALID, argumentName, invalidCheckDescription), argumentName);
		}

		public static void ArgumentNotEqualTo<T> (T argumentValue, T referenceValue, string argumentName) where T : struct
		{
			if (argumentValue.Equals (referenceValue))
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, argumentValue.ToString ()));
		}

		public static void ArgumentNotNull ([ValidatedNotNull] object argumentValue, string argumentName)
		{
			if (argumentValue == null)
				throw new ArgumentNullException (argumentName);
		}

		public static void InstanceIsSerializable ([ValidatedNotNull] object instance, string argumentName)
		{
			ArgumentNotNull (instance, nameof (instance));

			var type = instance.GetType ();
			if (!type.IsSerializable)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_TYPE_IS_NOT_SERIALIZABLE, GetTypeName (instance)), argumentName);
		}

		public static void TypeIsSerializable ([ValidatedNotNull] Type type, string argumentName)
		{
			ArgumentNotNull (type, nameof (type));

			if (!type.IsSerializable)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_TYPE_IS_NOT_SERIALIZABLE, type.FullName), argumentName);
		}

		public static void TypeIsSerializable<T> (string argumentName)
		{
			TypeIsSerializable (typeof (T), argumentName);
		}

		public static void TypeIsAssignable ([ValidatedNotNull] Type assignmentTargetType, [ValidatedNotNull] Type assignmentValueType, string argumentName)
		{
			ArgumentNotNull (assignmentTargetType, nameof (assignmentTargetType));
			ArgumentNotNull (assignmentValueType, nameof (assignmentValueType));

			if (!assignmentTargetType.GetTypeInfo ().IsAssignableFrom (assignmentValueType.GetTypeInfo ()))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_TYPES_ARE_NOT_ASSIGNABLE, assignmentTargetType, assignmentValueType), argumentName);
		}

		public static void InstanceIsAssignable ([ValidatedNotNull] Type assignmentTargetType, [ValidatedNotNull] object assignmentInstance, string argumentName)
		{
			ArgumentNotNull (assignmentTargetType, nameof (assignmentTargetType));
			ArgumentNotNull (assignmentInstance, nameof (assignmentInstance));

			var assignmentInstanceType = assignmentInstance.GetType ();
			if (!assignmentTargetType.GetTypeInfo ().IsAssignableFrom (assignmentInstanceType.GetTypeInfo ()))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_TYPES_ARE_NOT_ASSIGNABLE, assignmentTargetType, GetTypeName (assignmentInstance)), argumentName);
		}

		private static string GetTypeName ([ValidatedNotNull] object assignmentInstance)
		{
			ArgumentNotNull (assignmentInstance, nameof (assignmentInstance));

			try
			{
				return assignmentInstance.GetType ().FullName;
			}
			catch (Exception)
			{
				return EXCEPTION_TYPE_IS_UNKNOWN;
			}
		}

		public static void ArgumentNotNullOrEmpty ([ValidatedNotNull] string argumentValue, string argumentName)
		{
			ArgumentNotNull (argumentValue, argumentName);

			if (argumentValue.Length == 0)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EMPTY, argumentName), argumentName);
		}

		public static void ArgumentNotNullOrWhiteSpace ([ValidatedNotNull] string argumentValue, string argumentName)
		{
			ArgumentNotNullOrEmpty (argumentValue, argumentName);

			if (string.IsNullOrWhiteSpace (argumentValue))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_WHITE_SPACE, argumentName), argumentName);
		}

		public static void ArgumentIsRegexMatch ([ValidatedNotNull] string argumentValue, [NotNull] string regularExpression, string argumentName)
		{
			ArgumentNotNull (argumentValue, nameof (argumentValue));

			var regex = new Regex (regularExpression);
			if (!regex.IsMatch (argumentValue))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_NOT_REGEX_MATCH, argumentName, regularExpression), argumentName);
		}

		public static void ArgumentNotRegexMatch ([ValidatedNotNull] string argumentValue, [NotNull] string regularExpression, string argumentName)
		{
			ArgumentNotNull (argumentValue, nameof (argumentValue));

			var regex = new Regex (regularExpression);
			if (regex.IsMatch (argumentValue))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_IS_REGEX_MATCH, argumentName, regularExpression), argumentName);
		}

		public static void ArgumentNotFileNotFound ([ValidatedNotNull] string filePath, string argumentName)
		{
			ArgumentNotNullOrEmpty (filePath, argumentName);

			if (!File.Exists (filePath))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_FILE_NOT_FOUND, argumentName, filePath), argumentName, new FileNotFoundException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_FILE_NOT_FOUND, filePath)));
		}

		public static void ArgumentNotDirectoryNotFound ([ValidatedNotNull] string directoryPath, string argumentName)
		{
			ArgumentNotNullOrEmpty (directoryPath, argumentName);

			if (!Directory.Exists (directoryPath))
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_DIRECTORY_NOT_FOUND, argumentName, directoryPath), argumentName, new DirectoryNotFoundException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_DIRECTORY_NOT_FOUND, directoryPath)));
		}

		public static void ArgumentNotInvalidFileName ([ValidatedNotNull] string fileName, string argumentName)
		{
			ArgumentNotNullOrEmpty (fileName, argumentName);

			if (!fileName.IsValidFileName ())
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_NOT_VALID_FILE_NAME, argumentName, fileName), argumentName);
		}

		public static void ArgumentNotInvalidPath ([ValidatedNotNull] string path, string argumentName)
		{
			ArgumentNotNullOrEmpty (path, argumentName);

			if (!path.IsValidPathName ())
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_NOT_VALID_PATH, argumentName, path), argumentName);
		}

		public static void ArgumentNotInvalidEmail ([ValidatedNotNull] string email, string argumentName)
		{
			ArgumentNotNullOrEmpty (email, argumentName);

			if (!email.IsValidEmail ())
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_NOT_VALID_PATH, argumentName, email), argumentName);
		}

		public static void ArgumentNotFileNotFound ([ValidatedNotNull] FileInfo file, string argumentName)
		{
			ArgumentNotNull (file, argumentName);

			if (!file.Exists)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_FILE_NOT_FOUND, argumentName, file.FullName), argumentName, new FileNotFoundException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_FILE_NOT_FOUND, file.FullName)));
		}

		public static void ArgumentNotFileNotFound ([ValidatedNotNull] DirectoryInfo directory, string argumentName)
		{
			ArgumentNotNull (directory, argumentName);

			if (!directory.Exists)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_DIRECTORY_NOT_FOUND, argumentName, directory.FullName), argumentName, new FileNotFoundException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_DIRECTORY_NOT_FOUND, directory.FullName)));
		}

		public static void ArgumentNotNullOrEmpty ([ValidatedNotNull] Stream argumentValue, string argumentName)
		{
			ArgumentNotNull (argumentValue, argumentName);

			if (argumentValue.Length == 0)
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EMPTY, argumentName), argumentName);
		}

		public static void ArgumentNotNullOrEmpty<T> ([ValidatedNotNull] IEnumerable<T> argumentValue, string argumentName)
		{
			ArgumentNotNull (argumentValue, argumentName);

			if (!argumentValue.Any ())
				throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EMPTY, argumentName), argumentName);
		}

		public static void ArgumentNotZero (short argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (short argumentValue, string argumentName)
		{
			if (argumentValue < 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (short argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue <= 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotPositiveValue (short argumentValue, string argumentName)
		{
			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (short argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotGreaterThan (short argumentValue, short ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (short argumentValue, short floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (short argumentValue, short floorValue, short ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (short argumentValue, short referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (int argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (int argumentValue, string argumentName)
		{
			if (argumentValue < 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (int argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue <= 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotPositiveValue (int argumentValue, string argumentName)
		{
			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (int argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotGreaterThan (int argumentValue, int ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (int argumentValue, int floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (int argumentValue, int floorValue, int ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (int argumentValue, int referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (long argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (long argumentValue, string argumentName)
		{
			if (argumentValue < 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (long argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue <= 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotPositiveValue (long argumentValue, string argumentName)
		{
			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (long argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotGreaterThan (long argumentValue, long ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (long argumentValue, long floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (long argumentValue, long floorValue, long ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (long argumentValue, long referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (ushort argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotGreaterThan (ushort argumentValue, ushort ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (ushort argumentValue, ushort floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (ushort argumentValue, ushort floorValue, ushort ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (ushort argumentValue, ushort referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (uint argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotGreaterThan (uint argumentValue, uint ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (uint argumentValue, uint floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (uint argumentValue, uint floorValue, uint ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (uint argumentValue, uint referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (ulong argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotGreaterThan (ulong argumentValue, ulong ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (ulong argumentValue, ulong floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (ulong argumentValue, ulong floorValue, ulong ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (ulong argumentValue, ulong referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (double argumentValue, string argumentName)
		{
			if (argumentValue == 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (double argumentValue, string argumentName)
		{
			if (argumentValue < 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (double argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue <= 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotPositiveValue (double argumentValue, string argumentName)
		{
			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (double argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue > 0)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotGreaterThan (double argumentValue, double ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (double argumentValue, double floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotEqualTo (double argumentValue, double referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (decimal argumentValue, string argumentName)
		{
			if (argumentValue == decimal.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (decimal argumentValue, string argumentName)
		{
			if (argumentValue < decimal.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (decimal argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue <= decimal.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotPositiveValue (decimal argumentValue, string argumentName)
		{
			if (argumentValue > decimal.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (decimal argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);

			if (argumentValue > decimal.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotGreaterThan (decimal argumentValue, decimal ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (decimal argumentValue, decimal floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotEqualTo (decimal argumentValue, decimal referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}

		public static void ArgumentNotZero (TimeSpan argumentValue, string argumentName)
		{
			if (argumentValue == TimeSpan.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_ZERO, argumentName));
		}

		public static void ArgumentNotNegativeValue (TimeSpan argumentValue, string argumentName)
		{
			if (argumentValue < TimeSpan.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_NEGATIVE, argumentName));
		}

		public static void ArgumentNotZeroOrNegativeValue (TimeSpan argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);
			ArgumentNotNegativeValue (argumentValue, argumentName);
		}

		public static void ArgumentNotPositiveValue (TimeSpan argumentValue, string argumentName)
		{
			if (argumentValue > TimeSpan.Zero)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_POSITIVE, argumentName));
		}

		public static void ArgumentNotZeroOrPositiveValue (TimeSpan argumentValue, string argumentName)
		{
			ArgumentNotZero (argumentValue, argumentName);
			ArgumentNotPositiveValue (argumentValue, argumentName);
		}

		public static void ArgumentNotGreaterThan (TimeSpan argumentValue, TimeSpan ceilingValue, string argumentName)
		{
			if (argumentValue > ceilingValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_GREATER_THAN_BASELINE, argumentName, ceilingValue));
		}

		public static void ArgumentNotLowerThan (TimeSpan argumentValue, TimeSpan floorValue, string argumentName)
		{
			if (argumentValue < floorValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_LOWER_THAN_BASELINE, argumentName, floorValue));
		}

		public static void ArgumentNotOutOfRange (TimeSpan argumentValue, TimeSpan floorValue, TimeSpan ceilingValue, string argumentName)
		{
			ArgumentNotLowerThan (argumentValue, floorValue, argumentName);
			ArgumentNotGreaterThan (argumentValue, ceilingValue, argumentName);
		}

		public static void ArgumentNotEqualTo (TimeSpan argumentValue, TimeSpan referenceValue, string argumentName)
		{
			if (argumentValue == referenceValue)
				throw new ArgumentOutOfRangeException (argumentName, argumentValue, string.Format (CultureInfo.CurrentCulture, EXCEPTION_ARGUMENT_CANNOT_BE_EQUAL_TO_BASELINE, argumentName, referenceValue));
		}
	}
}

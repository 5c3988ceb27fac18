/*
 * Formats DDS topic keys and instance handles as four dot-separated, eight-digit hexadecimal
 * groups, such as 01020304.0A0B0C0D.00000000.FFFFFFFF. Both key overloads read four 32-bit words.
 * On little-endian machines they reverse the bytes of each word, so the text shows the bytes in
 * stored order on any machine. The instance-handle overload reads its words without that reversal.
 * Every overload formats with the invariant culture and then passes the text through
 * SanitizeHandleString, which left-pads any shorter hex group to eight digits.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using DDSMonitoring;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.Topics;

    internal static class HandleRepresentationTools
    {
        /// <summary>
        /// Matches a run of one to seven hex digits with no other hex digit on either side, so only
        /// whole short groups are captured and an eight-digit group is never split.
        /// </summary>
        private static readonly Regex _handleMisrepresentationExpression = new Regex("(?<![0-9A-Fa-f])(?<shortGroup>[A-Fa-f0-9]{1,7})(?![0-9A-Fa-f])", RegexOptions.Compiled);

        /// <summary>
        /// Copies the key to a byte array and reads four 32-bit words at offsets 0, 4, 8 and 12, so
        /// the array needs at least 16 bytes or BitConverter throws.
        /// </summary>
        public static string GetHandleString(this BuiltinTopicKey key)
        {
            int k0, k1, k2, k3;

            byte[] rawKeyBytes = key.ToArray();
            int[] keyBytes =
            {
                BitConverter.ToInt32(rawKeyBytes, 0),
                BitConverter.ToInt32(rawKeyBytes, 4),
                BitConverter.ToInt32(rawKeyBytes, 8),
                BitConverter.ToInt32(rawKeyBytes, 12),
            };

            if (BitConverter.IsLittleEndian)
            {
                // BitConverter read each word little-endian, and swapping its four bytes gives the
                // big-endian value: bytes 01 02 03 04 read as 0x04030201 and become 0x01020304,
                // printed as 01020304. Masking with the uint constants widens to long. The final
                // cast back to int turns a top byte of 0x80 or more into a negative number, which
                // X8 still prints as eight digits.
                k3 = (int)(((keyBytes[0] & 0xFF000000) >> 24) | ((keyBytes[0] & 0x00FF0000) >> 8) | ((keyBytes[0] & 0x0000FF00) << 8) | ((keyBytes[0] & 0x000000FF) << 24));
                k2 = (int)(((keyBytes[1] & 0xFF000000) >> 24) | ((keyBytes[1] & 0x00FF0000) >> 8) | ((keyBytes[1] & 0x0000FF00) << 8) | ((keyBytes[1] & 0x000000FF) << 24));
                k1 = (int)(((keyBytes[2] & 0xFF000000) >> 24) | ((keyBytes[2] & 0x00FF0000) >> 8) | ((keyBytes[2] & 0x0000FF00) << 8) | ((keyBytes[2] & 0x000000FF) << 24));
                k0 = (int)(((keyBytes[3] & 0xFF000000) >> 24) | ((keyBytes[3] & 0x00FF0000) >> 8) | ((keyBytes[3] & 0x0000FF00) << 8) | ((keyBytes[3] & 0x000000FF) << 24));
            }
            else
            {
                // Big-endian machines already read the words in stored byte order, so the words
                // are used as they are.
                k3 = keyBytes[0];
                k2 = keyBytes[1];
                k1 = keyBytes[2];
                k0 = keyBytes[3];
            }

            // Element 0 becomes the first group, so the groups appear in storage order, and X8
            // zero-pads each one to eight digits.
            return SanitizeHandleString(string.Format(
                CultureInfo.InvariantCulture,
                @"{0:X8}.{1:X8}.{2:X8}.{3:X8}",
                k3,
                k2,
                k1,
                k0));
        }

        /// <summary>
        /// Same conversion as the BuiltinTopicKey overload, but it starts from the four ints
        /// already held in the key's value array instead of from raw bytes.
        /// </summary>
        public static string GetHandleString(this BuiltinTopicKey_t key)
        {
            int k0, k1, k2, k3;

            var keyBytes = key.value;

            if (BitConverter.IsLittleEndian)
            {
                k3 = (int)(((keyBytes[0] & 0xFF000000) >> 24) | ((keyBytes[0] & 0x00FF0000) >> 8) | ((keyBytes[0] & 0x0000FF00) << 8) | ((keyBytes[0] & 0x000000FF) << 24));
                k2 = (int)(((keyBytes[1] & 0xFF000000) >> 24) | ((keyBytes[1] & 0x00FF0000) >> 8) | ((keyBytes[1] & 0x0000FF00) << 8) | ((keyBytes[1] & 0x000000FF) << 24));
                k1 = (int)(((keyBytes[2] & 0xFF000000) >> 24) | ((keyBytes[2] & 0x00FF0000) >> 8) | ((keyBytes[2] & 0x0000FF00) << 8) | ((keyBytes[2] & 0x000000FF) << 24));
                k0 = (int)(((keyBytes[3] & 0xFF000000) >> 24) | ((keyBytes[3] & 0x00FF0000) >> 8) | ((keyBytes[3] & 0x0000FF00) << 8) | ((keyBytes[3] & 0x000000FF) << 24));
            }
            else
            {
                k3 = keyBytes[0];
                k2 = keyBytes[1];
                k1 = keyBytes[2];
                k0 = keyBytes[3];
            }

            return SanitizeHandleString(string.Format(
                CultureInfo.InvariantCulture,
                @"{0:X8}.{1:X8}.{2:X8}.{3:X8}",
                k3,
                k2,
                k1,
                k0));
        }

        /// <summary>
        /// No byte swap happens here, unlike in the key overloads: on a little-endian machine the
        /// bytes 01 02 03 04 print as 04030201, so a handle and a key with the same bytes can give
        /// different strings.
        /// </summary>
        public static string GetHandleString(this InstanceHandle handle)
        {
            var handleBytes = handle.ToArray();

            var h0 = BitConverter.ToInt32(handleBytes, 0);
            var h1 = BitConverter.ToInt32(handleBytes, 4);
            var h2 = BitConverter.ToInt32(handleBytes, 8);
            var h3 = BitConverter.ToInt32(handleBytes, 12);

            var key = new BuiltinTopicKey_t();
            key.value[0] = h0;
            key.value[1] = h1;
            key.value[2] = h2;
            key.value[3] = h3;

            return SanitizeHandleString(string.Format(CultureInfo.InvariantCulture, @"{0:X8}.{1:X8}.{2:X8}.{3:X8}", h0, h1, h2, h3));
        }

        /// <summary>
        /// Rewrites each short hex group as eight digits with leading zeros, so 1A.0000000B becomes
        /// 0000001A.0000000B; groups of eight or more digits are left as they are.
        /// </summary>
        public static string SanitizeHandleString(string handleString)
        {
            var handleStringSanitized = _handleMisrepresentationExpression.Replace(handleString, match =>
            {
                var g = match.Groups["shortGroup"];
                return g.Value.PadLeft(8, '0');
            });

            return handleStringSanitized;
        }
    }
}

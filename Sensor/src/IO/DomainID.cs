/*
 * Fixed two-level address of a target, held as 16-bit ids in which NoDomain (-1) marks an unused
 * level. The constructor pads shorter input with NoDomain, so every instance has exactly
 * MaximumDomainDepth levels, and ReadThrough and WriteThrough always move that many shorts.
 * Matches treats a NoDomain level in this instance as a wildcard for that level and every level
 * below it. IsParentOf decides at the first level where the two addresses differ.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Sensor.IO
{
    public class DomainID
    {
        private short[] ids;

        public static readonly short NoDomain = -1;

        public static readonly int MaximumDomainDepth = 2;

        /// <summary>
        /// Each read builds a new instance with every level set to NoDomain.
        /// </summary>
        public static DomainID Root => createRootDomainID();

        public static DomainID ReadThrough(BinaryReader reader) {
            // Always reads MaximumDomainDepth shorts, which is 4 bytes at the current depth of 2.
            var ints = new short[MaximumDomainDepth];
            for (var i = 0; i < ints.Length; i++) {
                ints[i] = reader.ReadInt16();
            }

            return new DomainID(ints);
        }

        private static DomainID createRootDomainID() {
            var levels = new short[MaximumDomainDepth];

            for (var i = 0; i < levels.Length; i++) {
                levels[i] = NoDomain;
            }

            return new DomainID(levels);
        }


        public DomainID(short[] levels) {
            if (levels == null) {
                throw new ArgumentNullException(nameof(levels));
            }

            // Input with more levels than the depth is rejected.
            if (levels.Length > MaximumDomainDepth) {
                throw new ArgumentException(nameof(levels));
            }

            // Values are copied into a new array, and missing levels are padded: {3} becomes [3,
            // -1].
            this.ids = new short[MaximumDomainDepth];
            for (var i = 0; i < this.ids.Length; i++) {
                if (i < levels.Length) {
                    this.ids[i] = levels[i];
                }
                else {
                    this.ids[i] = NoDomain;
                }
            }
        }

        /// <summary>
        /// A level outside 0 to MaximumDomainDepth - 1 throws IndexOutOfRangeException.
        /// </summary>
        public short this[int level] => this.ids[level];

        public void WriteThrough(BinaryWriter writer) {
            for (var i = 0; i < this.ids.Length; i++) {
                writer.Write(this.ids[i]);
            }
        }

        public bool Matches(DomainID other) {
            var result = true;

            for (var level = 0; level < MaximumDomainDepth; level++) {
                // The first NoDomain in this instance ends the comparison as a match. Root
                // therefore matches any id, and [3, -1] matches [3, 7].
                if (this[level] == NoDomain) {
                    break;
                }

                result = this[level] == other[level];
                if (!result) {
                    break;
                }
            }

            return result;
        }

        public bool IsParentOf(DomainID other) {
            var result = false;

            for (var level = 0; level < MaximumDomainDepth; level++) {
                // At the first differing level, the result is true only if this side is NoDomain.
                // So [3, -1] is a parent of [3, 7], while two equal ids give false.
                if (this[level] != other[level]) {
                    result = this[level] == NoDomain;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Formats the levels as "[3, -1]".
        /// </summary>
        public override string ToString() {
            StringBuilder builder;

            builder = new StringBuilder();
            builder.Append("[");
            for (var i = 0; i < this.ids.Length; i++) {
                builder.Append(this.ids[i]);
                if (i != (this.ids.Length - 1)) {
                    builder.Append(", ");
                }
            }

            builder.Append("]");
            return builder.ToString();
        }
    }
}

/*
 * Holds a revision as three unsigned parts and converts it to and from dotted text such as "1.2"
 * or "1.2.3". Parse builds instances and ToString writes them back. Equals, GetHashCode,
 * CompareTo, EquelOrHiger and the operators look only at major and minor, so revisions that differ
 * only in release count as equal and sort together. The fields are set only by the constructors,
 * so an instance never changes after it is created.
 */
using System;
using System.Linq;

namespace CyraRel.HartDevice.Dtm.Shared
{
    public class Revision : IComparable<Revision>
    {
        uint major;
        uint minor;
        uint release;

        /// <summary>
        /// Release stays at its default of 0, which ToString treats as absent.
        /// </summary>
        public Revision(uint major, uint minor) 
        {
            this.major = major;
            this.minor = minor;
        }

        public Revision(uint major, uint minor, uint release)
        {
            this.major = major;
            this.minor = minor;
            this.release = release;
        }

        public Revision()
        {
            major = 0;
            minor = 0;
            release = 0;
        }

        public uint Major
        {
            get
            {
                return major;
            }
        }

        public uint Minor
        {
            get
            {
                return minor;
            }
        }

        public uint Release
        {
            get { return release; }
        }

        public static Revision Parse(string value)
        {
            if (!value.Contains("."))
            {
                throw new ArgumentException("InvalidRevisionFormatExpectedFormatIsXXX");
            }

            var tokens = value.Split(new char[] { '.' });

            if (tokens.Length == 2)
            {
                byte major = byte.Parse(tokens[0]);
                byte minor = byte.Parse(tokens[1]);

                return new Revision(major, minor);
            }
            else if (tokens.Length == 3)
            {
                uint major = Convert.ToUInt32(tokens[0]);
                uint minor = Convert.ToUInt32(tokens[1]);
                uint release = Convert.ToUInt32(tokens[2]);
                return new Revision(major, minor, release);
            }
            else
            {
                throw new ArgumentException("InvalidRevisionFormatExpectedFormatIsXXX");
            }
        }

        /// <summary>
        /// Returns minor first, then major, and leaves release out.
        /// </summary>
        internal uint[] GetBytes()
        {
            return new uint[] { minor, major };
        }

        public override string ToString()
        {
            // A zero release is omitted, so 1.2.0 prints "1.2" and 1.2.3 prints "1.2.3".
            if (Release == 0)
            {
                return string.Format("{0}.{1}", major, minor);
            }
            else
            {
                return string.Format("{0}.{1}.{2}", major, minor, release);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is Revision)
            {
                var rev = obj as Revision;
                return major == rev.major && minor == rev.minor;
            }

            return false;
        }

        /// <summary>
        /// Gives the same answer as CompareTo(revision) &gt;= 0: 2.0 against 1.9 is true on major
        /// alone, and 1.4 against 1.5 is false on minor.
        /// </summary>
        public bool EquelOrHiger(Revision revision)
        {
            if (this.Major < revision.Major)
            {
                return false;
            }

            if (this.Major > revision.Major)
            {
                return true;
            }

            return this.Minor >= revision.Minor;
        }

        /// <summary>
        /// Major decides unless the majors are equal, then minor decides; for example, 1.9 against
        /// 2.0 returns -1. Release never takes part.
        /// </summary>
        public int CompareTo(Revision other)
        {
            if (this.major == other.major)
            {
                return this.minor.CompareTo(other.minor);
            }
            else
            {
                return this.major.CompareTo(other.major);
            }
        }

        /// <summary>
        /// Hashes only major and minor, so revisions that Equals treats as equal share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -212777248;
            hashCode = hashCode * -1521134295 + major.GetHashCode();
            hashCode = hashCode * -1521134295 + minor.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Equality goes through CompareTo, so like Equals it ignores release.
        /// </summary>
        public static bool operator ==(Revision a, Revision b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
            return a.CompareTo(b) == 0;
        }

        public static bool operator !=(Revision a, Revision b)
        {
            return !(a == b);
        }

        public static bool operator <=(Revision a, Revision b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >=(Revision a, Revision b)
        {
            return a.CompareTo(b) >= 0;
        }

        public static bool operator <(Revision a, Revision b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(Revision a, Revision b)
        {
            return a.CompareTo(b) > 0;
        }
    }
}

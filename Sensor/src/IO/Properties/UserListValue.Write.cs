using System.IO;
using Sensor.Core;

namespace Sensor.IO.Properties
{
    public partial class UserListValue
    {
        /// <summary>
        /// Writes the count and the entries, the mirror of ReadData.
        /// </summary>
        protected internal override void WriteData(BinaryWriter writer)
        {
            writer.Write(value.Count);
            foreach (UserEntry entry in value)
            {
                entry.WriteThrough(writer);
            }
        }
    }
}

/*
 * Holds a mapping's XML output as a stream, with a flag that marks the output as binary.
 */
using System.IO;

namespace FD.Runtime
{
    public class MappingOutput
    {
        public Stream XmlContent { get; set; }
        public bool BinaryOutput { get; set; }
    }
}

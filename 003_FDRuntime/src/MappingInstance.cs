namespace FD.Runtime
{
    /// <summary>A mapping's run, as signing sees it: its output.</summary>
    public class MappingInstance
    {
        public MappingOutput Output { get; set; } = new MappingOutput();
    }
}

namespace Toolmaker.Common.Entities.Configuration
{
    /// <summary>
    /// The shared Toolmaker configuration, stored as XML.
    /// </summary>
    public class ToolmakerConfiguration
    {
        public int Version { get; set; }
    }
}

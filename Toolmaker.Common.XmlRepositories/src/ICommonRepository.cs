using Toolmaker.Common.Entities.Configuration;

namespace Toolmaker.Common.Contracts
{
    /// <summary>
    /// Saves and loads the shared Toolmaker configuration.
    /// </summary>
    public interface ICommonRepository
    {
        ToolmakerConfiguration LoadConfiguration();

        bool SaveConfiguration(ToolmakerConfiguration configuration, ref string errorMessage);
    }
}

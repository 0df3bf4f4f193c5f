/*
 * Round-trips a configuration version through CommonXmlRepository and the shared application-data
 * file it reads. Deleting that file shows the fallback the repository uses.
 */
using System;
using System.IO;
using Toolmaker.Common.Entities.Configuration;
using Toolmaker.Common.XmlRepositories;
using Xunit;

namespace BackEnd.Tests
{
    public class CommonXmlRepositoryTests
    {
        private static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Toolmaker", "ToolmakerConfig.xml");

        [Fact]
        public void ASavedVersionComesBackAndNoFileGivesVersionOne()
        {
            var repository = new CommonXmlRepository();
            string error = null;
            Assert.True(repository.SaveConfiguration(new ToolmakerConfiguration { Version = 42 }, ref error));
            Assert.Equal(42, repository.LoadConfiguration().Version);

            // With the file gone, the next load must fall back to version one rather than keep 42.
            File.Delete(file);
            Assert.Equal(1, repository.LoadConfiguration().Version);
        }
    }
}

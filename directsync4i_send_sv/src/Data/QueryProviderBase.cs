/*
 * Base contract for data providers. Each of its six virtual members returns null or does nothing
 * unless a subclass, such as As400DataProvider, overrides it.
 */
namespace Data
{
    internal class QueryProviderBase
    {
        public virtual string Query(string source, string library, string table, string filter, string value) => null;

        public virtual string Fetch(string library, string table, string key) => null;

        public virtual void Reset()
        {
        }

        public virtual string Lookup(string library, string table, string key) => null;

        public virtual string GetStatus() => null;

        public virtual void Close()
        {
        }
    }
}

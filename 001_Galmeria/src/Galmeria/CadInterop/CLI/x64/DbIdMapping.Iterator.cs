/*
 * Iterators over the id mapping are made and deleted by the host through the mapping's own
 * functions; each one made here goes back through DeleteIterator.
 */
namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed partial class DbIdMapping
    {
        private unsafe Native.IDbIdMappingIterator* CreateIterator()
        {
            return m_idMapping->vtbl->NewIterator(m_idMapping);
        }

        private unsafe void DeleteIterator(Native.IDbIdMappingIterator* iterator)
        {
            m_idMapping->vtbl->DeleteIterator(m_idMapping, iterator);
        }
    }
}

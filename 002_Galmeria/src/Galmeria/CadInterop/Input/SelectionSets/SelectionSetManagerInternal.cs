using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Input.SelectionSets
{
    /// <summary>
    /// The selection set manager of one document.
    /// </summary>
    internal sealed unsafe class SelectionSetManagerInternal : ISelectionSetManager
    {
        private Native.ICadDocument* m_document;

        internal SelectionSetManagerInternal(Native.ICadDocument* document)
        {
            m_document = document;
        }
    }
}

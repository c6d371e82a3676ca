namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    /// <summary>
    /// Has the host make a mode, with its glyph and info, for each add-in's mode, and registers it.
    /// </summary>
    internal sealed unsafe partial class CustomOsnapManagerInternal
    {
        public void AddCustomOsnapMode(ICustomOsnapMode customOsnapMode)
        {
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));

            ThrowIfDisposed();

            var osnapModeInternal = new CustomOsnapModeInternal(m_customOsnapModeFactory.Create(m_giGlyphFactory.Create(), m_customOsnapInfoFactory.Create()));
            Throw.IfFail(m_customOsnapManager->vtbl->AddMode(m_customOsnapManager, osnapModeInternal.NativeMode));
            m_osnapModes.Add(customOsnapMode, osnapModeInternal);
        }

        private void RemoveCustomOsnapModeInternal(CustomOsnapModeInternal osnapModeInternal)
        {
            Throw.IfFail(m_customOsnapManager->vtbl->RemoveMode(m_customOsnapManager, osnapModeInternal.NativeMode));
        }
    }
}

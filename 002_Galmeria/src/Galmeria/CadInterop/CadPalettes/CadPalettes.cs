using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CadPalettes
{
    /// <summary>
    /// The host's handle of a palette set.
    /// </summary>
    public sealed record PaletteSetId(nint Handle);

    /// <summary>
    /// The host's handle of a palette.
    /// </summary>
    public sealed record PaletteId(nint Handle);

    /// <summary>
    /// A palette's size in pixels, height first.
    /// </summary>
    public sealed record CadPaletteDimensions(int Height, int Width);

    public sealed class CadPaletteDimensionsEventArgs : EventArgs
    {
        public CadPaletteDimensionsEventArgs(CadPaletteDimensions dimensions)
        {
            Dimensions = dimensions;
        }

        public CadPaletteDimensions Dimensions { get; }
    }

    public interface ICadPalette
    {
        PaletteId Id { get; }

        bool IsAlive { get; }

        event EventHandler<CadPaletteDimensionsEventArgs> SizeChanged;
    }

    public interface ICadPaletteSetFactory
    {
        CadPaletteSet Create();
    }

    internal interface ICadPaletteSetInternal
    {
        PaletteSetId Id { get; }

        ICadPalette AddPalette();

        void Destroy();
    }

    /// <summary>
    /// A palette set of the host; disposing it destroys the set.
    /// </summary>
    public sealed class CadPaletteSet : Disposable
    {
        private ICadPaletteSetInternal m_paletteSet;

        internal CadPaletteSet(ICadPaletteSetInternal paletteSet)
        {
            m_paletteSet = paletteSet;
        }

        public ICadPalette AddPalette()
        {
            ThrowIfDisposed();
            return m_paletteSet.AddPalette();
        }

        protected override void FreeUnmanagedResources()
        {
            m_paletteSet.Destroy();
        }
    }

    /// <summary>
    /// The holder's palette manager.
    /// </summary>
    internal sealed class CadPaletteManagerInternal : Disposable
    {
    }
}

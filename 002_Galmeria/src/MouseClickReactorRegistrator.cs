/*
 * Lets callers add or remove managed mouse-click reactors, checking disposal and nulls before
 * forwarding each call to an internal managed reactor.
 */
using Galmeria.CadInterop.Reactors.MouseClickReactor;
using Galmeria.CadInterop.Services;

using Galmeria.Scaffolding;

internal sealed class MouseClickReactorRegistrator : Disposable, IMouseClickReactorRegistrator
{
	/// <summary>
	/// Unsafe pointers to the native and CLI reactor objects.
	/// </summary>
	private unsafe Native.IGateMouseClickedApplicationReactor* m_nativeMouseReactor;
	private unsafe CLI.ICLIMouseClickedReactor* m_cliMouseReactor;
	private MouseClickReactorInternal m_managedMouseReactor;

	public void AddMouseClickReactor(IMouseClickReactor mouseClickReactor)
	{
		// Disposal is checked first, so a disposed registrator reports that even for a null
		// argument.
		ThrowIfDisposed();
		Guard.ThrowIf.Argument.IsNull(mouseClickReactor, nameof(mouseClickReactor));
		m_managedMouseReactor.AddMouseClickReactor(mouseClickReactor);
	}
	public void RemoveMouseClickReactor(IMouseClickReactor mouseClickReactor)
	{
		ThrowIfDisposed();
		Guard.ThrowIf.Argument.IsNull(mouseClickReactor, nameof(mouseClickReactor));
		m_managedMouseReactor.RemoveMouseClickReactor(mouseClickReactor);
	}
}

/*
 * Every class but the last two adds nothing to Exception, so a catch block can tell the failures
 * apart only by type.
 */
namespace Galmeria.CadInterop.Exceptions
{
    // The typed exceptions that Throw.IfFail maps the host's statuses to.
    public class CreateFailedException : Exception { }
    public class DegenerateGeometryException : Exception { }
    public class DocumentSwitchDisabledException : Exception { }
    public class DocumentWasClosedException : Exception { }
    public class DuplicateKeyException : Exception { }
    public class DuplicateRecordNameException : Exception { }
    public class IllegalEntityTypeException : Exception { }
    public class InvalidDrawingException : Exception { }
    public class InvalidIndexException : Exception { }
    public class InvalidInputException : Exception { }
    public class InvalidKeyException : Exception { }
    /// <summary>
    /// Shares its name with System.Collections.Generic.KeyNotFoundException, so code importing both
    /// namespaces has to qualify it.
    /// </summary>
    public class KeyNotFoundException : Exception { }
    public class LockChangeInProgressException : Exception { }
    public class LockViolationException : Exception { }
    public class NoDatabaseException : Exception { }
    public class NoDocumentException : Exception { }
    public class NotAllowedForThisProxyException : Exception { }
    public class NotAnEntityException : Exception { }
    public class NotApplicableException : Exception { }
    /// <summary>
    /// A type of its own, separate from System.NotImplementedException; catching one does not catch
    /// the other.
    /// </summary>
    public class NotImplementedYetException : Exception { }
    /// <summary>
    /// These differ from WasOpenForReadException and WasOpenForWriteException below only by type.
    /// </summary>
    public class NotOpenForReadException : Exception { }
    public class NotOpenForWriteException : Exception { }
    public class PermanentlyErasedException : Exception { }
    public class WasErasedException : Exception { }
    public class WasOpenForReadException : Exception { }
    public class WasOpenForWriteException : Exception { }

    /// <summary>
    /// Unlike the classes above, this one and WinAPIException take a message and pass it on to
    /// Exception.
    /// </summary>
    public class UnknownException : Exception { public UnknownException(string message) : base(message) { } }

    public class WinAPIException : Exception { public WinAPIException(string message) : base(message) { } }
}

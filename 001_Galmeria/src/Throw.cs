/*
 * Turns a native ErrorStatus into either a normal return or a thrown exception. eOk and
 * eEndOfObject count as success. Most named failure codes map to a matching typed exception, while
 * a few named codes deliberately break out of the switch. Those codes, and any code the switch
 * does not name, reach the final throw of UnknownException, which carries the status as a decimal
 * integer string.
 */
using Galmeria.CadInterop.Exceptions;
using KeyNotFoundException = Galmeria.CadInterop.Exceptions.KeyNotFoundException;

internal static class Throw
{
    /// <summary>
    /// Called with the status returned by a native call, as in CadDocument.MakeCurrent.
    /// </summary>
    internal static void IfFail(
        Native.ErrorStatus status) 
    {
        // Each case matches one distinct enum value, so case order does not matter. A status
        // without a case here surfaces as UnknownException.
        switch (status)
        {
            case Native.ErrorStatus.eOk:
            // eEndOfObject returns normally as well, so a call that reports it is not treated as
            // an error here.
            case Native.ErrorStatus.eEndOfObject:
                return;

            case Native.ErrorStatus.eKeyNotFound:
                throw new KeyNotFoundException();

            case Native.ErrorStatus.eOutOfMemory:
                throw new OutOfMemoryException();

            case Native.ErrorStatus.eNotImplementedYet:
                throw new NotImplementedYetException();

            case Native.ErrorStatus.eNotAnEntity:
                throw new NotAnEntityException();

            case Native.ErrorStatus.ePermanentlyErased:
                throw new PermanentlyErasedException();

            case Native.ErrorStatus.eInvalidInput:
                throw new InvalidInputException();

            case Native.ErrorStatus.eDuplicateKey:
                throw new DuplicateKeyException();

            case Native.ErrorStatus.eInvalidKey:
                throw new InvalidKeyException();

            case Native.ErrorStatus.eDegenerateGeometry:
                throw new DegenerateGeometryException();

            case Native.ErrorStatus.eWasOpenForWrite:
                throw new WasOpenForWriteException();

            case Native.ErrorStatus.eWasOpenForRead:
                throw new WasOpenForReadException();

            case Native.ErrorStatus.eIllegalEntityType:
                throw new IllegalEntityTypeException();

            case Native.ErrorStatus.eLockChangeInProgress:
                throw new LockChangeInProgressException();

            case Native.ErrorStatus.eNoDocument:
                throw new NoDocumentException();

            case Native.ErrorStatus.eLockViolation:
                throw new LockViolationException();

            case Native.ErrorStatus.eNotApplicable:
                throw new NotApplicableException();

            case Native.ErrorStatus.eIllegalReplacement:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eDocumentSwitchDisabled:
                throw new DocumentSwitchDisabledException();

            case Native.ErrorStatus.eWasErased:
                throw new WasErasedException();

            case Native.ErrorStatus.eEntityInLayout:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eCannotScaleNonUniformly:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eWasOpenForUndo:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eInvalidDrawing:
                throw new InvalidDrawingException();

            case Native.ErrorStatus.eDuplicateRecordName:
                throw new DuplicateRecordNameException();

            case Native.ErrorStatus.eInvalidDXFName:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eNotAllowedForThisProxy:
                throw new NotAllowedForThisProxyException();

            case Native.ErrorStatus.eNotSupportedInDwgFile:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eNoDatabase:
                throw new NoDatabaseException();

            case Native.ErrorStatus.eNotOpenForWrite:
                throw new NotOpenForWriteException();

            case Native.ErrorStatus.eNotOpenForRead:
                throw new NotOpenForReadException();

            case Native.ErrorStatus.eCannotModifyObjectId:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eCreateFailed:
                throw new CreateFailedException();

            case Native.ErrorStatus.eInvalidIndex:
                throw new InvalidIndexException();

            case Native.ErrorStatus.eAlreadyActive:
                // Fallback to an exception with the error message.
                break;

            case Native.ErrorStatus.eInvalidExtents:
                // Fallback to an exception with the error message.
                break;
        }

        // Reached by every break case and by any status not named above. For example,
        // eAlreadyActive breaks out and throws an UnknownException whose message is that enum
        // member's integer value.
        throw new UnknownException(((int)status).ToString());
    }
}

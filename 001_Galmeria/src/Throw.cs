using Galmeria.CadInterop.Exceptions;
using NativeAPI = Native;
using KeyNotFoundException = Galmeria.CadInterop.Exceptions.KeyNotFoundException;

internal static class Throw
{
    /// <summary>
    /// Maps a native status to a typed exception. eOk and eEndOfObject return normally.
    /// </summary>
    internal static void IfFail(
        NativeAPI.ErrorStatus status) 
    {
        switch (status)
        {
            case NativeAPI.ErrorStatus.eOk:
            // End of object is treated as success so iteration can stop without throwing.
            case NativeAPI.ErrorStatus.eEndOfObject:
                return;

            case NativeAPI.ErrorStatus.eKeyNotFound:
                throw new KeyNotFoundException();

            case NativeAPI.ErrorStatus.eOutOfMemory:
                throw new OutOfMemoryException();

            case NativeAPI.ErrorStatus.eNotImplementedYet:
                throw new NotImplementedYetException();

            case NativeAPI.ErrorStatus.eNotAnEntity:
                throw new NotAnEntityException();

            case NativeAPI.ErrorStatus.ePermanentlyErased:
                throw new PermanentlyErasedException();

            case NativeAPI.ErrorStatus.eInvalidInput:
                throw new InvalidInputException();

            case NativeAPI.ErrorStatus.eDuplicateKey:
                throw new DuplicateKeyException();

            case NativeAPI.ErrorStatus.eInvalidKey:
                throw new InvalidKeyException();

            case NativeAPI.ErrorStatus.eDegenerateGeometry:
                throw new DegenerateGeometryException();

            case NativeAPI.ErrorStatus.eWasOpenForWrite:
                throw new WasOpenForWriteException();

            case NativeAPI.ErrorStatus.eWasOpenForRead:
                throw new WasOpenForReadException();

            case NativeAPI.ErrorStatus.eIllegalEntityType:
                throw new IllegalEntityTypeException();

            case NativeAPI.ErrorStatus.eLockChangeInProgress:
                throw new LockChangeInProgressException();

            case NativeAPI.ErrorStatus.eNoDocument:
                throw new NoDocumentException();

            case NativeAPI.ErrorStatus.eLockViolation:
                throw new LockViolationException();

            case NativeAPI.ErrorStatus.eNotApplicable:
                throw new NotApplicableException();

            // Cases that break out of the switch fall through to UnknownException, as does any
            // status not listed.
            case NativeAPI.ErrorStatus.eIllegalReplacement:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eDocumentSwitchDisabled:
                throw new DocumentSwitchDisabledException();

            case NativeAPI.ErrorStatus.eWasErased:
                throw new WasErasedException();

            case NativeAPI.ErrorStatus.eEntityInLayout:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eCannotScaleNonUniformly:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eWasOpenForUndo:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eInvalidDrawing:
                throw new InvalidDrawingException();

            case NativeAPI.ErrorStatus.eDuplicateRecordName:
                throw new DuplicateRecordNameException();

            case NativeAPI.ErrorStatus.eInvalidDXFName:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eNotAllowedForThisProxy:
                throw new NotAllowedForThisProxyException();

            case NativeAPI.ErrorStatus.eNotSupportedInDwgFile:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eNoDatabase:
                throw new NoDatabaseException();

            case NativeAPI.ErrorStatus.eNotOpenForWrite:
                throw new NotOpenForWriteException();

            case NativeAPI.ErrorStatus.eNotOpenForRead:
                throw new NotOpenForReadException();

            case NativeAPI.ErrorStatus.eCannotModifyObjectId:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eCreateFailed:
                throw new CreateFailedException();

            case NativeAPI.ErrorStatus.eInvalidIndex:
                throw new InvalidIndexException();

            case NativeAPI.ErrorStatus.eAlreadyActive:
                // Fallback to an exception with the error message.
                break;

            case NativeAPI.ErrorStatus.eInvalidExtents:
                // Fallback to an exception with the error message.
                break;
        }

        // The message is the numeric status code, for example "42" when the status value is 42.
        var exceptionMessage = ((int)status).ToString();
        throw new UnknownException(exceptionMessage);
    }
}

/*
 * Gives the host's status codes names, numbered from zero in declaration order.
 */
namespace Native
{
    /// <summary>
    /// Status the host returns from its calls; Throw.IfFail maps it to an exception.
    /// </summary>
    internal enum ErrorStatus
    {
        /// <summary>
        /// Zero, so eOk is also the default ErrorStatus. The values that follow count up by one, so
        /// eKeyNotFound is 2, and inserting or moving a member shifts every later code.
        /// </summary>
        eOk,
        eEndOfObject,
        eKeyNotFound,
        eOutOfMemory,
        eNotImplementedYet,
        eNotAnEntity,
        ePermanentlyErased,
        eInvalidInput,
        eDuplicateKey,
        eInvalidKey,
        eDegenerateGeometry,
        eWasOpenForWrite,
        eWasOpenForRead,
        eIllegalEntityType,
        eLockChangeInProgress,
        eNoDocument,
        eLockViolation,
        eNotApplicable,
        eIllegalReplacement,
        eDocumentSwitchDisabled,
        eWasErased,
        eEntityInLayout,
        eCannotScaleNonUniformly,
        eWasOpenForUndo,
        eInvalidDrawing,
        eDuplicateRecordName,
        eInvalidDXFName,
        eNotAllowedForThisProxy,
        eNotSupportedInDwgFile,
        eNoDatabase,
        eNotOpenForWrite,
        eNotOpenForRead,
        eCannotModifyObjectId,
        eCreateFailed,
        eInvalidIndex,
        eAlreadyActive,
        eInvalidExtents,
    }
}

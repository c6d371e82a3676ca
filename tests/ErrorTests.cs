/*
 * Checks how Throw.IfFail turns host status codes into exceptions. Success statuses pass silently,
 * each listed status raises its own exception type, and a status with no mapping raises
 * UnknownException whose message is the status's number. A separate test checks that
 * WinErrorCode.ThrowError raises WinAPIException carrying the text Win32Exception gives for the
 * same code.
 */
using System.ComponentModel;
using Galmeria.CadInterop.Exceptions;
using Xunit;

// J17: host statuses become typed exceptions; Windows error codes become the system's text.
public class ErrorTests
{
    [Fact]
    public void SuccessStatusesReturn()
    {
        // Both eOk and eEndOfObject count as success, and nothing wraps these calls, so the test
        // fails if either one throws.
        Throw.IfFail(Native.ErrorStatus.eOk);
        Throw.IfFail(Native.ErrorStatus.eEndOfObject);
    }

    [Fact]
    public void MappedStatusesThrowTheirException()
    {
        // Pairs each status with the exact exception type expected. Assert.IsType demands that
        // exact type, so a base or derived type thrown instead also fails. KeyNotFoundException is
        // fully qualified to pick the layer's type over the one in System.Collections.Generic.
        var mapped = new Dictionary<Native.ErrorStatus, Type>
        {
            [Native.ErrorStatus.eKeyNotFound] = typeof(Galmeria.CadInterop.Exceptions.KeyNotFoundException),
            [Native.ErrorStatus.eOutOfMemory] = typeof(OutOfMemoryException),
            [Native.ErrorStatus.eNotImplementedYet] = typeof(NotImplementedYetException),
            [Native.ErrorStatus.eNotAnEntity] = typeof(NotAnEntityException),
            [Native.ErrorStatus.ePermanentlyErased] = typeof(PermanentlyErasedException),
            [Native.ErrorStatus.eInvalidInput] = typeof(InvalidInputException),
            [Native.ErrorStatus.eDuplicateKey] = typeof(DuplicateKeyException),
            [Native.ErrorStatus.eInvalidKey] = typeof(InvalidKeyException),
            [Native.ErrorStatus.eDegenerateGeometry] = typeof(DegenerateGeometryException),
            [Native.ErrorStatus.eWasOpenForWrite] = typeof(WasOpenForWriteException),
            [Native.ErrorStatus.eWasOpenForRead] = typeof(WasOpenForReadException),
            [Native.ErrorStatus.eIllegalEntityType] = typeof(IllegalEntityTypeException),
            [Native.ErrorStatus.eLockChangeInProgress] = typeof(LockChangeInProgressException),
            [Native.ErrorStatus.eNoDocument] = typeof(NoDocumentException),
            [Native.ErrorStatus.eLockViolation] = typeof(LockViolationException),
            [Native.ErrorStatus.eNotApplicable] = typeof(NotApplicableException),
            [Native.ErrorStatus.eDocumentSwitchDisabled] = typeof(DocumentSwitchDisabledException),
            [Native.ErrorStatus.eWasErased] = typeof(WasErasedException),
            [Native.ErrorStatus.eInvalidDrawing] = typeof(InvalidDrawingException),
            [Native.ErrorStatus.eDuplicateRecordName] = typeof(DuplicateRecordNameException),
            [Native.ErrorStatus.eNotAllowedForThisProxy] = typeof(NotAllowedForThisProxyException),
            [Native.ErrorStatus.eNoDatabase] = typeof(NoDatabaseException),
            [Native.ErrorStatus.eNotOpenForWrite] = typeof(NotOpenForWriteException),
            [Native.ErrorStatus.eNotOpenForRead] = typeof(NotOpenForReadException),
            [Native.ErrorStatus.eCreateFailed] = typeof(CreateFailedException),
            [Native.ErrorStatus.eInvalidIndex] = typeof(InvalidIndexException),
        };

        // Record.Exception returns null when nothing is thrown, and Assert.IsType fails on null,
        // so a status that stops throwing is caught as well as one that throws the wrong type.
        foreach (var (status, type) in mapped)
            Assert.IsType(type, Record.Exception(() => Throw.IfFail(status)));
    }

    [Fact]
    public void UnmappedStatusThrowsUnknownWithItsNumber()
    {
        // eInvalidExtents has no entry in the mapping above. The expected message is its integer
        // value formatted by ToString, not its enum name.
        var exception = Assert.Throws<UnknownException>(() => Throw.IfFail(Native.ErrorStatus.eInvalidExtents));
        Assert.Equal(((int)Native.ErrorStatus.eInvalidExtents).ToString(), exception.Message);
    }

    [Fact]
    public void WinErrorCodeGivesTheSystemText()
    {
        // The expected text is computed with Win32Exception rather than written out, so the test
        // does not depend on the system's language.
        var exception = Assert.Throws<WinAPIException>(() => WinErrorCode.ThrowError(2));
        Assert.Equal(new Win32Exception(2).Message, exception.Message);
        // Rules out the bare code as the message, which is what an unmapped host status gets.
        Assert.NotEqual("2", exception.Message);
    }
}
